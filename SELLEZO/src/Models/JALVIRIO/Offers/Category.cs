/*
 * One facet bucket returned with offers, pairing a category name with its count, which arrives as
 * a string rather than a number.
 */
using System.Runtime.Serialization;

namespace SELLEZO.Models.JALVIRIO.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class Category
    {
        [DataMember(EmitDefaultValue = false, Name = "name")]
        public string Name { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "count")]
        public string Count { get; set; }
    }
}
