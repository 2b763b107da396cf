/*
 * Lists the family codes and UPCs an offer applies to, each as a list of strings; a null list is
 * omitted while an empty list is written as [].
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALVIRIO.ApiService.Models.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class OfferItems
    {
        [DataMemberAttribute(Name = "familyCode", EmitDefaultValue = false)]
        public List<string> FamilyCode { get; set; }

        [DataMemberAttribute(Name = "upc", EmitDefaultValue = false)]
        public List<string> UPC { get; set; }
    }
}
