/*
 * One search term with the time it was made; only SearchTerm goes through the base class's
 * SetProperty.
 */
using System;
using SELLEZO.Helpers;
namespace SELLEZO.Models.SmartShoppingList.ProductSearch
{
  public class RecentSearch : ObservableObject
  {
    private string searchTerm;
    public string SearchTerm { get => searchTerm; set => SetProperty(ref searchTerm, value); }
    public DateTimeOffset SearchDate { get; set; }

    public RecentSearch(string searchTerm, DateTimeOffset dateTimeOfSearch)
    {
      // Assigning through the property runs SetProperty during construction as well.
      SearchTerm = searchTerm;
      SearchDate = dateTimeOfSearch;
    }

  }
}
