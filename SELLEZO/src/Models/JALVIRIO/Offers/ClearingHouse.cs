/*
 * Names the clearing house attached to an offer as a name and id pair; both are strings and are
 * omitted when null.
 */
using System.Runtime.Serialization;

namespace SELLEZO.Models.JALVIRIO.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
   public class ClearingHouse
    {

        [DataMember(EmitDefaultValue = false, Name = "name")]
        public string Name { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "id")]
        public string Id { get; set; }
    }
}
