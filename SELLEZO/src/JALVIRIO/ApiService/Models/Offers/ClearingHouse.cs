/*
 * Names the clearing house of an offer, serialized as the clearinghouse member of Offers, with
 * name and id kept as strings and each omitted when null.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALVIRIO.ApiService.Models.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class ClearingHouse
    {
        [DataMemberAttribute(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMemberAttribute(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }
    }
}
