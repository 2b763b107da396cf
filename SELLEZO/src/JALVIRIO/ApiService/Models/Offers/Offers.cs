/*
 * Full offer record, extending ActivatedOffer so activation flags and dates sit beside the offer's
 * own data. It composes ClearingHouse, OfferRewards, OfferItems, OfferConditions, OfferImage and
 * Hierarchy, each serialized as a nested object and dropped when null. The remaining members are
 * display text, manufacturer and brand data, dates, codes and a store list, all strings except
 * StoreCodes. ItemDetail.Offer holds one instance per item.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALVIRIO.ApiService.Models.Offers
{
    /// <summary>
    /// DataContractSerializer writes the five inherited ActivatedOffer members before these and,
    /// with no Order set, sorts the members of each class alphabetically by wire name.
    /// </summary>
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class Offers : ActivatedOffer
    {
        [DataMemberAttribute(Name = "clearinghouse", EmitDefaultValue = false)]
        public ClearingHouse ClearingHouse { get; set; }

        [DataMemberAttribute(Name = "offerRewards", EmitDefaultValue = false)]
        public OfferRewards OfferRewards { get; set; }

        [DataMemberAttribute(Name = "offerItems", EmitDefaultValue = false)]
        public OfferItems OfferItems { get; set; }

        [DataMemberAttribute(Name = "offerConditions", EmitDefaultValue = false)]
        public OfferConditions OfferConditions { get; set; }

        [DataMemberAttribute(Name = "offerImage", EmitDefaultValue = false)]
        public OfferImage OfferImage { get; set; }

        /// <summary>
        /// This Hierarchy is separate from those on a linked Product or ItemDetail; nothing here
        /// keeps them in step.
        /// </summary>
        [DataMemberAttribute(Name = "hierarchy", EmitDefaultValue = false)]
        public Hierarchy Hierarchy { get; set; }

        [DataMemberAttribute(Name = "offerFeaturedText", EmitDefaultValue = false)]
        public string OfferFeaturedText { get; set; }

        [DataMemberAttribute(Name = "offerDisclaimer", EmitDefaultValue = false)]
        public string OfferDisclaimer { get; set; }

        [DataMemberAttribute(Name = "offerFinePrint", EmitDefaultValue = false)]
        public string OfferFinePrint { get; set; }

        [DataMemberAttribute(Name = "offerDisplayPrice", EmitDefaultValue = false)]
        public string OfferDisplayPrice { get; set; }

        [DataMemberAttribute(Name = "offerSummary", EmitDefaultValue = false)]
        public string OfferSummary { get; set; }

        [DataMemberAttribute(Name = "manufacturerId", EmitDefaultValue = false)]
        public string ManufacturerId { get; set; }

        [DataMemberAttribute(Name = "manufacturerCode", EmitDefaultValue = false)]
        public string ManufacturerCode { get; set; }

        [DataMemberAttribute(Name = "companyName", EmitDefaultValue = false)]
        public string CompanyName { get; set; }

        [DataMemberAttribute(Name = "brandName", EmitDefaultValue = false)]
        public string BrandName { get; set; }

        [DataMemberAttribute(Name = "offerDescription", EmitDefaultValue = false)]
        public string OfferDescription { get; set; }

        /// <summary>
        /// Expiry and active dates are strings, not DateTime, so their format is whatever the
        /// sender used and no parsing or time-zone handling happens here.
        /// </summary>
        [DataMemberAttribute(Name = "offerExpiryDate", EmitDefaultValue = false)]
        public string OfferExpiryDate { get; set; }

        /// <summary>
        /// The property is OfferActivateDate but the wire name is offerActiveDate; code reading the
        /// JSON directly must use the latter.
        /// </summary>
        [DataMemberAttribute(Name = "offerActiveDate", EmitDefaultValue = false)]
        public string OfferActivateDate { get; set; }

        [DataMemberAttribute(Name = "offerCode", EmitDefaultValue = false)]
        public string OfferCode { get; set; }

        /// <summary>
        /// OfferGS1 and OfferUPC are single strings stored as given, with none of the trimming and
        /// padding Product applies to its UPC.
        /// </summary>
        [DataMemberAttribute(Name = "offerGS1", EmitDefaultValue = false)]
        public string OfferGS1 { get; set; }

        [DataMemberAttribute(Name = "offerUPC", EmitDefaultValue = false)]
        public string OfferUPC { get; set; }

        /// <summary>
        /// A null StoreCodes is omitted; an empty list is written as an empty array.
        /// </summary>
        [DataMemberAttribute(Name = "storeCodes", EmitDefaultValue = false)]
        public List<string> StoreCodes { get; set; }

        [DataMemberAttribute(Name = "offerId", EmitDefaultValue = false)]
        public string OfferId { get; set; }

        [DataMemberAttribute(Name = "offerSource", EmitDefaultValue = false)]
        public string OfferSource { get; set; }

        [DataMemberAttribute(Name = "offerAssociationCode", EmitDefaultValue = false)]
        public string OfferAssociationCode { get; set; }
    }
}
