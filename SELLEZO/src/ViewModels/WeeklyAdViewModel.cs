/*
 * Loads a store's weekly ad flyers and their deal items, and drives the flyer, list and detail
 * views of the savings page. GetGarrozaAsync fetches the flyer list and then, for each unexpired
 * flyer, that flyer's items, storing them in AllWeeklyAdFlyerItems keyed by flyer Id and then item
 * Id; it also picks the banner image and date. Choosing a flyer records its Id in PublicationId,
 * and the item commands later look items up under that Id, so a flyer must be chosen before item
 * taps find anything. Every tap first checks the parent view model's store-detail popup and, if it
 * is open, only closes it. Regaining Internet access reloads everything and shows a toast.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.WeeklyAd;
using SELLEZO.Services;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.Settings;
using SELLEZO.Views.SmartShoppingList;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace SELLEZO.ViewModels
{
    public class WeeklyAdViewModel : BaseViewModel
    {
        #region Properties

        private readonly ISSLListOrganizerService sslOrganizerService;
        /// <summary>
        /// Shared with the savings page; its ShowStoreDetails flag is read and cleared by the
        /// selection commands here.
        /// </summary>
        private readonly SavingsPageViewModel parentVM;

        public ICommand DoNothingCommand { get; private set; }
        public ICommand SelectCommand { get; private set; }
        public ICommand LongPressedCommand { get; private set; }
        public ICommand FlyerSelectCommand { get; private set; }       
        public ICommand CloseCommand { get; private set; }
        public ICommand WeeklyAdItemLoadCommand { get; private set; }
        public ICommand RefreshFlyersCommand { get; private set; }
        public ICommand AdViewTabSelectionCommand { get; private set; }
        public ICommand ListViewTabSelectionCommand { get; private set; }
        public ICommand ListViewDealSelectionCommand { get; private set; }
        public ICommand PageSelectedCommand { get; private set; }

        private string _savingsWeeklyAdBannerImage;
        public string SavingsWeeklyAdBannerImage
        {
            get => _savingsWeeklyAdBannerImage;
            set
            {
                _savingsWeeklyAdBannerImage = value;
                NotifyPropertyChanged(nameof(SavingsWeeklyAdBannerImage));
            }
        }

        private string _savingsWeeklyAdBannerDate;
        public string SavingsWeeklyAdBannerDate
        {
            get => _savingsWeeklyAdBannerDate;
            set
            {
                _savingsWeeklyAdBannerDate = value;
                NotifyPropertyChanged(nameof(SavingsWeeklyAdBannerDate));
            }
        }

        private bool _isAdViewItem_Visible;
        public bool IsAdViewItem_Visible
        {
            get => _isAdViewItem_Visible;
            set
            {
                _isAdViewItem_Visible = value;
                NotifyPropertyChanged(nameof(IsAdViewItem_Visible));
            }
        }

        private bool _isAdViewItemDetail_Visible;
        public bool IsAdViewItemDetail_Visible
        {
            get => _isAdViewItemDetail_Visible;
            set
            {
                _isAdViewItemDetail_Visible = value;
                NotifyPropertyChanged(nameof(IsAdViewItemDetail_Visible));
            }
        }

        private string _weeklyAdCurrentItemImage;
        public string WeeklyAdCurrentItemImage
        {
            get => _weeklyAdCurrentItemImage;
            set
            {
                _weeklyAdCurrentItemImage = value;
                NotifyPropertyChanged(nameof(WeeklyAdCurrentItemImage));
            }
        }

        /// <summary>
        /// ExecuteFlyerSelectCommand ignores flyer taps while this is true; GetGarrozaAsync sets it
        /// to false once its load finishes without an outer exception.
        /// </summary>
        bool _isFlyersBusy;
        public bool IsFlyersBusy
        {
            get => _isFlyersBusy;
            set
            {
                _isFlyersBusy = value;
                NotifyPropertyChanged(nameof(IsFlyersBusy));
            }
        }

        private WeeklyAdFlyerItem _weeklyAdCurrentItem;
        public WeeklyAdFlyerItem WeeklyAdCurrentItem
        {
            get
            {
                return _weeklyAdCurrentItem;
            }
            set
            {
                _weeklyAdCurrentItem = value;
                NotifyPropertyChanged(nameof(WeeklyAdCurrentItem));
            }
        }

        /// <summary>
        /// Replaced with a new collection on each load rather than refilled; its first entry gives
        /// the banner its starting image and date.
        /// </summary>
        private ObservableRangeCollection<FlyerItem> _allWeeklyAdFlyers = new ObservableRangeCollection<FlyerItem>();
        public ObservableRangeCollection<FlyerItem> AllWeeklyAdFlyers
        {
            get => _allWeeklyAdFlyers;
            set => SetProperty(ref _allWeeklyAdFlyers, value);
        }

        /// <summary>
        /// True shows the ad tab and false shows the list tab; only the two tab commands change it.
        /// </summary>
        private bool _isWeeklyAdViewVisible = true;
        public bool IsWeeklyAdViewVisible
        {
            get => _isWeeklyAdViewVisible;
            set
            {
                _isWeeklyAdViewVisible = value;
                NotifyPropertyChanged(nameof(IsWeeklyAdViewVisible));
            }
        }

        private bool _showBackButton;
        public bool ShowBackButton
        {
            get => _showBackButton;
            set
            {
                _showBackButton = value;
                NotifyPropertyChanged(nameof(ShowBackButton));
            }
        }

        /// <summary>
        /// SetBackVisibility reads this to decide whether the back button shows, so it must be set
        /// before that call.
        /// </summary>
        bool isFlyerVisible = false;
        public bool IsFlyerVisible
        {
            get => isFlyerVisible;
            set
            {
                SetProperty(ref isFlyerVisible, value);
            }
        }

		/// <summary>
		/// Makes sure the list-view analytics event is sent once each time a flyer is opened; it is
		/// cleared when the flyer is hidden.
		/// </summary>
		private bool executedAnalyticsForAdView;

        private bool _isFlyersListVisible = false;
        public bool IsFlyersListVisible
        {
            get => _isFlyersListVisible;
            set
            {
                _isFlyersListVisible = value;
                NotifyPropertyChanged(nameof(IsFlyersListVisible));
            }
        }

        private string _flyerSource;
        public string FlyerSource
        {
            get => _flyerSource;
            set
            {
                _flyerSource = value;
                NotifyPropertyChanged(nameof(FlyerSource));
            }
        }

        /// <summary>
        /// The chosen flyer's Id as a string; the item commands convert it back to a long to find
        /// the flyer's entry in AllWeeklyAdFlyerItems.
        /// </summary>
        private string _publicationId;
        public string PublicationId
        {
            get => _publicationId;
            set
            {
                _publicationId = value;
                NotifyPropertyChanged(nameof(PublicationId));
            }
        }

        private bool _isWeeklyAdView_Visible;
        public bool IsWeeklyAdView_Visible
        {
            get => _isWeeklyAdView_Visible;
            set
            {
                _isWeeklyAdView_Visible = value;
                NotifyPropertyChanged(nameof(IsWeeklyAdView_Visible));
            }
        }

        /// <summary>
        /// Holds the weeklyAdId values of those AddedDeals whose flyerId equals the chosen flyer's
        /// PublicationId; each load resets it to an empty list.
        /// </summary>
        private List<string> _clippedItems;
        public List<string> ClippedItems
        {
            get => _clippedItems;
            set
            {
                _clippedItems = value;
                NotifyPropertyChanged(nameof(ClippedItems));
            }
        }

        /// <summary>
        /// Passed inverted to the detail popups as IsCouponDealActive, so the default of true opens
        /// them with that flag false.
        /// </summary>
        private bool _isDealActive = true;
        public bool IsDealActive
        {
            get => _isDealActive;
            set
            {
                _isDealActive = value;
                NotifyPropertyChanged(nameof(IsDealActive));
            }
        }


        private List<Deal> _addedDeals = new List<Deal>();
        public List<Deal> AddedDeals
        {
            get => _addedDeals;
            set
            {
                _addedDeals = value;
                NotifyPropertyChanged(nameof(AddedDeals));
            }
        }


        #endregion

        #region constructor

        /// <summary>
        /// The items of the chosen flyer, rebuilt from AllWeeklyAdFlyerItems each time a flyer is
        /// chosen.
        /// </summary>
        private ObservableCollection<WeeklyAdFlyerItem> _weeklyAdCurrentFlyerItems;
        public ObservableCollection<WeeklyAdFlyerItem> WeeklyAdCurrentFlyerItems
        {
            get => _weeklyAdCurrentFlyerItems;
            set
            {
                _weeklyAdCurrentFlyerItems = value;
                NotifyPropertyChanged(nameof(WeeklyAdCurrentFlyerItems));
            }
        }

        /// <summary>
        /// Wires the commands, subscribes to connectivity changes and starts the first load. Any
        /// exception is logged and swallowed, so a failure partway through leaves later commands
        /// unassigned.
        /// </summary>
        public WeeklyAdViewModel(SavingsPageViewModel parentVM)
        {
            try
            {
                this.parentVM = parentVM;
                IsDealActive = true;
                CloseCommand = new Command(ExecuteCloseCommand);
                DoNothingCommand = new Command(DoNothingCommandExecute);
                IsAnimation = false;
                IsRefreshing = false;
                sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();
                WeeklyAdItemLoadCommand = new Command(() => ExecuteWeeklyAdItemLoadCommand());

                RefreshFlyersCommand = new Command(async () => await RefreshWeeklyAdCirculars());

				FlyerSelectCommand = new Command<FlyerItem>((item) => ExecuteFlyerSelectCommand(item));

                SelectCommand = new Command<long>((Id) => ExecuteSelectCommand(Id));

                LongPressedCommand = new Command<long>((Id) => ExecuteLongPressedCommand(Id));

                AdViewTabSelectionCommand = new Command(ExecuteAdViewTabSelectionCommand);
                ListViewTabSelectionCommand = new Command(ExecuteListViewTabSelectionCommand);
                ListViewDealSelectionCommand = new Command(ExecuteListSelectCommand);
                PageSelectedCommand = new Command(PageSelectCommand);

				Xamarin.Essentials.Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
                InitWeeklyAd();
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", ".ctor");
            }
        }

		/// <summary>
		/// Reacts only when access becomes full Internet; each such event starts another complete
		/// reload, with the toast, and earlier data is discarded.
		/// </summary>
		private void Connectivity_ConnectivityChanged(object sender, Xamarin.Essentials.ConnectivityChangedEventArgs e)
		{
			if (e.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
            {
                try
                {
                    InitWeeklyAd(true);
				}
				catch (Exception ex)
				{
					ErrorHelper.LoggingError(ex, @"Error in network.", @"Error in network.", "", "Connectivity_ConnectivityChanged");
				}
			}
		}

		/// <summary>
		/// The selected page argument is ignored; swiping to any page just closes the store-detail
		/// popup.
		/// </summary>
		private void PageSelectCommand(object item)
		{
			HideStoreDetailPopup();
		}

		private void HideStoreDetailPopup()
		{
			if (parentVM.ShowStoreDetails)
			{
				parentVM.ShowStoreDetails = false;
            }
        }

        /// <summary>
        /// Handles a tap in the list tab. If the store-detail popup is open, the tap only closes
        /// it. Items that are not WeeklyAdFlyerItem are ignored. Otherwise it builds the same
        /// CouponDealDisplay as ExecuteSelectCommand, but from the tapped object rather than from a
        /// dictionary lookup.
        /// </summary>
        private void ExecuteListSelectCommand(object item)
        {
            if (parentVM.ShowStoreDetails)
            {
				HideStoreDetailPopup();
                return;
            }
			if (item is WeeklyAdFlyerItem result)
            {
                WeeklyAdCurrentItem = result;
				var deal = new CouponDealDisplay()
				{
					Id = result.Id,
					ImageUrl = result.XLargeImageUrl,
					PrePriceText = result.PrePriceText,
					PriceValue = result.PriceValue,
					SaleStory = result.SaleStory,
					Name = result.Name,
					Validity = result.DealValidity,
					Type = "Deal",
					DealData = result.Clone(),
                    Description = Convert.ToString(result.Description),
                    Disclaimer = Convert.ToString(result.Disclaimer).ToString(),
                    IsFromWeeklyAD = true,
                    IsCouponDealActive = !IsDealActive,                                      
                    ItemUPCInc = result.Products
				};
				// The push is not awaited, so the detail flag below is set while the popup is
				// still opening.
				PopupNavigation.Instance.PushAsync(new CouponAndDealsDetailsView(deal));
				IsAdViewItemDetail_Visible = true;
			}
        }

        public void ExecuteAdViewTabSelectionCommand()
        {
            IsWeeklyAdViewVisible = true;
        }

        public void ExecuteListViewTabSelectionCommand()
        {
            IsWeeklyAdViewVisible = false;
        }

        /// <summary>
        /// Opens a flyer from the flyer list. The analytics event goes out in its own try, before
        /// the null and busy checks, so it is sent even for taps that then do nothing, and a
        /// failure to send does not block opening.
        /// </summary>
        private void ExecuteFlyerSelectCommand(FlyerItem item)
        {
            try
            {
                if (parentVM.ShowStoreDetails)
                {
					HideStoreDetailPopup();
                    return;
                }

				try
				{
					FirebaseEventHelper.SendAnalytics(FirebaseEvent.weeklyad_flyerview, "");
				}
				catch (Exception ex)
				{
					ErrorHelper.LoggingError(ex, "", "", "", "ExecuteFlyerSelectCommand");
				}

                // Nothing happens for a null item, while loading is flagged busy, or before the
                // first load has created the dictionary.
                if (item != null && !IsFlyersBusy && AllWeeklyAdFlyerItems != null)
                {
                    PublicationId = item.Id.ToString();
                    // For example, with PublicationId "42", only AddedDeals whose flyerId is "42"
                    // contribute their weeklyAdId values.
                    ClippedItems = AddedDeals.Where(r => r.flyerId == PublicationId).Select(r => r.weeklyAdId).ToList();

                    FlyerSource = item.SfmlUrl?.ToString();

                    // The indexer throws if item.Id has no entry, for example a flyer skipped as
                    // expired in GetGarrozaAsync. The outer catch logs it and the flyer view stays
                    // closed.
                    WeeklyAdCurrentFlyerItems = new ObservableCollection<WeeklyAdFlyerItem>(AllWeeklyAdFlyerItems[item.Id].Values);

                    // The flyer list is hidden and the flyer shown before SetBackVisibility runs,
                    // because that method reads IsFlyerVisible.
                    IsFlyersListVisible = false;
                    IsFlyerVisible = true;
                    SetBackVisibility();
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error", "Error loading details page.", $"FlyerID: {item?.Id}", "ExecuteFlyerSelectCommand", true);
            }
        }

        /// <summary>
        /// Opens the detail popup for an item tapped in the ad view. Id 0 or an unloaded dictionary
        /// returns at once, and an Id missing from the chosen flyer is ignored without an error.
        /// </summary>
        public void ExecuteSelectCommand(long Id)
        {
            if (parentVM.ShowStoreDetails)
            {
				HideStoreDetailPopup();
                return;
            }

            try
            {
                AppLogging.TrackEvent("ExecuteSelectCommand");

                if (ConvertTo.Long(Id) == 0 || AllWeeklyAdFlyerItems == null)
                {
                    return;
                }

                // For example, PublicationId "42" and a tapped item 7 look up
                // AllWeeklyAdFlyerItems[42][7]; both keys must exist before the indexers are used.
                long flyerId = ConvertTo.Long(PublicationId);

                if (AllWeeklyAdFlyerItems.ContainsKey(flyerId) && AllWeeklyAdFlyerItems[flyerId].ContainsKey(Id))
                {
					WeeklyAdCurrentItem = AllWeeklyAdFlyerItems[flyerId][Id];
                    WeeklyAdCurrentItemImage = WeeklyAdCurrentItem.XLargeImageUrl;
                    var deal = new CouponDealDisplay()
                    {
                        Id = (Int64)WeeklyAdCurrentItem.Id,
                        ImageUrl = WeeklyAdCurrentItemImage,
                        PrePriceText = WeeklyAdCurrentItem.PrePriceText,
                        PriceValue = WeeklyAdCurrentItem.PriceValue,
                        SaleStory = WeeklyAdCurrentItem.SaleStory,
                        Name = WeeklyAdCurrentItem.Name,
                        Validity = WeeklyAdCurrentItem.DealValidity,
                        Type = "Deal",
                        DealData = WeeklyAdCurrentItem.Clone(),
                        Description = Convert.ToString(WeeklyAdCurrentItem.Description),
                        Disclaimer = Convert.ToString(WeeklyAdCurrentItem.Disclaimer).ToString(),
                        IsFromWeeklyAD = true,
                        IsCouponDealActive = !IsDealActive,
                        ItemUPCInc = WeeklyAdCurrentItem.Products
                    };
                    PopupNavigation.Instance.PushAsync(new CouponAndDealsDetailsView(deal));
                    IsAdViewItemDetail_Visible = true;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error selecting weekly Ad item.", "Error loading flyer select command.", $"WeeklyAdId: {Id}", "ExecuteSelectCommand", true);
            }

        }

        /// <summary>
        /// Flips the detail flag instead of clearing it, so a second close in a row shows the
        /// detail again; it clears the image and hides the item view.
        /// </summary>
        private void ExecuteCloseCommand()
        {
            IsAdViewItemDetail_Visible = !IsAdViewItemDetail_Visible;
            WeeklyAdCurrentItemImage = "";
            IsAdViewItem_Visible = false;
        }

        private void ExecuteWeeklyAdItemLoadCommand()
        {
            IsAdViewItem_Visible = true;
        }

        /// <summary>
        /// Uses the same two-level lookup as ExecuteSelectCommand but only fills the in-page detail
        /// fields. It opens no popup and does not check the store-detail popup first.
        /// </summary>
        private void ExecuteLongPressedCommand(long Id)
        {
            try
            {
                if (ConvertTo.Long(Id) == 0 || AllWeeklyAdFlyerItems == null)
                {
                    return;
                }

                long flyerId = ConvertTo.Long(PublicationId);

                if (AllWeeklyAdFlyerItems.ContainsKey(flyerId) && AllWeeklyAdFlyerItems[flyerId].ContainsKey(Id))
                {
					WeeklyAdCurrentItem = AllWeeklyAdFlyerItems[flyerId][Id];
					WeeklyAdCurrentItemImage = WeeklyAdCurrentItem.XLargeImageUrl;
                    IsAdViewItemDetail_Visible = true;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error", "Error executing long press command.", $"WeeklyAdId: {Id}", "ExecuteLongPressedCommand", true);
            }

        }

        private void DoNothingCommandExecute()
		{

		}

        /// <summary>
        /// Shows the back button while a flyer is open and sends the list-view analytics event on
        /// the first such call. Hiding the flyer clears the guard, so the next opening sends the
        /// event again.
        /// </summary>
        private void SetBackVisibility()
        {
            try
            {
                if (IsFlyerVisible)
                {
                    ShowBackButton = true;

					if (!executedAnalyticsForAdView)
					{
						executedAnalyticsForAdView = true;
						FirebaseEventHelper.SendAnalytics(FirebaseEvent.weeklyad_listview, "");
					}
				}
                else
                {
                    ShowBackButton = false;
					executedAnalyticsForAdView = false;
				}
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, TranslateExtension.ProvideValue("SavingsPageErrorMessage10"), TranslateExtension.ProvideValue("SavingsPageErrorMessage10"), "", "SetBackVisibility", true);
            }
        }

        /// <summary>
        /// Starts a load and resets the view flags, showing the list and hiding item views. The
        /// toast is requested only by the connectivity handler.
        /// </summary>
        public void InitWeeklyAd(bool showToast = false)
        {
            try
            {
                if(showToast)
                {
                    AppLogging.Toast(TranslateExtension.ProvideValue("SavingsPageErrorMessage11"), false);
				}

                // Not awaited, so InitWeeklyAd returns once GetGarrozaAsync reaches its first await,
                // and the flags below are set before any flyers arrive. GetGarrozaAsync logs its own
                // exceptions; the catch here sees only synchronous ones.
                GetGarrozaAsync().ConfigureAwait(false);

                IsFlyersListVisible = true;
                IsAdViewItem_Visible = false;
                IsAdViewItemDetail_Visible = false;
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error initializing Weekly Ad.", "Error initializing Weekly Ad.", "", nameof(InitWeeklyAd));
            }
        }

        /// <summary>
        /// Outer key is the flyer Id; the inner dictionary comes from
        /// SavingsHelper.GetWeeklyAdItems and is searched with the item Id the select commands
        /// receive. Each load replaces it with an empty dictionary first, so item lookups miss
        /// until their flyer has been fetched again.
        /// </summary>
        private Dictionary<long, Dictionary<long, WeeklyAdFlyerItem>> AllWeeklyAdFlyerItems { get; set; }

        /// <summary>
        /// Resets state, sets the default banner and then, only when ApplicationSettings.WD_Address
        /// is non-empty, fetches flyers and their items one flyer at a time. With no address, the
        /// dictionary stays empty and the default banner remains.
        /// </summary>
        private async Task GetGarrozaAsync()
        {
            try
            {
                IsFlyerVisible = false;
                ClippedItems = new List<string>();
                AllWeeklyAdFlyerItems = new Dictionary<long, Dictionary<long, WeeklyAdFlyerItem>>();
                var services = new GarrozaServices();

                SavingsWeeklyAdBannerImage = "weeklyadflyerthumbnail.png";
                SavingsWeeklyAdBannerDate = null;


                if (!string.IsNullOrEmpty(ApplicationSettings.WD_Address))
                {
					var allFlyers = await services.GetWeeklyAdFlyerList();

					AllWeeklyAdFlyers = new ObservableRangeCollection<FlyerItem>(allFlyers);

					// Starts at the default DateTimeOffset, the earliest possible value, so the
					// first unexpired weekly ad or circular always replaces the banner.
					DateTimeOffset image_date = new DateTimeOffset();

					// The first flyer sets the banner even if it has expired; the loop below can
					// then overwrite it.
					if (AllWeeklyAdFlyers != null && AllWeeklyAdFlyers.Count > 0)
					{
						SavingsWeeklyAdBannerImage = AllWeeklyAdFlyers[0].FlyerSelectorThumbnailUrl.ToString();
						SavingsWeeklyAdBannerDate = AllWeeklyAdFlyers[0].ValidFrom.ToString("dddd, MMM. dd") + " - " + AllWeeklyAdFlyers[0].ValidTo.ToString("dddd, MMM. dd");
					}

					foreach (FlyerItem item in AllWeeklyAdFlyers)
					{
						try
						{
							// Flyers that have ended are skipped, and they get no entry in
							// AllWeeklyAdFlyerItems.
							if (item == null || item.ValidTo.CompareTo(DateTimeOffset.Now) < 0)
							{
								continue;
							}

							// Among unexpired flyers of these two types, the banner ends up on the
							// one with the latest ValidFrom. For example, flyers A and B with B
							// starting later leave B's thumbnail and date range.
							if (item.FlyerType == "weeklyad" || item.FlyerType == "weeklycircular")
							{
								if (item.ValidFrom.CompareTo(image_date) > 0)
								{
									image_date = item.ValidFrom;
									SavingsWeeklyAdBannerImage = item.FlyerSelectorThumbnailUrl.ToString();
									SavingsWeeklyAdBannerDate = item.ValidFrom.ToString("dddd, MMM. dd") + " - " + item.ValidTo.ToString("dddd, MMM. dd");
								}
							}

							// Item fetches run one after another. A failure for one flyer is
							// caught by the inner catch, logged, and the loop goes on to the next
							// flyer.
							var coupons = await services.GetWeeklyAdCouponsList(item.Id);

							var WeeklyAdFlyerItems = SavingsHelper.GetWeeklyAdItems(coupons);

							// Remove and then Add lets a repeated flyer Id in the list replace its
							// earlier entry instead of throwing on Add.
							if (AllWeeklyAdFlyerItems.ContainsKey(item.Id))
							{
								AllWeeklyAdFlyerItems.Remove(item.Id);
							}
							AllWeeklyAdFlyerItems.Add(item.Id, WeeklyAdFlyerItems);

							var ListOfItems = new List<WeeklyAdFlyerItem>(AllWeeklyAdFlyerItems[item.Id].Values);
							// DealAndCouponHelper.AddDeals receives a new list built from the
							// stored items rather than the dictionary itself.
							DealAndCouponHelper.AddDeals(ListOfItems);
						}
						catch (Exception ex)
						{
							ErrorHelper.LoggingError(ex, "", "", "", "GetGarrozaAsync");
						}
                    }
				}

                IsFlyersBusy = false;
                services = null;
            }
            catch (Exception ex)
            {
				ErrorHelper.LoggingError(ex, "Error getting all weekly ads.", "Error getting all weekly ads.", "", "GetGarrozaAsync");
            }
        }

        bool _isRefreshing;
        public bool IsRefreshing
        {
            get
            {
                return _isRefreshing;
            }
            set
            {
                SetProperty(ref _isRefreshing, value);
            }
        }

        bool _isAnimation;
        public bool IsAnimation
        {
            get
            {
                return _isAnimation;
            }
            set
            {
                SetProperty(ref _isAnimation, value);
            }
        }

        /// <summary>
        /// Each read of this property builds a new Command; it runs the same refresh as
        /// RefreshFlyersCommand.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                return new Command(async () => await RefreshWeeklyAdCirculars());
            }
        }

        /// <summary>
        /// Disables input on the main page during the reload. Unlike InitWeeklyAd, this awaits
        /// GetGarrozaAsync, so the spinner stays until every flyer's items are fetched.
        /// </summary>
        private async Task RefreshWeeklyAdCirculars()
        {
            try
            {
                IsRefreshing = true;
                IsAnimation = true;

                if (Application.Current.MainPage != null)
                    Application.Current.MainPage.IsEnabled = false;

                await GetGarrozaAsync();

                // Runs again in finally; on success the second call just sets the same values
                // again, and on failure finally alone restores the page.
                RemoveRefreshViewOnBack();
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in Refreshing Weekly Ad Circulars.", "Error in Refreshing Weekly Ad Circulars.", "", "RefreshWeeklyAdCirculars");
            }
            finally
            {
                RemoveRefreshViewOnBack();
            }
        }

        /// <summary>
        /// Re-enables the main page if one exists and clears both refresh indicators; it only sets
        /// values, so repeated calls are harmless.
        /// </summary>
        public void RemoveRefreshViewOnBack()
        {
            if (Application.Current.MainPage != null)
                Application.Current.MainPage.IsEnabled = true;
            IsRefreshing = false;
            IsAnimation = false;
        }


        #endregion
    }
}
