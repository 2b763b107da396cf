/*
 * Full description of a single offer as returned in OfferResponse. It extends ActivatedOffer, so
 * the activation fields travel with the offer. Related data is grouped into nested objects for
 * clearing house, rewards, items, conditions, images and hierarchy, and the remaining details are
 * flat strings. Every member is left out of serialized output when null.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace SELLEZO.Models.JALVIRIO.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class Offers : ActivatedOffer
    {
        /// <summary>
        /// Each nested object below is null when the service sends no such section, so code
        /// reading, say, OfferConditions.MinQty must check the parent first.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "clearinghouse")]
        public ClearingHouse ClearingHouse { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerRewards")]
        public OfferRewards OfferRewards { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerItems")]
        public OfferItems OfferItems { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerConditions")]
        public OfferConditions OfferConditions { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerImage")]
        public OfferImage OfferImage { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "hierarchy")]
        public Hierarchy Hierarchy { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerFeaturedText")]
        public string OfferFeaturedText { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerDisclaimer")]
        public string OfferDisclaimer { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerFinePrint")]
        public string OfferFinePrint { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerDisplayPrice")]
        public string OfferDisplayPrice { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerSummary")]
        public string OfferSummary { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "manufacturerId")]
        public string ManufacturerId { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "manufacturerCode")]
        public string ManufacturerCode { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "companyName")]
        public string CompanyName { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "brandName")]
        public string BrandName { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerDescription")]
        public string OfferDescription { get; set; }

        /// <summary>
        /// Dates are plain strings; nothing here parses or validates them, so whatever format the
        /// service sends is kept as is.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "offerExpiryDate")]
        public string OfferExpiryDate { get; set; }

        /// <summary>
        /// The C# name says Activate but the wire key is offerActiveDate, so searching the JSON by
        /// the property name will not find it.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "offerActiveDate")]
        public string OfferActivateDate { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerCode")]
        public string OfferCode { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerGS1")]
        public string OfferGS1 { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerUPC")]
        public string OfferUPC { get; set; }

        /// <summary>
        /// Omitted when null; an empty list, unlike null, is still written on output.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "storeCodes")]
        public List<string> StoreCodes { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerId")]
        public string OfferId { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerSource")]
        public string OfferSource { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerAssociationCode")]
        public string OfferAssociationCode { get; set; }
    }
}
