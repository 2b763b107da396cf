/*
 * Minimal member id and enrollment status pair.
 */
namespace SELLEZO.Models.AccountSettings
{
    public class Membership
    {
        public string memberId { get; set; }
        public string enrollmentStatus { get; set; }
    }
}
