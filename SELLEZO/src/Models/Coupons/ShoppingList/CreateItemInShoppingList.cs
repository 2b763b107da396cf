/*
 * Shopping list item for creation, adding sale and offer display fields to the update fields it
 * inherits. offerSummary and saleDescription store the raw assigned text and clean it on every
 * read.
 */
using System;

namespace SELLEZO.Models.Coupons.ShoppingList
{
    public class CreateItemInShoppingList : UpdateItemInShoppingList
    {
        private string _offerSummary;
        private string _saleDescription;

        public string salePrice { get; set; }
        public string offerSummary
        {
            get
            {
                // Null or empty returns string.Empty. Otherwise only these six exact tags change:
                // "Save <b>$1</b><br />each" reads as "Save $1\neach". "<br>" or uppercase tags
                // are left as they are.
                if (!string.IsNullOrEmpty(_offerSummary))
                {
                    return _offerSummary.Replace("<br />", "\n")
                              .Replace("<br/>", "\n")
                              .Replace("<i>", "")
                              .Replace("</i>", "")
                              .Replace("<b>", "")
                              .Replace("</b>", "");
                }

                return string.Empty;
            }
            set
            {
                // The setter keeps the raw text, so the getter never returns what was assigned
                // when it contains these tags.
                _offerSummary = value;
            }
        }
        public string disclaimer { get; set; }
        public DateTime? expiry { get; set; }
        public string offerImage { get; set; }
        public string saleDescription
        {
            get
            {
                // Same cleaning as offerSummary: "<i>Limit 2</i><br/>" reads as "Limit 2\n", and
                // null reads as "".
                if (!string.IsNullOrEmpty(_saleDescription))
                {
                    return _saleDescription.Replace("<br />", "\n")
                              .Replace("<br/>", "\n")
                              .Replace("<i>", "")
                              .Replace("</i>", "")
                              .Replace("<b>", "")
                              .Replace("</b>", "");
                }

                return string.Empty;
            }
            set
            {
                _saleDescription = value;
            }
        }
    }
}
