/*
 * Base class for ProductInfo and ShoppingListRequest carrying key, token and user fields; under
 * [DataContract] opt-in rules only AccessToken and AppId are serialized.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALVIRIO.ApiService.Models.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class Coupon
    {
        /// <summary>
        /// This and the next five properties have no DataMember attribute, so
        /// DataContractSerializer and Json.NET both skip them and they live only in memory.
        /// </summary>
        public string PartnerKey { get; set; }

        public string PublicKey { get; set; }

        public string PrivateKey { get; set; }

        public string SharedSecret { get; set; }

        public string UserCode { get; set; }

        public string CRCNumber { get; set; }

        [DataMemberAttribute(Name = "accessToken", EmitDefaultValue = false)]
        public string AccessToken { get; set; }

        [DataMemberAttribute(Name = "appId", EmitDefaultValue = false)]
        public string AppId { get; set; }
    }
}
