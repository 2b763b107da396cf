/*
 * Five-level category path used by offers, item details and products; each level is a plain string
 * and any null level is omitted, so a two-level path serializes only categoryLevel1 and
 * categoryLevel2.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALVIRIO.ApiService.Models.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class Hierarchy
    {
        [DataMemberAttribute(Name = "categoryLevel1", EmitDefaultValue = false)]
        public string CategoryLevel1 { get; set; }

        [DataMemberAttribute(Name = "categoryLevel2", EmitDefaultValue = false)]
        public string CategoryLevel2 { get; set; }

        [DataMemberAttribute(Name = "categoryLevel3", EmitDefaultValue = false)]
        public string CategoryLevel3 { get; set; }

        [DataMemberAttribute(Name = "categoryLevel4", EmitDefaultValue = false)]
        public string CategoryLevel4 { get; set; }

        [DataMemberAttribute(Name = "categoryLevel5", EmitDefaultValue = false)]
        public string CategoryLevel5 { get; set; }
    }
}
