/*
 * Five category levels placing an offer in a product hierarchy, each a separate string mapped to
 * categoryLevel1 through categoryLevel5.
 */
using System.Runtime.Serialization;

namespace SELLEZO.Models.JALVIRIO.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class Hierarchy
    {
        [DataMember(EmitDefaultValue = false, Name = "categoryLevel1")]
        public string CategoryLevel1 { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "categoryLevel2")]
        public string CategoryLevel2 { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "categoryLevel3")]
        public string CategoryLevel3 { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "categoryLevel4")]
        public string CategoryLevel4 { get; set; }

        /// <summary>
        /// The blank line after the attribute changes nothing: the DataMember still applies to
        /// CategoryLevel5, so it serializes as categoryLevel5 like the others.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "categoryLevel5")]

        public string CategoryLevel5 { get; set; }
    }
}
