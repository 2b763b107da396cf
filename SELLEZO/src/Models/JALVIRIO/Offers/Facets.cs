/*
 * Facet data returned alongside an offer list: an array of Category buckets and a single brand
 * string, each omitted when null.
 */
using System.Runtime.Serialization;

namespace SELLEZO.Models.JALVIRIO.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class Facets
    {
        [DataMember(EmitDefaultValue = false, Name = "category")]
        public Category[] Category { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "brand")]
        public string Brand { get; set; }
    }
}
