/*
 * Mirrors the shopping list response as plain classes. RootObject holds a ShoppingListResult,
 * whose items each carry list fields, custom attributes and an Offer. The Offer gathers its
 * identifiers, text, category hierarchy, images, conditions, qualifying items and rewards into
 * nested objects. Dates and most quantities are kept as strings, so any parsing is left to the
 * code that reads them.
 */
using System.Collections.Generic;

namespace SELLEZO
{
    public class ShoppingListModel
    {
        public ShoppingListModel()
        {
            
        }

        public class Hierarchy
        {
            public string categoryLevel1 { get; set; }
            public string categoryLevel3 { get; set; }
        }

        public class OfferImage
        {
            public string offerImage1 { get; set; }
            public string offerImage2 { get; set; }
        }

        public class OfferConditions
        {
            /// <summary>
            /// The int fields default to 0 when absent, while minBasketValue is nullable and stays
            /// null, so a missing basket minimum can be told apart from zero.
            /// </summary>
            public int redemptionLimit { get; set; }
            public string offerType { get; set; }
            public int minQty { get; set; }
            public string redemptionFrequency { get; set; }
            public double? minBasketValue { get; set; }
        }

        public class OfferItems
        {
            /// <summary>
            /// Qualifying products are listed by family code and by UPC as two separate lists.
            /// </summary>
            public List<string> familyCode { get; set; }
            public List<string> upc { get; set; }
        }

        public class OfferRewards
        {
            public string offerValue { get; set; }
            public string categoryName { get; set; }
            public string rewardQuantity { get; set; }
        }

        public class Offer
        {
            public string offerId { get; set; }
            public string offerGS1 { get; set; }
            public string offerCode { get; set; }
            public string offerActiveDate { get; set; }
            public string offerExpiryDate { get; set; }
            public string offerDescription { get; set; }
            public string brandName { get; set; }
            public string manufacturerCode { get; set; }
            public string manufacturerId { get; set; }
            public string offerSummary { get; set; }
            public string offerDisclaimer { get; set; }
            public Hierarchy hierarchy { get; set; }
            public OfferImage offerImage { get; set; }
            public OfferConditions offerConditions { get; set; }
            public OfferItems offerItems { get; set; }
            public OfferRewards offerRewards { get; set; }
            public string offerSource { get; set; }
            public string redemptionDate { get; set; }
            public string companyName { get; set; }
        }

        public class CustomAttributes
        {
            public string categoryLevel1 { get; set; }
            public string source { get; set; }
            /// <summary>
            /// crossout and source are strings, matching the crossout and source fields sent in
            /// AddDeleteDealsModel.Send.
            /// </summary>
            public string crossout { get; set; }
        }

        public class Item
        {
            public string itemId { get; set; }
            public string userCode { get; set; }
            public string createDate { get; set; }
            public string modifiedDate { get; set; }
            public string parent { get; set; }
            public string itemName { get; set; }
            /// <summary>
            /// itemQuantity is a string here, unlike AdHocSend.itemQuantity, which is an int.
            /// </summary>
            public string itemQuantity { get; set; }
            public Offer offer { get; set; }
            public CustomAttributes customAttributes { get; set; }
        }

        public class ShoppingListResult
        {
            public List<Item> items { get; set; }
        }

        public class RootObject
        {
            public ShoppingListResult shoppingListResult { get; set; }
        }
    }
}
