/*
 * Holds the activation state of an offer as raw strings; Offers derives from it, so these five
 * members are serialized with every Offers instance next to its own fields.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace JALVIRIO.ApiService.Models.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class ActivatedOffer
    {
        /// <summary>
        /// Flags and dates stay strings, so no boolean or date parsing happens here, and a null
        /// value is left out of the output because of EmitDefaultValue=false.
        /// </summary>
        [DataMemberAttribute(Name = "isAutoActivated", EmitDefaultValue = false)]
        public string IsAutoActivated { get; set; }

        [DataMemberAttribute(Name = "targetType", EmitDefaultValue = false)]
        public string TargetType { get; set; }

        [DataMemberAttribute(Name = "visible", EmitDefaultValue = false)]
        public string Visible { get; set; }

        [DataMemberAttribute(Name = "activationDate", EmitDefaultValue = false)]
        public string ActivationDate { get; set; }

        [DataMemberAttribute(Name = "redemptionDate", EmitDefaultValue = false)]
        public string RedemptionDate { get; set; }
    }
}
