/*
 * Backs a favorites screen whose items can be shown, sorted and grouped, opened for details, added
 * to shopping lists or removed. Favorites and price types come from the caching service; each
 * favorite is wrapped in a FavoriteDisplay, priced, and added to the flat FavoriteList, and
 * SortFavorite then rebuilds the grouped Favorites from that flat list using the current SortType.
 * Commands from the view go through SetClicked/ClickDone guards and open popups through
 * PopupNavigation. After a removal, the parent organizer (when present) reloads first, then
 * favorites reload and a MessagingCenter message is sent. The saved sort and image setting is
 * applied once, after the first load, because the default sort depends on the loaded aisles.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using SELLEZO.Constants;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.Views.SmartShoppingList;
using Xamarin.Forms;
using SELLEZO.Controls;

namespace SELLEZO.ViewModels.SmartShoppingLIst
{
	public class SSLFavoritesListViewModel : SSLViewModel
	{
		/// <summary>
		/// Flat source list; the grouped Favorites property is always derived from this collection
		/// by SortFavorite, never edited directly.
		/// </summary>
		private ObservableCollection<FavoriteDisplay> favoriteList = new ObservableCollection<FavoriteDisplay>();
		/// <summary>
		/// May be null; when null the removal paths force a service refresh and popups close
		/// instead of going to list detail.
		/// </summary>
		private SSLListOrganizerViewModel parentVM;
		/// <summary>
		/// Holds the last favorite passed to ResetExpandedCounterAndSwipe.
		/// </summary>
		private FavoriteDisplay selectedFavorite;
		/// <summary>
		/// Filled on every load and reused by ShowDetails to price the product shown in the details
		/// popup.
		/// </summary>
		private List<PriceType> priceTypes;
		private ISSLListOrganizerService sslOrganizerService;
		private ISSLCachingService sslCachingService;
		private List<ObservableGroupCollection<string, FavoriteDisplay>> favorites;
		private bool isEdit;
		private bool isOptionEnable;
		private bool isRemoveEnabled;
		private SortType sortType;
		private bool isAnimation;
		private bool isFavoritesPageRefreshing;
		private bool hideImages = true;

		/// <summary>
		/// Gets or sets the list of Favorite Items 
		/// </summary>
		public ObservableCollection<FavoriteDisplay> FavoriteList
		{
			get => favoriteList;
			set => SetProperty(ref favoriteList, value);
		}

		/// <summary>
		/// Gets or sets the grouped list of Favorite Items 
		/// </summary>
		public List<ObservableGroupCollection<string, FavoriteDisplay>> Favorites
		{
			get => favorites;
			set => SetProperty(ref favorites, value);
		}

		/// <summary>
		/// Gets or sets a value indicating whether the item is edit.
		/// </summary>
		/// <value><c>true</c> if is edit; otherwise, <c>false</c>.</value>
		public bool IsEdit
		{
			get => isEdit;
			set => SetProperty(ref isEdit, value);
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is option enable.
		/// </summary>
		/// <value><c>true</c> if this instance is option enable; otherwise, <c>false</c>.</value>
		public bool IsOptionEnable
		{
			get => isOptionEnable;
			set => SetProperty(ref isOptionEnable, value);
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is remove enabled.
		/// </summary>
		/// <value><c>true</c> if this instance is remove enabled; otherwise, <c>false</c>.</value>
		public bool IsRemoveEnabled
		{
			get => isRemoveEnabled;
			set => SetProperty(ref isRemoveEnabled, value);
		}

		/// <summary>
		/// Gets or sets the current page.
		/// </summary>
		/// <value>The current page.</value>
		public SSLPopupPage CurrentPage { get; set; }

		/// <summary>
		/// Gets or sets the type of the sort.
		/// </summary>
		/// <value>The type of the sort.</value>
		public SortType SortType
		{
			// The setter raises no change notification and does not re-sort; the new order appears
			// only once SortFavorite runs, for example through SaveFilterAndSortData.
			get => sortType;
			set
			{
				sortType = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is hide images.
		/// </summary>
		/// <value><c>true</c> if this instance is hide images; otherwise, <c>false</c>.</value>
		public bool HideImages
		{
			get => hideImages;
			set => SetProperty(ref hideImages, value);
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is animation.
		/// </summary>
		/// <value><c>true</c> if this instance is animation; otherwise, <c>false</c>.</value>
		public bool IsAnimation
		{
			get => isAnimation;
			set => SetProperty(ref isAnimation, value);
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is favotire page refreshing.
		/// </summary>
		/// <value><c>true</c> if this instance is favotire page refreshing; otherwise, <c>false</c>.</value>
		public bool IsFavoritesPageRefreshing
		{
			get => isFavoritesPageRefreshing;
			set => SetProperty(ref isFavoritesPageRefreshing, value);
		}

		/// <summary>
		/// Gets the generic command.
		/// </summary>
		/// <value>The generic command.</value>
		public ICommand GenericCommand
		{
			get
			{
				// Created once on first access and cached, so bindings keep getting the same
				// command instance.
				return genericCommand ?? (genericCommand = new Command(GenericActionMethod));
			}
		}
		private ICommand genericCommand;

		/// <summary>
		/// Gets the remove command.
		/// </summary>
		/// <value>The remove command.</value>
		public ICommand RemoveCommand
		{
			get
			{
				return removeCommand ?? (removeCommand = new Command(RemoveFavorite));
			}
		}
		private ICommand removeCommand;

		/// <summary>
		/// Gets the reset counters and swipe command.
		/// </summary>
		/// <value>The reset counters and swipe command.</value>
		public ICommand ResetCountersAndSwipeCommand
		{
			get
			{
				// Unlike the generic and remove commands, this and the following command
				// properties build a new Command on every get.
				return new Command(ResetExpandedCounterAndSwipe);
			}
		}

		/// <summary>
		/// Gets the product checked command.
		/// </summary>
		/// <value>The product checked command.</value>
		public ICommand ProductCheckedCommand
		{
			get
			{
				return new Command(ProductCheckedCommandMethod);
			}
		}

		/// <summary>
		/// Gets the show details command.
		/// </summary>
		/// <value>The show details command.</value>
		public ICommand ShowDetailsCommand
		{
			get
			{
				return new Command(ShowDetails);
			}
		}

		/// <summary>
		/// Gets the refresh command.
		/// </summary>
		/// <value>The refresh command.</value>
		public ICommand RefreshCommand
		{
			get
			{
				return new Command(RefreshFavorites);
			}
		}

		/// <summary>
		/// Gets the add to list command.
		/// </summary>
		/// <value>The add to list command.</value>
		public ICommand AddToListCommand
		{
			get
			{
				return new Command(AddFavoriteToList);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SSLFavoritesListViewModel"/> class.
		/// </summary>
		public SSLFavoritesListViewModel(SSLListOrganizerViewModel parentVM)
		{
			this.sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();
			this.sslCachingService = DependencyService.Get<ISSLCachingService>();

			// Kept for list reloads, the choose-list and details popups, and toast navigation.
			this.parentVM = parentVM;
			// Loading is posted to the main thread. The saved sort is applied only after favorites
			// are loaded, because the default aisle sort depends on the loaded items.
			Device.BeginInvokeOnMainThread(async () =>
			{
				try
				{
					await GetFavoritesAndPriceTypesAsync(false);
					ApplySavedFilterAndSortData();
				}
				catch (Exception ex)
				{
					ErrorHelper.ReportError(ex);
				}
			});
		}

		/// <summary>
		/// Opens the choose-list popup for a single favorite; Quantity is reset to 1 on the shared
		/// display item before it is passed on, so it changes the item in FavoriteList too.
		/// </summary>
		async void AddFavoriteToList(object param)
		{
			if (this.SetClicked(nameof(AddFavoriteToList)))
			{
				return;
			}
			try
			{
				if (param is FavoriteDisplay favorite)
				{
					favorite.Quantity = 1;
					List<FavoriteDisplay> favorites = new List<FavoriteDisplay>() { favorite };
					await PopupNavigation.Instance.PushAsync(new SSLChooseListView(parentVM, this, favorites), true);
				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex);
			}
			finally
			{
				this.ClickDone(nameof(AddFavoriteToList));
			}
		}

		private bool IsAisleAvailableOnProducts()
		{
			// An empty or null list counts as having no aisles, so the default sort falls back to
			// Name.
			if (FavoriteList == null || FavoriteList.Count == 0)
			{
				return false;
			}

			return FavoriteList.Any(x => !string.IsNullOrEmpty(x.Aisle));
		}

		async void RefreshFavorites()
		{
			// Clears the pull-to-refresh flag at once while IsAnimation shows the custom loading
			// state for the forced reload.
			IsFavoritesPageRefreshing = false;
			IsAnimation = true;
			try
			{
				await GetFavoritesAndPriceTypesAsync(true);
				IsAnimation = false;
				IsFavoritesPageRefreshing = false;
				// Sent only on success, with "Refresh" as the sender and "UpdateShoppingLists" as
				// the message name.
				MessagingCenter.Send<string>("Refresh", "UpdateShoppingLists");
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex);
			}
			finally
			{
				IsAnimation = false;
				IsFavoritesPageRefreshing = false;
			}
		}

		async void ShowDetails(object param)
		{
			// Details are blocked while in edit mode, where taps select items instead.
			if (IsEdit || this.SetClicked(nameof(ShowDetails)))
			{
				return;
			}

			// Records whether the busy indicator was already hidden before the popup opened; the
			// finally block hides it for every other path, such as a null product, a non-favorite
			// parameter or an early exception.
			bool isDetailsToShow = false;
			try
			{
				if (param is FavoriteDisplay favoriteDisplay)
				{
					await ShowOrHideBusyIndicator(true);
					// The favorite is turned into a Product so the same details popup used for
					// list products can show it, marked as a favorite and not in the current list.
					Product product = SSLHelperInstance.ConvertFavoriteToProduct(favoriteDisplay.Favorite);
					if (product != null)
					{
						isDetailsToShow = true;
						bool showCouponFlag = CustomerInfoHelper.Instance.IsAlcoholPromoEligible();
						await ShowOrHideBusyIndicator(false);

						ProductDisplay displayProduct = new ProductDisplay(product)
						{
							IsAddedInCurrentShoppingList = false,
							IsFavorite = true,
							FavoriteID = favoriteDisplay.FavoriteId
						};
                        SSLHelperInstance.UpdateProductPricingProperties(displayProduct.Product.PriceType, displayProduct, priceTypes, showCouponFlag);
						await PopupNavigation.Instance.PushAsync(new SSLListProductDetailsView(displayProduct, parentVM, this, favoriteDisplay), true);
					}
				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex);
			}
			finally
			{
				this.ClickDone(nameof(ShowDetails));
				if (!isDetailsToShow)
				{
					await ShowOrHideBusyIndicator(false);
				}
			}
		}

		/// <summary>
		/// Clears and refills the existing favoriteList in place, prices each item with the freshly
		/// fetched price types, then re-sorts so Favorites matches the new data; forceRefresh is
		/// passed through to the favorites fetch only.
		/// </summary>
		private async Task LoadFavoritesAsync(bool forceRefresh = false)
		{
			bool showCouponFlag = CustomerInfoHelper.Instance.IsAlcoholPromoEligible();
			priceTypes = await sslCachingService.GetCollectionAsync<PriceType>("GetSSLPriceTypes");

			favoriteList?.Clear();

			// The favorites lookup is keyed by the customer member id, so each member gets their
			// own cached list.
			List<Favorite> favs =
				await sslCachingService.GetCollectionAsync<Favorite>("GetFavorites",
																	forceRefresh: forceRefresh,
																	@params: CustomerInfoHelper.Instance.GetCustomerMemberId());
			foreach (var favorite in favs)
			{
				var favoriteDisplay = new FavoriteDisplay(favorite);
				UpdateFavoritesPricingProperties(priceTypes, favoriteDisplay, showCouponFlag);
				this.favoriteList.Add(favoriteDisplay);
			}
			SortFavorite();
		}

		/// <summary>
		/// Removes one favorite through the service and, on success, reloads data and leaves edit
		/// mode; a success or error toast is always shown from finally once the guard is passed,
		/// including when the parameter is not a FavoriteDisplay.
		/// </summary>
		async void RemoveFavorite(object commandParameter)
		{
			if (this.SetClicked(nameof(RemoveFavorite)))
			{
				return;
			}

			bool success = false;
			this.IsActionToastVisible = false;
			try
			{
				if (commandParameter is FavoriteDisplay favorite)
				{
					await ShowOrHideBusyIndicator(true);
					success = await sslOrganizerService.RemoveFavorite(favorite.FavoriteId);
					if (success)
					{
						// Replaces the backing collection so the reload below fills a new
						// instance; the grouped Favorites is rebuilt from it by SortFavorite
						// inside LoadFavoritesAsync.
						this.favoriteList = new ObservableCollection<FavoriteDisplay>();
						if (parentVM != null)
						{
							// The parent reloads first; the favorites reload then forces a service
							// refresh only when there is no parent.
							await this.parentVM.LoadShoppingList(false, true);
						}
						await LoadFavoritesAsync(parentVM == null);
						this.IsEdit = false;
						this.IsOptionEnable = false;
						this.IsRemoveEnabled = false;
						// The message name is always "RefreshHomeRecommendations"; only the sender
						// differs, "Refresh" with a parent and "RefreshHomeRecommendations"
						// without one.
						MessagingCenter.Send<string>(parentVM != null ? "Refresh" : "RefreshHomeRecommendations",
															"RefreshHomeRecommendations");
					}
				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex);
			}
			finally
			{
				this.ClickDone(nameof(RemoveFavorite));
				await ShowOrHideBusyIndicator(false);
				if (success)
				{
					this.IsActionToastVisible = false;
					Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Success, Strings.FAVITEM_REMOVED);
				}
				else
				{
					this.IsActionToastVisible = false;
					Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, "An error has occured.");
				}
			}
		}

		/// <summary>
		/// Hides every counter and resets the swipe state of every row except the one passed in, so
		/// only the touched row can stay swiped open.
		/// </summary>
		private void ResetExpandedCounterAndSwipe(object param)
		{
			if (this.SetClicked(nameof(ResetExpandedCounterAndSwipe)))
			{
				return;
			}

			try
			{
				FavoriteDisplay favorite = param as FavoriteDisplay;
				this.selectedFavorite = favorite;
				if (favorite != null)
				{
					// IndexOf returns -1 when the item is not in the list, in which case every
					// row, including none skipped, gets its swipe reset.
					int selectedFavoriteIndex = this.favoriteList.IndexOf(favorite);
					for (int i = 0; i < this.favoriteList.Count; i++)
					{
						FavoriteDisplay fav = this.favoriteList[i];
						fav.IsCounterVisible = false;
						if (i != selectedFavoriteIndex)
						{
							// Setting true then false pulses the flag, so the row sees a reset and
							// the flag ends false, ready to pulse again next time.
							fav.IsResetSwipe = true;
							fav.IsResetSwipe = false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex);
			}
			finally
			{
				this.ClickDone(nameof(ResetExpandedCounterAndSwipe));
			}
		}

		private void ProductCheckedCommandMethod(object param)
		{
			if (this.SetClicked(nameof(ProductCheckedCommandMethod)))
			{
				return;
			}
			try
			{
				// The option bar is enabled while at least one item is selected, and is recomputed
				// on each check change.
				this.IsOptionEnable = FavoriteList.Any(x => x.IsSelected);
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex);
			}
			finally
			{
				this.ClickDone(nameof(ProductCheckedCommandMethod));
			}
		}

		/// <summary>
		/// Dispatches view actions by a string parameter; a null parameter becomes an empty string
		/// and, like any unknown command, matches no case and does nothing.
		/// </summary>
		async void GenericActionMethod(object param)
		{
			if (this.SetClicked(nameof(GenericActionMethod)))
			{
				return;
			}

			// Tracks whether a removal ran, whether it succeeded and how many items it covered,
			// for the toast shown in finally.
			string command = Convert.ToString(param);
			bool success = false;
			bool isRemove = false;
			int itemsCount = 0;
			try
			{
				switch (command)
				{
					case "back":
						await PopupNavigation.Instance.RemovePageAsync(this.CurrentPage, true);
						break;
					case "cancel":
						await PopupNavigation.Instance.PopAsync(true);
						break;
					case "selectall":
						this.FavoriteList.ToList().ForEach(x => x.IsSelected = true);
						break;
					case "add/remove":
                        this.IsActionToastVisible = false;
						// The same button adds or removes depending on the mode chosen earlier
						// through "enableadd" or "enableremove".
						if (this.isRemoveEnabled)
						{
							isRemove = true;
							List<string> selectedFavorites = this.FavoriteList
															.Where(x => x.IsSelected)
														    .Select(x => x.FavoriteId)
															.ToList();
							// Drives the toast text: 1 or 0 items give the singular message, 2 or
							// more the plural one.
							itemsCount = selectedFavorites.Count;
							await this.ShowOrHideBusyIndicator(true);
							success = await sslOrganizerService.RemoveFavorites(selectedFavorites);
							if (success)
							{
								this.favoriteList = new ObservableCollection<FavoriteDisplay>();
								if (this.parentVM != null)
								{
									await this.parentVM.LoadShoppingList(false, true);
								}
								await this.LoadFavoritesAsync(this.parentVM == null);
								this.IsEdit = false;
								this.IsOptionEnable = false;
								this.IsRemoveEnabled = false;
								// Unlike the single removal, this always uses
								// "RefreshHomeRecommendations" as the sender.
								MessagingCenter.Send<string>("RefreshHomeRecommendations", "RefreshHomeRecommendations");
							}
						}
						else
						{
							// In add mode the selected favorites go to the choose-list popup as a
							// new list; nothing is reloaded here.
							await PopupNavigation.Instance.PushAsync(new SSLChooseListView(parentVM, this, FavoriteList.Where(x => x.IsSelected).ToList()), true);
						}
						break;
					case "more":
						await PopupNavigation.Instance.PushAsync(new SSLManageFavoritesListView(this), true);
						break;
					case "enableadd":
						await EnableEdit();
						this.IsRemoveEnabled = false;
						break;
					case "enableremove":
						await EnableEdit();
						this.IsRemoveEnabled = true;
						break;
					case "showfavoritesort":
						// Closes the current popup, the options menu opened by "more", before
						// opening the sort view, so the two are not stacked.
						await PopupNavigation.Instance.PopAsync(true);
						await PopupNavigation.Instance.PushAsync(new SSLFavoriteFilterSortView(this), true);
						break;
					case "canceledit":
						this.IsEdit = false;
						this.IsRemoveEnabled = false;
						// Leaving edit mode also clears all selections, so the next edit session
						// starts empty.
						this.FavoriteList.ToList().ForEach(x => x.IsSelected = false);
						break;
				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex);
			}
			finally
			{
				this.ClickDone(nameof(GenericActionMethod));
				// Toasts are only shown for the remove path; other commands finish silently.
				if (isRemove)
				{
					await ShowOrHideBusyIndicator(false);
					if (success)
					{
						this.IsActionToastVisible = false;
						Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Success, itemsCount > 1 ? Strings.FAVITEMS_REMOVED : Strings.FAVITEM_REMOVED);
					}
					else
					{
						this.IsActionToastVisible = false;
						Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, "An error has occured.");
					}
				}
			}
		}

		/// <summary>
		/// Closes the options popup, then enters edit mode; IsOptionEnable is recomputed because
		/// items may still be selected from before.
		/// </summary>
		private async Task EnableEdit()
		{
			await PopupNavigation.Instance.PopAsync(true);
			this.IsEdit = true;
			this.IsOptionEnable = FavoriteList.Any(x => x.IsSelected);
		}

		/// <summary>
		/// Reads the member's saved setting; without one, the default is Aisle when any loaded
		/// favorite has an aisle and Name otherwise, which is why it must run after the first load.
		/// </summary>
		private async void ApplySavedFilterAndSortData()
		{
			FilterAndSort filterAndSort = await sslCachingService.GetAsync<FilterAndSort>("FavoriteFilterAndSort", 
			                                                                              forceExpire: false, 
			                                                                              baseString: CustomerInfoHelper.Instance.GetCustomerMemberId());
			if (filterAndSort != null)
			{
				HideImages = filterAndSort.HideImages;
                // SortType is stored as an int by SaveFilterAndSortData and cast back to the enum
                // here.
                this.SortType = (SortType)filterAndSort.SortType;
			}
			else
			{
				this.SortType = IsAisleAvailableOnProducts() ? SortType.Aisle : SortType.Name;
			}
			SortFavorite();
		}

		/// <summary>
		/// Builds the grouped list for the current sort. Because GroupBy keeps first-seen order,
		/// groups follow the sort order; an unknown sort value leaves Favorites unchanged.
		/// </summary>
		private void SortFavorite()
		{
			switch (this.SortType)
			{
				// Blank and "NA" aisles (any case) share one generic group. For aisles "3", "",
				// "NA", "12", sorting gives "", "12", "3", "NA", so the groups are generic
				// (holding "" and "NA"), then "12", then "3".
				case SortType.Aisle:
					this.Favorites = this.favoriteList.OrderBy(p => p.Aisle)
															.GroupBy(p => string.IsNullOrWhiteSpace(p.Aisle) || p.Aisle.ToUpper() == "NA" ? Strings.GENERIC_ITEMS : p.Aisle)
															.Select(p => new ObservableGroupCollection<string, FavoriteDisplay>(p))
															.ToList();
					break;
				case SortType.Category:
					this.Favorites = this.favoriteList.OrderBy(p => p.Category)
															.GroupBy(p => p.Category.ToString())
															.Select(p => new ObservableGroupCollection<string, FavoriteDisplay>(p))
															.ToList();
					break;
				case SortType.Name:
					// Name and recently added produce a single group with an empty key; an empty
					// list gives no groups at all.
					this.Favorites = this.favoriteList.OrderBy(p => p.ProductName)
														.GroupBy(p => string.Empty)
														.Select(p => new ObservableGroupCollection<string, FavoriteDisplay>(p))
														.ToList();
					break;
				case SortType.RecentlyAdded:
					// Newest first, by descending CreatedDate.
					this.Favorites = this.favoriteList.OrderByDescending(p => p.CreatedDate)
														.GroupBy(p => string.Empty)
														.Select(p => new ObservableGroupCollection<string, FavoriteDisplay>(p))
														.ToList();
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Loads the favorites together with the price types.
		/// </summary>
		/// <returns>The favorites price types async.</returns>
		public async Task GetFavoritesAndPriceTypesAsync(bool forceRefresh = true)
		{
			// The busy indicator is hidden after loading finishes; callers that showed it before
			// reloading rely on this.
			await LoadFavoritesAsync(forceRefresh);
			await ShowOrHideBusyIndicator(false);
		}

		/// <summary>
		/// Shows the item added action toast
		/// </summary>
		/// <param name="count">Count.</param>
		public void ShowItemsAddedActionToast(int count)
		{
			// Chooses the plural text for more than one item.
			ShowActionToast(count > 1 ? Strings.ITEMS_ADDED : Strings.ITEM_ADDED, ToastLength.Long, 24, Strings.VIEW);
		}

		/// <summary>
		/// Saves the filter and sort data.
		/// </summary>
		public void SaveFilterAndSortData()
		{
			// Saves the current field values, then re-sorts so a changed SortType takes effect at
			// once.
			FilterAndSort filterAndSort = new FilterAndSort();
			filterAndSort.HideImages = hideImages;
			filterAndSort.SortType = (int)sortType;

			sslCachingService.CacheFilterAndSortData("FavoriteFilterAndSort", filterAndSort);

			SortFavorite();
		}

		/// <summary>
		/// The toast's action goes to list detail when there is a parent organizer and otherwise
		/// just closes the top popup.
		/// </summary>
		protected override async void ToastCommandMethod()
		{
			base.ToastCommandMethod();
			if (parentVM != null)
			{
				await parentVM.GoToListDetail(false, false);
			}
			else
			{
				await PopupNavigation.Instance.PopAsync(true);
			}
		}
	}
}
