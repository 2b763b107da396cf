/*
 * Sits between Coupon and Product, adding a product identifier and type as strings dropped when
 * null; Product inherits them along with Coupon's AccessToken and AppId.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALVIRIO.ApiService.Models.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class ProductInfo : Coupon
    {
        [DataMemberAttribute(Name = "productidentifier", EmitDefaultValue = false)]
        public string Productidentifier { get; set; }

        [DataMemberAttribute(Name = "productType", EmitDefaultValue = false)]
        public string ProductType { get; set; }
    }
}
