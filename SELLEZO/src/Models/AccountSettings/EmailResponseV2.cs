/*
 * Email update result on top of MemberCRCResponse, returning contact details, enrollment status
 * and an email id.
 */
using SELLEZO.Models.JALVIRIO;

namespace SELLEZO.Models.AccountSettings
{
    public class EmailResponseV2: MemberCRCResponse
    {
        public string MobilePhoneNumber { get; set; }
        public string EmailAddress { get; set; }
        public string EnrollmentStatus { get; set; }
        public bool IsSuccess { get; set; }
        public int EmailId { get; set; }
        public string ErrorMessage { get; set; }
    }
}
