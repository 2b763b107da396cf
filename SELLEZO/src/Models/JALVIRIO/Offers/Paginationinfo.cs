/*
 * Paging metadata returned with an offer list.
 */
using System.Runtime.Serialization;



namespace SELLEZO.Models.JALVIRIO.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class Paginationinfo
    {
        /// <summary>
        /// StartRecord alone uses EmitDefaultValue true, so a start of 0 is still written, while
        /// the other counts disappear from output whenever they are 0.
        /// </summary>
        [DataMember(EmitDefaultValue = true, Name = "startRecord")]
        public int StartRecord { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "expectedRecordsPerPage")]
        public int ExpectedRecordPerPage { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "totalRecordsPerPage")]
        public int TotalRecordsPerPage { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "totalRecords")]
        public int TotalRecords { get; set; }
    }
}
