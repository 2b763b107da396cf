/*
 * Carries up to two image strings for an offer; the C# names use a lowercase i, while the wire
 * keys are offerImage1 and offerImage2.
 */
using System.Runtime.Serialization;

namespace SELLEZO.Models.JALVIRIO.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class OfferImage
    {
        [DataMember(EmitDefaultValue = false, Name = "offerImage1")]
        public string Offerimage1 { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "offerImage2")]
        public string Offerimage2 { get; set; }

    }
}
