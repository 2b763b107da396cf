/*
 * Holds the activation state of an offer as exchanged with the offers service. Every field is a
 * string keyed by the camelCase name in its DataMember, and the class is the base of Offers, which
 * inherits these five members.
 */
using System.Runtime.Serialization;

namespace SELLEZO.Models.JALVIRIO.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class ActivatedOffer
    {
        [DataMember(EmitDefaultValue = false, Name = "isAutoActivated")]
        public string IsAutoActivated { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "targetType")]
        public string TargetType { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name = "visible")]
        public string Visible { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "activationDate")]
        public string ActivationDate { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "redemptionDate")]
        public string RedemptionDate { get; set; }

    }
}
