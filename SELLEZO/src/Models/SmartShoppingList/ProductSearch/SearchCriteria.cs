/*
 * Carries a store, product-code and UPC filters, and paging values for a product search, with no
 * defaults or validation.
 */
using System.Collections.Generic;
using SELLEZO.Constants;

namespace SELLEZO.Models.SmartShoppingList.ProductSearch
{
    public class SearchCriteria
    {
        public int StoreID { get; set; }

        public List<int> ProductWDCodes { get; set; }

        public List<string> UPCs { get; set; }

        public int Page { get; set; }

        public int PageSize { get; set; }
    }
}
