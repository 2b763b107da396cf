/*
 * Holds one saved favourite product as a plain data object that Newtonsoft.Json fills from and
 * writes to JSON. Auto-properties carry identifiers, descriptive text, size, pricing, aisle,
 * coupon and offer links, and audit dates. Each image view is held twice, as a list of
 * ProductImages and as a single string. Read-only getters at the end pick a URL out of a list by
 * SpecId. They read only the lists, share no state and need no call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SELLEZO.Constants;

namespace SELLEZO.Models.SmartShoppingList
{
    /// <summary>
    /// Favourite product record. Price fields bind to underscore JSON names, and the image getters
    /// are JsonIgnore, so they are derived from the image lists and never serialized.
    /// </summary>
    public class Favorite
    {
        public string Id { get; set; }
        public string CustomerId { get; set; }
        public int ProductWDCode { get; set; }
        public string TagLine1 { get; set; }
        public string TagLine2 { get; set; }
        public string POSDesc { get; set; }
        public string ProductDesc { get; set; }
        public string PrimaryUPC { get; set; }
        public string CatDesc { get; set; }
        public string SubcatDesc { get; set; }
        public string SyndProductName { get; set; }
        public string SyndProductDetails { get; set; }
        public string SyndLongItemDescription { get; set; }
        public string SyndExtendedSize { get; set; }
        public string SyndIngredients { get; set; }
        public string SyndWarnings { get; set; }
        public string EnrichedDescription { get; set; }
        public List<ProductImages> NutriFactsLblImgs { get; set; }
        /// <summary>
        /// The single string next to each image list is separate from it. None of the getters read
        /// or fill it, so it can disagree with the URL derived from the list.
        /// </summary>
        public string NutriFactsLblImg { get; set; }
        public List<ProductImages> FrntCntrElevImgs { get; set; }
        public string FrntCntrElevImg { get; set; }
        public List<ProductImages> FrntLftElevImgs { get; set; }
        public string FrntLftElevImg { get; set; }
        public List<ProductImages> FrntRghtElevImgs { get; set; }
        public string FrntRghtElevImg { get; set; }
        public List<ProductImages> IngredImgs { get; set; }
        public string IngredImg { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// Decimal here, whereas ProductDisplay exposes an int Quantity.
        /// </summary>
        public decimal Quantity { get; set; }

        public double RetailSize { get; set; }

        public string RetailUOM { get; set; }

        public bool IsAdhoc { get; set; }

        public Coupon Coupon { get; set; }

        public Offer Offer { get; set; }

        public bool IsFavorite { get; set; }

        /// <summary>
        /// Nullable, so a value missing from the JSON stays null rather than becoming false.
        /// Callers can tell "unknown" apart from "no coupons".
        /// </summary>
        public bool? HasCoupons { get; set; }

        /// <summary>
        /// The attribute strings fix the JSON names. Renaming these properties keeps the wire
        /// format, but editing the strings changes it.
        /// </summary>
        [JsonProperty("price_Type")]
        public int PriceType { get; set; }

        [JsonProperty("regular_Price")]
        public decimal RegularPrice { get; set; }

        [JsonProperty("regular_Price_Multiple")]
        public decimal RegularPriceMultiple { get; set; }

        [JsonProperty("promo_Price")]
        public decimal PromoPrice { get; set; }

        [JsonProperty("promo_Price_Per_Unit")]
        public decimal PromoPricePerUnit { get; set; }

        [JsonProperty("promo_Price_Multiple")]
        public decimal PromoPriceMultiple { get; set; }

        public string Aisle { get; set; }

        public string AisleSide { get; set; }

        public bool IsAvailableInStore { get; set; }

        /// <summary>
        /// Not nullable: a missing JSON value leaves default(DateTimeOffset) here, while
        /// UpdatedDate and PromoEnddate stay null.
        /// </summary>
        public DateTimeOffset CreatedDate { get; set; }

        public DateTimeOffset? UpdatedDate { get; set; }

        public string CreatedBy { get; set; }
        public DateTimeOffset? PromoEnddate { get; set; }

        public string DealId { get; set; }

        /// <summary>
        /// All thumb getters filter on SpecId 6 and the full-size ones on SpecId 1; keep them in
        /// step. The first match wins if there are duplicates. A null list, an empty list or no
        /// match gives an empty string.
        /// </summary>
        [JsonIgnore]
        public string NutritionalThumbImage
        {
            get
            {
                // The null check has to come first, because LINQ's Where throws
                // ArgumentNullException on a null source.
                if (NutriFactsLblImgs != null && NutriFactsLblImgs.Count > 0)
                {
                    // FirstOrDefault gives null when nothing matches. For SpecIds [1, 6, 6] it
                    // returns the second entry, the first one with SpecId 6.
                    var img = NutriFactsLblImgs.Where(image => image.SpecId == 6).FirstOrDefault();
                    // The null-conditional catches a missing match, and the ?? also turns a
                    // matching entry whose URL is null into an empty string.
                    return img?.URL ?? string.Empty;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Unlike the others, this falls back to the generic icon when the list is null or empty.
        /// It still returns an empty string when the list has no SpecId 6 entry.
        /// </summary>
        [JsonIgnore]
        public string FrontThumbImage
        {
            get
            {
                if (FrntCntrElevImgs != null && FrntCntrElevImgs.Count > 0)
                {
                    var img = FrntCntrElevImgs.Where(image => image.SpecId == 6).FirstOrDefault();
                    return img?.URL ?? string.Empty;
                }

                return "genericitemicon.png";
            }
        }

        [JsonIgnore]
        public string FrontImage
        {
            get
            {
                if (FrntCntrElevImgs != null && FrntCntrElevImgs.Count > 0)
                {
                    // Reads the same list as FrontThumbImage but has no icon fallback, so a null
                    // or empty FrntCntrElevImgs gives an empty string here.
                    var img = FrntCntrElevImgs.Where(image => image.SpecId == 1).FirstOrDefault();
                    return img?.URL ?? string.Empty;
                }

                return string.Empty;
            }
        }

        [JsonIgnore]
        public string IngredientsThumbImage
        {
            get
            {
                if (IngredImgs != null && IngredImgs.Count > 0)
                {
                    // The thumb and full-size getters scan the same list independently. If
                    // IngredImgs holds only a SpecId 1 entry, IngredientsImage returns its URL
                    // while this returns an empty string.
                    var img = IngredImgs.Where(image => image.SpecId == 6).FirstOrDefault();
                    return img?.URL ?? string.Empty;
                }

                return string.Empty;
            }
        }

        [JsonIgnore]
        public string IngredientsImage
        {
            get
            {
                if (IngredImgs != null && IngredImgs.Count > 0)
                {
                    var img = IngredImgs.Where(image => image.SpecId == 1).FirstOrDefault();
                    return img?.URL ?? string.Empty;
                }

                return string.Empty;
            }
        }

        [JsonIgnore]
        public string LeftThumbImage
        {
            get
            {
                if (FrntLftElevImgs != null && FrntLftElevImgs.Count > 0)
                {
                    // Same pattern for the left view. A list with entries but none at SpecId 6
                    // returns an empty string rather than any other entry's URL.
                    var img = FrntLftElevImgs.Where(image => image.SpecId == 6).FirstOrDefault();
                    return img?.URL ?? string.Empty;
                }

                return string.Empty;
            }
        }

        [JsonIgnore]
        public string LeftImage
        {
            get
            {
                if (FrntLftElevImgs != null && FrntLftElevImgs.Count > 0)
                {
                    var img = FrntLftElevImgs.Where(image => image.SpecId == 1).FirstOrDefault();
                    return img?.URL ?? string.Empty;
                }

                return string.Empty;
            }
        }

        [JsonIgnore]
        public string RightThumbImage
        {
            get
            {
                if (FrntRghtElevImgs != null && FrntRghtElevImgs.Count > 0)
                {
                    var img = FrntRghtElevImgs.Where(image => image.SpecId == 6).FirstOrDefault();
                    return img?.URL ?? string.Empty;
                }

                return string.Empty;
            }
        }

        [JsonIgnore]
        public string RightImage
        {
            get
            {
                if (FrntRghtElevImgs != null && FrntRghtElevImgs.Count > 0)
                {
                    // Every getter rescans its list on each read with nothing cached, so replacing
                    // or editing a list changes the very next read.
                    var img = FrntRghtElevImgs.Where(image => image.SpecId == 1).FirstOrDefault();
                    return img?.URL ?? string.Empty;
                }

                return string.Empty;
            }
        }
    }
}
