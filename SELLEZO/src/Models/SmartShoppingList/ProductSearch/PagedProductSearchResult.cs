/*
 * A page of product-search results: the products found, the UPCs that were not found, an optional
 * total page count, and a derived count of unfound UPCs.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SELLEZO.Models.SmartShoppingList.ProductSearch
{
  public class PagedProductSearchResult
  {
    public List<ProductResult> Result { get; set; }
    public Unfound Unfound { get; set; }
    public int? TotalPageCount { get; set; }
    [JsonIgnore]
    public int TotalUnFoundCountCount
    {
      // Returns the UPC count, or 0 when Unfound is null or its UPCs list is null or empty;
      // JsonIgnore keeps this value out of the JSON.
      get
      {
        if(this.Unfound != null)
        {
          if (this.Unfound.UPCs?.Count > 0)
          {
            return this.Unfound.UPCs.Count;
          }
        }
        return 0;
      }
    }
  }

  public class Unfound
  {
    public List<string> UPCs { get; set; }
  }
}
