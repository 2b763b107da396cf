/*
 * Attribute query key. AttributeId is a string here but an int in the response entries.
 */
namespace SELLEZO.Models.AccountSettings
{
    public class GetCustomerAttributesRequest
    {
        public string MemberId { get; set; }
        public string CrcId { get; set; }
        public string AttributeId { get; set; }
    }
}
