/*
 * One filter criterion inside a circular offer request: a filter type string and the list of
 * values to match for it.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace JALVIRIO.ApiService.Models.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class Filters
    {
        [DataMemberAttribute(Name = "filterType", EmitDefaultValue = false)]
        public string FilterType { get; set; }

        /// <summary>
        /// A null list is omitted, while an empty list is not the default value and is still
        /// written as [].
        /// </summary>
        [DataMemberAttribute(Name = "filterValues", EmitDefaultValue = false)]
        public System.Collections.Generic.List<string> FilterValues { get; set; }

        /// <summary>
        /// Returns its argument unchanged; no filter data goes into the result.
        /// </summary>
        public string ToString(string excludedProperties)
        {
            return excludedProperties;
        }
    }
}
