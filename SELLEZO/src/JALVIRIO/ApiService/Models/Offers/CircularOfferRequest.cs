/*
 * Carries the inputs of a circular offer query: a list of Filters entries, a store code,
 * sneak-peek dates and several boolean switches. Every member uses EmitDefaultValue=false, so a
 * false flag or a null string is dropped from the serialized request instead of being sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;



namespace JALVIRIO.ApiService.Models.Offers
{
    /// <summary>
    /// No Namespace is given here, so XML data-contract serialization uses the default namespace
    /// built from the CLR namespace, unlike the other offer models in this folder.
    /// </summary>
    [DataContract]
    public class CircularOfferRequest
    {
        [DataMemberAttribute(Name = "filters", EmitDefaultValue = false)]
        public System.Collections.Generic.List<Filters> Filters { get; set; }

        [DataMemberAttribute(Name = "storeCode", EmitDefaultValue = false)]
        public string StoreCode { get; set; }

        /// <summary>
        /// A flag set to false and a flag never set serialize the same way (both omitted), so a
        /// receiver cannot tell them apart.
        /// </summary>
        [DataMemberAttribute(Name = "populateDetails", EmitDefaultValue = false)]
        public bool PopulateDetails { get; set; }

        [DataMemberAttribute(Name = "populateMatchedDetails", EmitDefaultValue = false)]
        public bool PopulateMatchedDetails { get; set; }

        [DataMemberAttribute(Name = "isSneakPeek", EmitDefaultValue = false)]
        public bool IsSneakPeek { get; set; }

        [DataMemberAttribute(Name = "sneakPeekStartDate", EmitDefaultValue = false)]
        public string SneakPeekStartDate { get; set; }

        [DataMemberAttribute(Name = "sneakPeekEndDate", EmitDefaultValue = false)]
        public string SneakPeekEndDate { get; set; }

        [DataMemberAttribute(Name = "includeLiveOffers", EmitDefaultValue = false)]
        public bool IncludeLiveOffers { get; set; }


        [DataMemberAttribute(Name = "isPrintedCircular", EmitDefaultValue = false)]
        public bool IsPrintedCircular { get; set; }

        /// <summary>
        /// Returns the argument unchanged and formats no property; since it takes a parameter it is
        /// an overload, not an override of object.ToString.
        /// </summary>
        public string ToString(string excludedProperties)
        {
            return excludedProperties;
        }
    }
}
