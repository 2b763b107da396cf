using SELLEZO.Models.JALVIRIO;

namespace SELLEZO.Models.AccountSettings
{
    /// <summary>
    /// Customer resolves to this namespace's Customer, ahead of anything the JALVIRIO import brings.
    /// </summary>
    public class CustomerSaveAttributeResponse
    {
        public Customer Customer { get; set; }
        public bool IsSuccessful { get; set; }
        public string ErrorMessages { get; set; }
    }
}
