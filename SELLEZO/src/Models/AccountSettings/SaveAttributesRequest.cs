/*
 * Wraps one CustomerAttribute under a lowercase "attribute" property.
 */
namespace SELLEZO.Models.AccountSettings
{
    public class SaveAttributesRequest
    {
        public CustomerAttribute attribute { get; set; }
    }
}
