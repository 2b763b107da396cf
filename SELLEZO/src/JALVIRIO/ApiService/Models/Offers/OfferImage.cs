/*
 * Two offer image references for Offers.OfferImage; Offerimage1 and Offerimage2 map to offerImage1
 * and offerImage2, and null ones are left out.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALVIRIO.ApiService.Models.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class OfferImage
    {
        [DataMemberAttribute(Name = "offerImage1", EmitDefaultValue = false)]
        public string Offerimage1 { get; set; }

        [DataMemberAttribute(Name = "offerImage2", EmitDefaultValue = false)]
        public string Offerimage2 { get; set; }
    }
}
