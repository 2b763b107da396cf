/*
 * Lists the products an offer covers, as family codes and UPCs; each list is omitted when null,
 * but an empty list is still written.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELLEZO.Models.JALVIRIO.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
   public class OfferItems
    {
        [DataMember(EmitDefaultValue = false, Name = "familyCode")]
        public List<string> FamilyCode { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "upc")]
        public List<string> UPC { get; set; }
    }
}
