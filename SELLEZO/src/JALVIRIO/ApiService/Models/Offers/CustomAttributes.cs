/*
 * Free-form attributes of an item detail: a top category, notes, a crossout value and a source,
 * all strings.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALVIRIO.ApiService.Models.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class CustomAttributes
    {
        /// <summary>
        /// Each member has a DataMember name plus a Json.NET JsonProperty that drops nulls;
        /// JsonProperty sets no name, so the lowercase DataMember name is what appears on the wire.
        /// </summary>
        [DataMemberAttribute(Name = "categoryLevel1", EmitDefaultValue = false)]
        [JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CategoryLevel1 { get; set; }

        [DataMemberAttribute(Name = "notes", EmitDefaultValue = false)]
        [JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Notes { get; set; }

        /// <summary>
        /// The property is CrossOut but the wire name is crossout; matching goes by the DataMember
        /// name.
        /// </summary>
        [DataMemberAttribute(Name = "crossout", EmitDefaultValue = false)]
        [JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CrossOut { get; set; }

        [DataMemberAttribute(Name = "source", EmitDefaultValue = false)]
        [JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Source { get; set; }
    }
}
