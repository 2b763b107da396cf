/*
 * Runs a shopping-list product search popup. Search results become display rows, and when there
 * are results a stub "custom item" row named after the search text comes first. Rows can be
 * narrowed by category, and each row can be added to or removed from the current shopping list.
 * The constructor starts from results handed over by the parent view model, subscribes to the
 * search queue's completion and paging events, and loads favorites and price types in the
 * background. Two collections are kept: AllSearchResultList holds every row, and SearchResultList
 * holds the shown rows, which are either that same instance or a filtered copy.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using SELLEZO.Constants;
using SELLEZO.Controls;
using SELLEZO.Data;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Helpers.JALVIRIO;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.SmartShoppingList.ProductSearch;
using SELLEZO.Services.SmartShoppingList;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Services.SmartShoppingList.ProductSearch.SearchQueue;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.Views;
using SELLEZO.Views.SmartShoppingList;
using SELLEZO.ViewModels.Home;
using SELLEZO.ViewModels.SmartShoppingList;
using pcv = PanCardView;

namespace SELLEZO.ViewModels.SmartShoppingLIst
{
	public class SSLProductSearchResultsViewModel : SSLViewModel
	{
		/// <summary>
		/// The shopping list that adds and removes go to; UpdateShoppingList and
		/// UpdateLatestShoppingList replace it.
		/// </summary>
		ShoppingListDisplay shoppingListDisplay;
		ISSLListOrganizerService sslOrganizerService;
		readonly SearchQueue searchQueue = new SearchQueue();
		/// <summary>
		/// passedSearchTerm is the term the popup opened with, cleared after the first search event
		/// so later searches always run; searchItem keeps the raw searchText argument, used as the
		/// category to preselect in "Category" mode.
		/// </summary>
		string passedSearchTerm, searchItem;
		ISSLCachingService sslCachingService;
		string searchType;
		/// <summary>
		/// Basis for paging: CachedSearchEvent asks the queue for the page after this one.
		/// </summary>
		SearchResult lastSearchResult;
		/// <summary>
		/// Raw results of the latest search or page, kept so DoRefreshSearch can rebuild rows
		/// without searching again.
		/// </summary>
		List<ProductResult> productResults;
		List<FilterCategory> categoryList = new List<FilterCategory>();
		/// <summary>
		/// While true, the AllSearchResultList setter skips GetFilterCategory, so selected
		/// categories survive a page update.
		/// </summary>
		bool settingPagedResults;
		ObservableCollection<ProductDisplay> searchResultList;
		ObservableCollection<ProductDisplay> allsearchResultList;
		List<Favorite> favorites;
		ProductDisplay selectedResult;
		string searchText = "";
		/// <summary>
		/// Only hasTooltip starts true; the other flags start false.
		/// </summary>
		bool searchResultsEmpty, isSearching, _endOfList, showTooltip, hasTooltip = true;
		List<PriceType> priceTypes;
		ProductDisplay adhocProduct;
		int resultsCount, filtersCount;

		/// <summary>
		/// These three commands are created once and cached; the commands below build a new Command
		/// on every read.
		/// </summary>
		ICommand clearSearchTextCommand, addOrRemoveProductCommand, addAdhocProductCommand;

		// Used for setting properties on Popup Page search
		public SSLListDetailViewModel ParentVM { get; set; }

		public ObservableCollection<ProductDisplay> SearchResultList
		{
			get => searchResultList;
			set => SetProperty(ref searchResultList, value);
		}

		public ObservableCollection<ProductDisplay> AllSearchResultList
		{
			get => allsearchResultList;
			// Assigning here rebuilds CategoryList from the new rows, which drops any selected
			// categories unless settingPagedResults is set.
			set
			{
				SetProperty(ref allsearchResultList, value);

				//Get Filter Category
				if (!settingPagedResults)
					GetFilterCategory();
			}
		}

		public List<FilterCategory> CategoryList
		{
			get => categoryList;
			set => SetProperty(ref categoryList, value);
		}


		public List<Favorite> Favorites
		{
			get => favorites;
			set => SetProperty(ref favorites, value);
		}

		public ProductDisplay SelectedResult
		{
			get => selectedResult;
			set => SetProperty(ref selectedResult, value);
		}

		public string SearchText
		{
			get { return searchText; }
			set { SetProperty(ref searchText, value); }
		}

		public bool SearchResultsEmpty
		{
			get => searchResultsEmpty;
			set => SetProperty(ref searchResultsEmpty, value);
		}

		public bool IsSearching
		{
			get => isSearching;
			set => SetProperty(ref isSearching, value);
		}

		public bool EndOfListProperty
		{
			get { return _endOfList; }
			// Setting this true loads the next page on a worker thread; setting it false does
			// nothing else.
			set
			{
				SetProperty(ref _endOfList, value);

				if (EndOfListProperty)
					Task.Run(async () => await CachedSearchEvent());
			}
		}

		public bool ShowTooltip
		{
			get => showTooltip;
			set => SetProperty(ref showTooltip, value);
		}

		public bool HasTooltip
		{
			get => hasTooltip;
			set => SetProperty(ref hasTooltip, value);
		}

		public List<PriceType> PriceTypes
		{
			get => priceTypes;
			set => SetProperty(ref priceTypes, value);
		}

		public ICommand SelectShoppingList => new Command(ExecuteSelectShoppingListCommand);
		public ICommand ClearSearchTextCommand => clearSearchTextCommand ?? (clearSearchTextCommand = new Command(ClearSearchText));
		public ICommand AddOrRemoveProductCommand => addOrRemoveProductCommand ?? (addOrRemoveProductCommand = new Command(AddOrRemoveProduct));
		public ICommand AddAdhocProductCommand => addAdhocProductCommand ?? (addAdhocProductCommand = new Command(AddAdhocProduct));
		public ICommand ResetCountersAndSwipeCommand => new Command(ResetExpandedCounter);
		public ICommand UpdateProductQuantityCommand => new Command(UpdateProductQuantity);
		public ICommand PerformCounterClickCommand => new Command(PerformCounterClick);
		public ICommand ViewProductDetailsCommand => new Command(ShowProductDetails);
		public ICommand FilterCommand => new Command(ShowFilterView);
		public ICommand DismissToolTipCommand => new Command(DismissToolTip);

		public ProductDisplay AdhocProduct
		{
			get => adhocProduct;
			set => SetProperty(ref adhocProduct, value);
		}

		public int ResultsCount
		{
			get => resultsCount;
			set => SetProperty(ref resultsCount, value);
		}

		public int FiltersCount
		{
			get => filtersCount;
			set => SetProperty(ref filtersCount, value);
		}

		/// <summary>
		/// searchType picks which text is shown: "Recent searches" and "Product" show searchText,
		/// other types show searchTerm. passedSearchTerm follows the shown text except for
		/// "Product", so in that mode the first SearchEvent only skips the search if both texts are
		/// equal.
		/// </summary>
		public SSLProductSearchResultsViewModel(string searchTerm, string searchText, string searchType, List<ProductResult> productResults, ShoppingListDisplay shoppingList, SearchResult lastSearchResult, SSLListDetailViewModel parentVM)
		{
			this.lastSearchResult = lastSearchResult;
			SearchText = passedSearchTerm = searchTerm;

			if (searchType == "Recent searches")
				SearchText = passedSearchTerm = searchText;

			searchItem = searchText;
			this.searchType = searchType;

			if (this.searchType == "Product")
				SearchText = searchItem;

			ParentVM = parentVM;
			priceTypes = parentVM.PriceTypes;
			shoppingListDisplay = shoppingList;
			// Creating the stub here is required: MapProductResultToProductDisplay, called next,
			// reads and updates it.
			AdhocProduct = CreateAdhocProduct(SearchText);

			this.productResults = productResults;
			SearchResultList = MapProductResultToProductDisplay(productResults);
			// SearchResultList must be set first: this setter runs GetFilterCategory, which may
			// filter the shown list for a category search. Filtering builds a new shown list, so
			// the full set, which holds the same rows, stays untouched.
			AllSearchResultList = SearchResultList;

			// Settings and event handlers are wired only after the first rows are built, so
			// handlers never see a half-built view model.
			searchQueue.InitialiseSearchSettings(ParentVM.Settings);
			searchQueue.SearchCompleted += SearchQueue_SearchCompleted;
			searchQueue.PagingUpdateCompleted += SearchQueue_PagingUpdateCompleted;

			sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();
			sslCachingService = DependencyService.Get<ISSLCachingService>();

			// Runs the category build a second time after the services are fetched; in "Category"
			// mode this selects searchItem again and refilters.
			GetFilterCategory();

			// Not awaited, so favorites and price types may still be null while the first rows are
			// mapped.
			Task.Run(() => GetFavoritesAndPriceTypesAsync());
		}


		/// <summary>
		/// Queues a search for the current text or clears the rows. The results arrive later
		/// through SearchQueue_SearchCompleted, not through this method's return.
		/// </summary>
		public async Task SearchEvent()
		{
			try
			{
				SearchResultsEmpty = false;

				// For pre-populated values don't trigger search.
				if (passedSearchTerm == SearchText && SearchResultList?.Count > 0)
				{
					passedSearchTerm = null;
					ShowToolTip();
					return;
				}

				// Only execute search event if text is greater than 2
				if (SearchText.Length >= 3)
				{
					passedSearchTerm = null;
					IsSearching = true;
					await searchQueue.QueueSearch(new SearchRequest(SearchText));
				}
				else
				{
					IsSearching = false;
					SearchResultList.Clear();
				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, cw: false);
				// A failure should not leave the spinner stuck, so IsSearching follows whether the
				// queue still has pending searches.
				IsSearching = !searchQueue.IsAllSearchesCompleted();
			}
		}

		/// <summary>
		/// Refreshes the parent's copy of the list and adopts it. Rows are synced only on the home
		/// page: a row matches by product code, and a custom row must also match on name ignoring
		/// case. Matched rows take the list's quantity; unmatched rows drop the added mark and go
		/// back to quantity 1.
		/// </summary>
		public async Task<ShoppingListDisplay> UpdateShoppingList(bool favoriteRefresh = false)
		{
			await ParentVM.RefreshCurrentShoppingListAsync(true, favoriteRefresh);

			shoppingListDisplay = ParentVM.ShoppingList;

			if (HomePageViewModel.IsHomePage)
			{
				var shoppingList = shoppingListDisplay.ShoppingList;

				foreach (var product in SearchResultList)
				{
					if (shoppingList.Products?.Count > 0)
					{
						var shoppingListProd = shoppingList.Products.FirstOrDefault(x => x.ProductWDCode == product.ProductWDCode && (!product.IsAdhoc || string.Equals(x.TagLine1, product.ProductName, StringComparison.OrdinalIgnoreCase)));

						if (shoppingListProd != null)
						{
							// Update Show As Added
							product.IsAddedInCurrentShoppingList = true;

							// Update quanity here
							product.Quantity = shoppingListProd.Quantity;
						}
						else
						{

							product.IsAddedInCurrentShoppingList = false;
							product.Quantity = 1;
						}
					}
					else
					{
						product.IsAddedInCurrentShoppingList = false;
						product.Quantity = 1;
					}
				}


			}

			return shoppingListDisplay;
		}

		/// <summary>
		/// On the home page it closes every popup and opens the list details; otherwise it cancels
		/// the parent's search, shows its product area and closes only this popup.
		/// </summary>
		public async void ShowShoppingListDetails()
		{
			if (elm.SetClicked(nameof(ShowShoppingListDetails)))
				return;

			try
			{
				if (HomePageViewModel.IsHomePage)
				{
					HomePageViewModel.IsHomePage = false;
					await PopupNavigation.Instance.PopAllAsync(true);
					SSLHelperInstance.ShowSelectedShoppingListDetails(shoppingListDisplay.ShoppingList);
				}
				else
				{
					ParentVM.CancelSearch();

					ParentVM.IsMyProductsVisible = true;

					await PopupNavigation.Instance.PopAsync(false);
				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, cw: false);
			}
			finally
			{
				elm.ClickDone(nameof(ShowShoppingListDetails));
			}
		}

		/// <summary>
		/// Shows rows whose category is one of the selected ones, and always keeps custom rows.
		/// With no selection the shown list becomes the full list instance itself. Example: the
		/// full list holds the stub plus five products, two of them in a selected category; the
		/// result has three rows and ResultsCount is 2, because one is taken off for the stub.
		/// </summary>
		public void DoSearchFilterByCategory()
		{
			var s = categoryList.Where(c => c.IsSelected).Select(x => x.Category).ToList();

			FiltersCount = s.Count;

			if (s.Any())
			{
				SearchResultList = new ObservableCollection<ProductDisplay>(allsearchResultList.ToList()
					.Where(x => x.Category.Equals(s.Find(n => n.Equals(x.Category))) || x.IsAdhoc));

			}
			else
			{
				SearchResultList = AllSearchResultList;
			}

			ResultsCount = SearchResultList.Count - 1;
		}

		/// <summary>
		/// Reloads favorites, remaps the search result using the saved product result and reapplies the category filter.
		/// </summary>
		public void DoRefreshSearch()
		{
			// Runs the load on a worker thread and blocks until it ends, so its continuations
			// never need the calling thread.
			Task.Run(() => GetFavoritesAndPriceTypesAsync()).Wait(); // To avoid thread lock

			// Assigns the field and not the property, so the category list and its selections are
			// left as they are before the filter is reapplied.
			allsearchResultList = MapProductResultToProductDisplay(productResults);

			DoSearchFilterByCategory();
		}

		/// <summary>
		/// Loads the next page of lastSearchResult. The results are applied by
		/// SearchQueue_PagingUpdateCompleted. An early return still runs the finally block, so
		/// IsSearching is always recomputed from the queue.
		/// </summary>
		public async Task CachedSearchEvent()
		{
			try
			{
				if (IsSearching)
					return;

				if (lastSearchResult == null)
					return;

				// The current page already equals the total page count, so there is nothing more
				// to load.
				if (lastSearchResult.CurrentPage == lastSearchResult.ProductResults.TotalPageCount)
					return;

				IsSearching = true;

				await searchQueue.ProductSearchGetNextPagedResults(lastSearchResult);
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, cw: false);
			}
			finally
			{
				IsSearching = !searchQueue.IsAllSearchesCompleted();
			}
		}

		protected override async Task ToolBarRightLabelClick()
		{
			if (elm.SetClicked(nameof(ToolBarRightImageClick)))
				return;

			try
			{
				// Cancels the parent's search before removing this popup page without animation.
				ParentVM.CancelSearch();

				await PopupNavigation.Instance.RemovePageAsync(CurrentPage, false);
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, cw: false);
			}
			finally
			{
				elm.ClickDone(nameof(ToolBarRightImageClick));
			}
		}

		private async void ExecuteSelectShoppingListCommand(object param)
		{
			// Pushes the choose-list popup only if one is not already on the popup stack, so
			// repeated taps do not stack duplicates.
			if (!PopupNavigation.Instance.PopupStack.Any(p => p is SSLChooseListView))
				await PopupNavigation.Instance.PushAsync(new SSLChooseListView(ParentVM, this));
		}

		private void HideToolTip()
		{
			ShowTooltip = false;
		}

		/// <summary>
		/// Shows the tooltip only when the app setting allows it and it is currently hidden: it
		/// hides it on the main thread, waits one second, then shows it on the main thread.
		/// </summary>
		private async Task ShowToolTip()
		{
			if (AppInfoHelper.Instance.ShowSSLSearchTooltip() && ShowTooltip == false)
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					if (ShowTooltip)
						ShowTooltip = false;
				});

				await Task.Delay(1000);

				// Begin invoke for android crash
				Device.BeginInvokeOnMainThread(() =>
				{
					if (ShowTooltip == false)
						ShowTooltip = true;
				});
			}
		}

		/// <summary>
		/// Stores the dismissal, reloads the helper's setting and then reads visibility back from
		/// it, so the property follows the stored value.
		/// </summary>
		private async void DismissToolTip()
		{
			await AppInfoDatabase.UpdateSSLSearchTooltipAsync(false);
			AppInfoHelper.Instance.SetSSLSearchTooltipVisibility();

			ShowTooltip = AppInfoHelper.Instance.ShowSSLSearchTooltip();
		}

		// Create the stub object to be used in adhoc product add
		private ProductDisplay CreateAdhocProduct(string name)
		{
			var adhocProductDisplay = new ProductDisplay(new Product()
			{
				TagLine1 = name,
				CatDesc = Strings.GENERIC_ITEMS,
				ProductWDCode = 0,
				IsAdhoc = true,
				Quantity = 1,
				FrontImage = "genericitemicon.png",
				FrontThumbImage = "adhocproduct.png"
			});

			return adhocProductDisplay;
		}

		/// <summary>
		/// A null result just stops the spinner. If the text was cut below three characters while
		/// the search ran, the result is dropped and the rows are cleared. Assigning
		/// AllSearchResultList rebuilds the categories, so earlier selections are lost.
		/// </summary>
		private void SearchQueue_SearchCompleted(object sender, SearchResult e)
		{
			lastSearchResult = e;

			if (lastSearchResult != null)
			{
				if (SearchText.Length >= 3)
				{
					productResults = e.ProductResults.Result;
					SearchResultList = MapProductResultToProductDisplay(e.ProductResults.Result);
					AllSearchResultList = SearchResultList;
					SearchResultsEmpty = SearchResultList.Count == 0;
				}
				else
				{
					SearchResultList.Clear();
				}

				// An older search that finishes while newer ones are queued leaves the spinner on.
				if (searchQueue.IsAllSearchesCompleted())
				{
					IsSearching = false;
					ShowToolTip();
				}
			}
			else
			{
				IsSearching = false;
			}
		}

		/// <summary>
		/// Replaces the full row set with the paged result. Categories are rebuilt only when none
		/// is selected, which picks up categories from new pages. The filter is then reapplied to
		/// the new rows.
		/// </summary>
		private void SearchQueue_PagingUpdateCompleted(object sender, SearchResult e)
		{
			if (e != null)
			{
				lastSearchResult = e;
				productResults = e.ProductResults.Result;

				settingPagedResults = categoryList.Count > 0 && categoryList.Any(x => x.IsSelected);

				AllSearchResultList = MapProductResultToProductDisplay(e.ProductResults.Result);

				settingPagedResults = false;

				DoSearchFilterByCategory();

				SearchResultsEmpty = SearchResultList.Count == 0;
			}
		}

		/// <summary>
		/// Clears the text here and in the parent, shows the parent's search tabs again and closes
		/// this popup.
		/// </summary>
		private async void ClearSearchText()
		{
			if (elm.SetClicked(nameof(ClearSearchText)))
				return;

			try
			{
				SearchText = "";
				SearchResultList = new ObservableCollection<ProductDisplay>();
				ParentVM.SearchText = "";
				ParentVM.ShouldShowSearchTabs = true;
				await PopupNavigation.Instance.PopAsync(false);
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, cw: false);
			}
			finally
			{
				elm.ClickDone(nameof(ClearSearchText));
			}
		}

		/// <summary>
		/// Toggles a row: a row already in the list is deleted, any other row is added. An open
		/// quantity counter is closed first, but the toggle still goes ahead. The busy indicator,
		/// list refresh and toast all run in the finally block.
		/// </summary>
		private async void AddOrRemoveProduct(object param)
		{
			if (elm.SetClicked(nameof(AddOrRemoveProduct)))
				return;

			if (SearchResultList.Any(n => n.IsCounterVisible))
				HideCounterControl();

			var success = false;
			var isDelete = false;
			var productResult = param as ProductDisplay;
			var productsLimitReached = false;

			HideToolTip();
			try
			{
				await ShowOrHideBusyIndicator(true);

				if (productResult.IsAddedInCurrentShoppingList)
				{
					isDelete = true;

					// A custom list item matches only if its name equals the current search text
					// ignoring case; a real product matches by code alone.
					var existingProduct = shoppingListDisplay.ProductList?.FirstOrDefault(x => x.ProductWDCode == productResult.ProductWDCode && (!x.IsAdhoc || (x.IsAdhoc && x.ProductName.ToLower().Equals(searchText.ToLower())))).ProductId;
					
					if (!string.IsNullOrWhiteSpace(existingProduct))
					{
						success = await sslOrganizerService.DeleteProduct(existingProduct, shoppingListDisplay.ShoppingList.Id.ToString());
					}
				}
				else
				{
					var limitReached = await IsProductsLimitReached();

					if (limitReached)
					{
						productsLimitReached = true;
						// IsProductsLimitReached has already hidden the busy indicator and shown
						// the warning, so the finally block skips the toasts for this path.
						return;
					}

					// Each add gets a new identifier, creator and creation time on the row's own
					// product object.
					productResult.Product.ProductId = Guid.NewGuid().ToString();
					productResult.Product.CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId();
					productResult.Product.CreatedDate = DateTime.Now;

					if (productResult.IsAdhoc)
					{
						FirebaseEventHelper.SendAnalytics(FirebaseEvent.SSLAddCustomProduct,
								new Dictionary<string, string>
								{
									{ "ProductWDCode", productResult.ProductWDCode.ToString () ?? string.Empty},
									{ "ProductId", productResult.ProductId.ToString() ?? string.Empty},
									{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
									{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
									{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
								});
					}

					success = await sslOrganizerService.AddProduct(productResult.Product, shoppingListDisplay.ShoppingList.Id.ToString());
				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, cw: false);
				success = false;
			}
			finally
			{
				elm.ClickDone(nameof(AddOrRemoveProduct));

				if (!productsLimitReached)
				{
					if (success)
					{
						// The list is refreshed before the busy indicator is hidden. On the home
						// page the main page's list is refreshed too.
						await UpdateShoppingList();

						if (HomePageViewModel.IsHomePage)
						{
							if (Application.Current.MainPage != null && Application.Current.MainPage is MainPage mainPage)
							{
								await mainPage.UpdateShoppingList();
							}
						}
					}

					await ShowOrHideBusyIndicator(false);

					if (success)
					{
						// Lets other pages know the home recommendations should be reloaded after
						// any successful change.
						MessagingCenter.Send("FromSearch", "RefreshHomeRecommendations");

						if (isDelete)
						{
							productResult.IsAddedInCurrentShoppingList = false;
							IsActionToastVisible = false;
							Toast.ShowToastAsync(ToastType.Success, Strings.ITEM_REMOVED, ToastLength.Long, 24);
						}
						else
						{
							productResult.IsAddedInCurrentShoppingList = true;
							ShowActionToast(Strings.ITEM_ADDED, ToastLength.Long, 24, Strings.VIEW);
						}
					}
					else
					{
						IsActionToastVisible = false;
						Toast.ShowToastAsync(ToastType.Error, isDelete ? "There is an error when trying to remove item from shopping list." : "There is an error when trying to add items to shopping list.", ToastLength.Long, 24);
					}
				}
			}
		}

		/// <summary>
		/// A maximum of zero or less means no limit. Example: with a maximum of 50 and 50 products
		/// already in the list, the limit is reached.
		/// </summary>
		private async Task<bool> IsProductsLimitReached()
		{
			int maxProductsCount = await GetMaxProductsCount();

			if (maxProductsCount > 0 && shoppingListDisplay.ProductList.Count >= maxProductsCount)
			{
				await ShowOrHideBusyIndicator(false);
				await PopupNavigation.Instance.PushAsync(new SSLSettingsWarningView("MaxProductsInSSL", maxProductsCount), false);
				return true;
			}

			return false;
		}

		/// <summary>
		/// A tap on the toast's action button opens the shopping list details.
		/// </summary>
		protected override void ToastCommandMethod()
		{
			base.ToastCommandMethod();
			ShowShoppingListDetails();
		}

		/// <summary>
		/// Adds a new custom item named after the current search text. It builds a new product
		/// rather than using the stub row, so the stub's added mark is left unchanged here.
		/// </summary>
		private async void AddAdhocProduct()
		{
			if (elm.SetClicked(nameof(AddAdhocProduct)))
				return;

			var success = false;
			var productsLimitReached = false;

			try
			{
				await ShowOrHideBusyIndicator(true);

				var limitReached = await IsProductsLimitReached();

				if (limitReached)
				{
					productsLimitReached = true;
					return;
				}

				var data = new Product()
				{
					ProductId = Guid.NewGuid().ToString(),
					TagLine1 = searchText,
					CatDesc = Strings.GENERIC_ITEMS,
					CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId(),
					CreatedDate = DateTime.Now,
					ProductWDCode = 0,
					IsAdhoc = true,
					Quantity = 1
				};

				FirebaseEventHelper.SendAnalytics(FirebaseEvent.SSLAddCustomProduct,
		new Dictionary<string, string>
		{
												{ "ProductWDCode", data.ProductWDCode.ToString () ?? string.Empty},
												{ "ProductId", data.ProductId.ToString() ?? string.Empty},
												{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
												{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
												{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
		});

				success = await sslOrganizerService.AddProduct(data, shoppingListDisplay.ShoppingList.Id.ToString());
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, cw: false);
			}
			finally
			{
				elm.ClickDone(nameof(AddAdhocProduct));

				if (!productsLimitReached)
				{
					// UpdateShoppingList syncs row marks only on the home page.
					if (success)
						await UpdateShoppingList();

					await ShowOrHideBusyIndicator(false);

					if (success)
						ShowActionToast(Strings.ITEM_ADDED, ToastLength.Long, 24, Strings.VIEW);
					else
					{
						IsActionToastVisible = false;
						Toast.ShowToastAsync(ToastType.Error, "There is an error when trying to add item to shopping list.", ToastLength.Long, 24);
					}
				}
			}
		}

		/// <summary>
		/// Turns search results into rows. The stub row takes the current search text as its name,
		/// and its added mark comes from a list item with the same code and name. When there are
		/// results, ResultsCount is their count and the stub is inserted first.
		/// </summary>
		private ObservableCollection<ProductDisplay> MapProductResultToProductDisplay(List<ProductResult> productResults)
		{
			try
			{
				var searchResultListMapped = new ObservableCollection<ProductDisplay>();

				AdhocProduct.ProductName = searchText;
				adhocProduct.IsAdhoc = true;

				// Set this to current product
				AdhocProduct.IsAddedInCurrentShoppingList = shoppingListDisplay.ProductList.Any(x => x.ProductWDCode == AdhocProduct.ProductWDCode && x.ProductName.ToLower().Equals(searchText.ToLower()));

				if (productResults?.Count > 0)
				{
					var isAlcoholPromoEligible = CustomerInfoHelper.Instance.IsAlcoholPromoEligible();

					ResultsCount = productResults.Count;

					searchResultListMapped.Add(AdhocProduct);

					foreach (var result in productResults)
					{
						// A product already in the list is shown through the list's own item, so
						// its quantity and other list values show, and the row is marked as added.
						var shoppingListProduct = shoppingListDisplay?.Products.FirstOrDefault(x => x.ProductWDCode == result.ProductWDCode);
						ProductDisplay productResultDisplay;

						if (shoppingListProduct == null)
						{
							shoppingListProduct = MapProductResultToProduct(result);
							productResultDisplay = new ProductDisplay(shoppingListProduct);
						}
						else
						{
							productResultDisplay = new ProductDisplay(shoppingListProduct);
							productResultDisplay.IsAddedInCurrentShoppingList = true;
						}

						// favorites may still be null if the background load from the constructor
						// has not finished; rows are then built without favorite marks.
						if (favorites?.Count > 0)
						{
							var favorite = favorites.Where(Favorite => Favorite.ProductWDCode == productResultDisplay.ProductWDCode);

							if (favorite.Any())
							{
								productResultDisplay.IsFavorite = true;
								productResultDisplay.FavoriteID = favorite.FirstOrDefault().Id;
							}
						}

						// Price types and alcohol promotion eligibility are read once per mapping
						// and applied to each row.
						UpdatePricingProperties(result.PriceType, productResultDisplay, PriceTypes, isAlcoholPromoEligible);
						searchResultListMapped.Add(productResultDisplay);
					}
				}

				return searchResultListMapped;

			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, cw: false);
				return null;
			}
		}

		private void HideCounterControl()
		{
			foreach (var prod in SearchResultList)
				prod.IsCounterVisible = false;
		}

		/// <summary>
		/// When a quantity counter is open, a tap only closes the counters. Otherwise it opens
		/// details for a real product, using the list's own item when the product is already in the
		/// list.
		/// </summary>
		private async void ShowProductDetails(object param)
		{
			HideToolTip();
			if (elm.SetClicked(nameof(ShowProductDetails)))
				return;

			try
			{
				if (SearchResultList.Any(n => n.IsCounterVisible))
				{
					HideCounterControl();
				}
				else
				{
					IsActionToastVisible = false;

					selectedResult = param as ProductDisplay;

					if (selectedResult.IsAdhoc)
						return;

					if (selectedResult.IsAddedInCurrentShoppingList)
					{
						selectedResult = shoppingListDisplay.ProductList?.FirstOrDefault(x => x.ProductWDCode == selectedResult.ProductWDCode);
						selectedResult.IsAddedInCurrentShoppingList = true;
					}

					selectedResult.ShoppingListId = shoppingListDisplay.ShoppingList.Id;
					await PopupNavigation.Instance.PushAsync(new SSLListProductDetailsView(selectedResult, this, shoppingListDisplay, null, false, "List"));
				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, false, "", "An error has occured.", true);
			}
			finally
			{
				elm.ClickDone(nameof(ShowProductDetails));
			}
		}

		private async void ShowFilterView(object param)
		{
			HideToolTip();
			if (elm.SetClicked(nameof(ShowFilterView)))
				return;

			try
			{
				await PopupNavigation.Instance.PushAsync(new SSLSearchFilterView(this), false);
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, cw: false);
			}
			finally
			{
				elm.ClickDone(nameof(ShowFilterView));
			}
		}

		/// <summary>
		/// Rebuilds the category list from the full rows, without the generic items category,
		/// sorted by name, and resets FiltersCount. In "Category" mode the category equal to
		/// searchItem is selected and the filter is applied at once.
		/// </summary>
		private void GetFilterCategory()
		{
			// Reads the full list, not the filtered one. Blank categories and "?" are
			// left out.
			var distinctCategoryList = allsearchResultList.Where(y => !string.IsNullOrWhiteSpace(y.Category) && !(y.Category.Trim().Equals("?"))).Select(x => x.Category).Distinct();

			categoryList.Clear();
			FiltersCount = 0;

			foreach (var category in distinctCategoryList)
			{
				// Ignore generic items
				if (category.ToUpper() == Strings.GENERIC_ITEMS.ToUpper())
					continue;

				categoryList.Add(new FilterCategory() { Category = category });
			}

			//Sort
			CategoryList = categoryList.OrderBy(x => x.Category).ToList();

			if (searchType == "Category")
			{
				foreach (var category in categoryList)
				{
					if (category.Category == searchItem)
					{
						category.IsSelected = true;

						DoSearchFilterByCategory();

						break;
					}
				}
			}
		}

		/// <summary>
		/// Only favorites can be forced to refresh; they are fetched for the current member. Both
		/// results are written to the fields, so no change notification is raised.
		/// </summary>
		private async Task GetFavoritesAndPriceTypesAsync(bool forceRefresh = false)
		{
			// Load favorites
			favorites = await sslCachingService.GetCollectionAsync<Favorite>("GetFavorites", null, 7, forceRefresh, CustomerInfoHelper.Instance.GetCustomerMemberId());
			priceTypes = await sslCachingService.GetCollectionAsync<PriceType>("GetSSLPriceTypes", null, 7, false);
		}

		/// <summary>
		/// Copies favorite state to the first shown row with the same product code; nothing is
		/// copied when no row matches.
		/// </summary>
		public void UpdateSearchResultAsync(ProductDisplay product)
		{
			var existingProducts = searchResultList.Where(productDisplay => productDisplay.ProductWDCode == product.ProductWDCode).FirstOrDefault();

			if (existingProducts != null)
			{
				existingProducts.IsFavorite = product.IsFavorite;
				existingProducts.FavoriteID = product.FavoriteID;
			}
			// Forced to call Notify Property Changed, or else it won't update on iOS
			NotifyPropertyChanged(nameof(SearchResultList));
		}

		/// <summary>
		/// Loads the most recently changed list and adopts it. Matching rows take its quantity and
		/// the added mark by code alone; rows not in the list keep their current marks.
		/// </summary>
		public async Task UpdateLatestShoppingList()
		{
			var shoppingListDetail = await SSLHelperInstance.LoadLatestModifiedShoppingListAsync(sslCachingService);
			var shoppingList = shoppingListDetail;

			shoppingListDisplay = new ShoppingListDisplay(shoppingList);

			if (shoppingList.Products?.Count > 0)
			{
				foreach (var product in SearchResultList)
				{
					var shoppingListProd = shoppingList.Products.FirstOrDefault(x => x.ProductWDCode == product.ProductWDCode);

					if (shoppingListProd != null)
					{
						// Update Show As Added
						product.IsAddedInCurrentShoppingList = true;

						// Update quanity here
						product.Quantity = shoppingListProd.Quantity;
					}
				}
			}
		}

		/// <summary>
		/// Delegates to the helper with the shown rows. The click guard stops a second tap while
		/// one is still running.
		/// </summary>
		private void ResetExpandedCounter(object param)
		{
			if (elm.SetClicked(nameof(ResetExpandedCounter)))
				return;

			try
			{
				HideToolTip();

				var updateItem = param as ProductDisplay;

				SSLHelperInstance.ResetExpandedCounter(updateItem, SearchResultList);
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, cw: false);
			}
			finally
			{
				elm.ClickDone(nameof(ResetExpandedCounter));
			}
		}

		private void UpdateProductQuantity(object param)
		{
			// Quantity changes apply to the shown rows and are tied to the current list's id.
			SSLHelperInstance.UpdateProductQuantity(param, SearchResultList, shoppingListDisplay.ShoppingList.Id);
		}

		private void PerformCounterClick(object param)
		{
			SSLHelperInstance.PerformCounterClick(param, SearchResultList);
		}

		/// <summary>
		/// The popup page that ToolBarRightLabelClick removes; it is set from outside this class.
		/// </summary>
		public SSLPopupPage CurrentPage { get; set; }
	}
}
