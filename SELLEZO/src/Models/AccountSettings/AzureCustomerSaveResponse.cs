/*
 * Response to a customer save, on top of MemberCRCResponse. Customer resolves to this namespace's
 * Customer, because the enclosing namespace wins over the JALVIRIO import.
 */
using SELLEZO.Models.JALVIRIO;

namespace SELLEZO.Models.AccountSettings
{
    public class AzureCustomerSaveResponse : MemberCRCResponse
    {
        public Customer Customer { get; set; }
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
        public string EnrollmentStatus { get; set; }
        public AzureCustomerDetail AzureCustomerDetail { get; set; }
    }
}
