namespace SELLEZO.Models.JALVIRIO
{
    /// <summary>
    /// The customer's ids and mobile number as the customer store keeps them.
    /// </summary>
    public class AzureCustomerDetail
    {
        public string MemberId { get; set; }
        public string ChainId { get; set; }
        public string MobilePhoneNumber { get; set; }
    }
}
