/*
 * Backs a store-picker screen. It fills Items from a GPS lookup or from results the page hands in,
 * and saves the store the user picks into ApplicationSettings. Every load replaces Items and
 * rebuilds OrginalItems as a snapshot of each store's code, address and raw hours, then
 * SetStoreHours trims each displayed WorkingHours to today's entry. Later, the detail, map-pin and
 * make-my-store paths copy the raw hours back from that snapshot by matching addresses. Searches
 * and navigation go out as MessagingCenter messages for the page to handle.
 * HTTPStrings.ChangeStore, which this class only reads and resets to None, decides whether closing
 * or choosing a store pops the modal and refreshes the tabs or replaces MainPage.
 */
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using Plugin.DeviceInfo;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.Settings.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using Xamarin;
using Xamarin.Forms;
using SELLEZO.Constants;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models;
using SELLEZO.Services;
using SELLEZO.Settings;
using SELLEZO.Views;
using static SELLEZO.Constants.Themes;
using System.Windows.Input;
using System.Threading.Tasks;

namespace SELLEZO.ViewModels
{
	public class SelectStoreViewModel : BaseViewModel
    {
        #region Global Properties for View

        /// <summary>
        /// Re-entry guard for searching, refreshing and the map/list toggle; those methods return
        /// early while it is true.
        /// </summary>
        private bool _propIsBusySelectStore;

		public bool IsBusySelectStore
		{
		   get => _propIsBusySelectStore;
		   set => SetProperty(ref _propIsBusySelectStore, value);
		}

        /// <summary>
        /// Raised together with IsBusy while a chosen store is being saved and the tabs refreshed.
        /// </summary>
        private bool _isStoreSelectListViewBusy;

		public bool IsStoreSelectListViewBusy
		{
		   get => _isStoreSelectListViewBusy;
		   set => SetProperty(ref _isStoreSelectListViewBusy, value);
		}

        /// <summary>
        /// The three first-time flags are set by the constructor from the saved latitude and the
        /// guest argument. isNotFirsttime is true only when saved coordinates exist and the caller
        /// is not a guest.
        /// </summary>
        private bool _isListFirsttime;
		public bool isListFirsttime
		{
			get => _isListFirsttime;
			set
			{
				SetProperty(ref _isListFirsttime, value);
			}
		}

		private bool _isMapFirsttime;
		public bool isMapFirsttime
		{
			get => _isMapFirsttime;
			set
			{
				SetProperty(ref _isMapFirsttime, value);
			}
		}
		public string BannreTxt => ElveMex.Banner_Text;

		public bool isNotFirsttime
		{
			get => _isNotFirsttime;
			set => SetProperty(ref _isNotFirsttime, value);
		}

		public int LocationImageWidth => Global.SmallImageWidth;
		public int LocationImageHeight => Global.SmallImageHeight;

		public string BannerText => ElveMex.BannerTxt;
        
        public int OtherImageWidth => Global.SmallImageWidth;
        public int OtherImageHeight => Global.SmallImageHeight;

		public int SmallFont => Global.SmallFontSize;
        public int MediumFont => Global.MediumFontSize;
        public int LargeFont => Global.LargeFontSize;
        public int XLargeFont => Global.XLargeFontSize;

		public string BlackText => ElveMex.DarkColor;

		public string StoreListViewBackgroundColor => ElveMex.WWTGreyColor;
		public string ListViewBackgroundColor => ElveMex.ThemeColor;
		public string TitleBarBackgroundColor => ElveMex.ThemeColor;
		/// <summary>
		/// The loader methods refill this collection in place with ReplaceRange, so anything bound
		/// to it keeps the same instance.
		/// </summary>
		public ObservableRangeCollection<StoreRoot> Items
		{
			get => items;
			set => SetProperty(ref items, value);
		}

        private StoreRoot _storeLocatorResult;
        /// <summary>
        /// The setter stores the value and then calls SetProperty with null. Reading the property
        /// after any assignment therefore yields null, so a list bound to it shows no lasting
        /// selection.
        /// </summary>
        public StoreRoot UserSelectedItem
        {
            get => _storeLocatorResult;
            set
            {
                _storeLocatorResult = value;
                SetProperty(ref _storeLocatorResult, null);
            }
        }

		public int ImageWidth => Global.SmallImageWidth;
		public int ImageHeight => Global.SmallImageHeight;
		public string MapListButtonStoreLocationListIcon => Global.StoreLocatorListIcon;
		public string MapListButtonStoreLocationMapIcon => Global.StoreLocatorMapIcon;

		private string _mapListButtonImageSource;
		public string MapListButtonImageSource
        {
			get => _mapListButtonImageSource;
            set
            {
                SetProperty(ref _mapListButtonImageSource, value);
            }
        }

        private string _myEntryImageSource;

        public string MyEntryImageSource
        {
            get => _myEntryImageSource;
            set
            {
                SetProperty(ref _myEntryImageSource, value);
            }
        }

		private string _cityStateZip;
		/// <summary>
		/// Search text parsed by ExecuteSearchCommand; null there means a GPS search.
		/// </summary>
		public string CityStateZipText
		{
			get => _cityStateZip;
			set
			{
				_cityStateZip = value;
				SetProperty(ref _cityStateZip, value);
			}
		}

		public string MyEntryStoreLocatorIcon => Global.StoreLocatorIcon;

		public string WhiteCloseIcon => Global.CloseButtonWhite;

		public string SelectStoreHeaderText => "Select your store";
		public string SelectStoreInstr1Text => "1. Tap your preferred store below";
		public string SelectStoreInstr2Text => "2. Select 'Make My Store'";
		
		private bool _isSelectStoreMapButtonVisible;

        public bool IsSelectStoreMapButtonVisible
        {
			get => _isSelectStoreMapButtonVisible;
			set => SetProperty(ref _isSelectStoreMapButtonVisible, value);
		}

		private bool _isSelectStoreListButtonVisible;

		public bool IsSelectStoreListButtonVisible
        {
			get => _isSelectStoreListButtonVisible;
			set => SetProperty(ref _isSelectStoreListButtonVisible, value);
		}

		/// <summary>
		/// Private toggle state for ExecuteMapListCommand. False means the map button is visible,
		/// true means the list button is visible.
		/// </summary>
		private bool _isSelectStoreListFlag;

		private bool IsSelectStoreListFlag
		{
			get => _isSelectStoreListFlag;
			set => _isSelectStoreListFlag = value;
		}

		#endregion

		#region Global Data members
		/// <summary>
		/// Starts empty rather than null, so Items can be bound at once and AddLocatorLatLon can
		/// test its Count before any load.
		/// </summary>
		ObservableRangeCollection<StoreRoot> items = new ObservableRangeCollection<StoreRoot>();

		/// <summary>
		/// Stays null until a load runs; the lookups that dereference it then end in their catch
		/// blocks. Each entry keeps the hours before SetStoreHours rewrites them, and the lookups
		/// compare its StoreName against an item's FullAddress.
		/// </summary>
		ObservableRangeCollection<StoreRoot> OrginalItems;
		StoreServices _storeServices = new StoreServices();
		/// <summary>
		/// Public so the page can clear it each time it reappears. See the guards in
		/// ExecuteStoreDetailsCommand and ShowSelectedItem.
		/// </summary>
		public bool IsDetailsPageAlreadyNavigated;

		private bool _isNotFirsttime;
		#endregion

		#region Child Views
		public ICommand MapListCommand { get; private set; }
		public ICommand MakeMyStoreCommand { get; private set; }
		public ICommand StoreDetailsCommand { get; private set; }
		public ICommand SearchCommandNew { get; private set; }
		public ICommand CloseCommandNew { get; private set; }
		public ICommand RefreshCommandNew { get; private set; }

		#endregion

		#region Constructors
		/// <summary>
		/// A guest caller always starts on the map, even when coordinates are already saved.
		/// </summary>
		public SelectStoreViewModel(bool isFromGuestUser = false)
		{
			try
			{
				IsBusySelectStore = false;
				IsDetailsPageAlreadyNavigated = false;
				IsSelectStoreMapButtonVisible = true;
				IsSelectStoreListButtonVisible = false;
				IsSelectStoreListFlag = false;
				MapListButtonImageSource = MapListButtonStoreLocationListIcon;
				MyEntryImageSource = MyEntryStoreLocatorIcon;

				//REQ,Check the Lat,Long
				if (ApplicationSettings.WD_Latitude == 0 || ApplicationSettings.WD_Latitude == 0 || isFromGuestUser)
				{
					//(Check the Latitude & longitude (if blank Get User co ords) & display to the Map page first.)
					isMapFirsttime = true;
					isListFirsttime = false;
					isNotFirsttime = false;
				}
				else
				{
					//(Fetch store code and list the stores)
					isNotFirsttime = true;
				}

				RefreshCommandNew = new Xamarin.Forms.Command(ExecuteRefreshCommand);
				CloseCommandNew = new Xamarin.Forms.Command(ExecuteCloseCommand);
				SearchCommandNew = new Xamarin.Forms.Command(ExecuteSearchNewCommand);
				MapListCommand = new Command(() => { ExecuteMapListCommand(); });
				IsStoreSelectListViewBusy = false;
				// The async lambda makes this handler fire-and-forget; ExecuteMyStorePageCommand
				// catches and logs its own failures.
				MakeMyStoreCommand = new Command<StoreRoot>(async (item) => { await ExecuteMyStorePageCommand(item); });
				StoreDetailsCommand = new Command<StoreRoot>((item) => { ExecuteStoreDetailsCommand(item); });
			}
			catch (Exception ex)
			{
				// Any failure here is logged and the object stays as far as it was built, possibly
				// without its commands.
				ErrorHelper.LoggingError(ex, "Error in Select Store.",
					"Error in Select Store.", "");
			}
		}
		#endregion

		#region Child Methods

		/// <summary>
		/// Makes the tapped store the user's store. It restores the raw hours from the snapshot,
		/// writes the store's fields to ApplicationSettings, tells the server, and then either
		/// refreshes the open tabs or rebuilds MainPage, depending on HTTPStrings.ChangeStore.
		/// </summary>
		async Task ExecuteMyStorePageCommand(StoreRoot aStoreLocatorResult)
		{
			// Liquor locations, compared case-insensitively, return here with nothing saved.
			if (aStoreLocatorResult.Location.LocationTypeDescription.ToLower() == "liquor")
				return;
			
			try
			{
				HTTPStrings.PromoTileSelectStoreCount = 0;

				if (aStoreLocatorResult.Location.LocationTypeDescription.ToLower() == "liquor")
				{
					bool userChoice = await Application.Current.MainPage.DisplayAlert("The store you have chosen is a liquor store.", "Would you like to select this store?", "Yes", "No");
					if (!userChoice)
					{
						MessagingCenter.Send("ChangeSelectstore", "ChangeSelectstore");
						return;
					}
				}
				
				IsBusy = IsStoreSelectListViewBusy = true;

                // The displayed WorkingHours was cut down to today's line by SetStoreHours, so the
                // full hours are copied back before saving. If no snapshot entry matches the
                // address, selectedStore is null and the next line throws into the outer catch
                // before any setting is written.
                var selectedStore = OrginalItems.Where(X => X.StoreName == aStoreLocatorResult?.FullAddress).FirstOrDefault();
				aStoreLocatorResult.WorkingHours = selectedStore.WorkingHours;
				aStoreLocatorResult.PharmacyHours = selectedStore.PharmacyHours;
				aStoreLocatorResult.makemystoreimg = "filledhearticon.png";

                // AddressLine2 becomes WD_Address and AddressLine1 becomes the shopping-center
                // address.
                ApplicationSettings.WD_Zip = aStoreLocatorResult.Address.Zipcode;
				ApplicationSettings.WD_Address = aStoreLocatorResult.Address.AddressLine2;
                ApplicationSettings.WD_ShoppingCenterAddress = aStoreLocatorResult.Address.AddressLine1;
                ApplicationSettings.WD_City = aStoreLocatorResult.Address.City;
				ApplicationSettings.WD_DepartmentList = aStoreLocatorResult.DepartmentList;
                ApplicationSettings.WD_State = aStoreLocatorResult.Address.State;
    			ApplicationSettings.FlyerID = aStoreLocatorResult.WeeklyAds;
                ApplicationSettings.WD_StorePhone = aStoreLocatorResult.Phone;
                ApplicationSettings.WD_PharmacyPhone = aStoreLocatorResult.Pharmacy.PharmacyPhone;
                ApplicationSettings.WD_Latitude = aStoreLocatorResult.Location.Latitude;
                ApplicationSettings.WD_Longitude = aStoreLocatorResult.Location.Longitude;
                ApplicationSettings.UserChainID = aStoreLocatorResult.Chain_ID;
                ApplicationSettings.WD_Description = aStoreLocatorResult.StoreInformation;
                ApplicationSettings.WD_Distance = aStoreLocatorResult.Distance;

                ApplicationSettings.WD_LoactionTypeDescription = aStoreLocatorResult.Location.LocationTypeDescription;
                ApplicationSettings.WD_Name = aStoreLocatorResult.StoreName;
                ApplicationSettings.WD_PharmacyHours = aStoreLocatorResult.PharmacyHours;
                ApplicationSettings.WD_StoreBannerDescription = aStoreLocatorResult.StoreBannerTypDesc;
                ApplicationSettings.WD_WorkingHours = aStoreLocatorResult.WorkingHours;
                ApplicationSettings.UserStoreID = aStoreLocatorResult.StoreCode.ToString();

                ApplicationSettings.ParentStoreID = aStoreLocatorResult.ParentStore;
                ApplicationSettings.ChildStore = aStoreLocatorResult.ChildStore.ToString();
                ApplicationSettings.ChildPhone = aStoreLocatorResult.ChildPhone;
                ApplicationSettings.WD_StoreOpenDate = aStoreLocatorResult.StoreOpenDate;
                // The toast shows before the server call, so it appears even if that call fails.
                ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("ProfilePageErrorMessage3"));

				ApplicationSettings.IsUserNetNewUserPreEnrolledUserBefore = false;
				ApplicationSettings.IsUserPreEnrolledUserBefore = false;
				// A server failure is logged and the busy flags are cleared, but execution
				// continues to the switch below. The settings already written stay in place.
				try
				{
					await new StoreServices().MyStore(aStoreLocatorResult.StoreCode.ToString());
					CustomerInfoHelper.Instance.SetCustomerStoreId(aStoreLocatorResult.StoreCode.ToString());
                }
				catch (Exception ex)
				{

					ErrorHelper.LoggingError(ex, "Error in setting store.",
						"Error in setting store.", "");
					IsBusy = IsStoreSelectListViewBusy = false;
				}

                // The listed sources have a live MainPage with tab view models to refresh in
                // place. Any other value, None included, builds a new MainPage instead.
                switch (HTTPStrings.ChangeStore)
                {
                    case ChangeStoreFrom.SavingsNewStore:
                    case ChangeStoreFrom.ListNewStore:
                    case ChangeStoreFrom.HomeNewStore:
                    case ChangeStoreFrom.HomeHeader:
                    case ChangeStoreFrom.HomeSearch:
                    case ChangeStoreFrom.SavingsScan:
					case ChangeStoreFrom.WeeklyAd:
					case ChangeStoreFrom.PromoBanner:
					case ChangeStoreFrom.MyPreferences:
					case ChangeStoreFrom.RewardsQP:
                        var homeVM = ((MainPage)Application.Current.MainPage).HomeContext();
                        homeVM.UpdateStoreDetails();
                        var savingsVM = ((MainPage)Application.Current.MainPage).SavingsContext();
						savingsVM.RefreshOnStoreChange();
						var rewardsVM = ((MainPage)Application.Current.MainPage).RewardsContext();
                        var listVM = ((MainPage)Application.Current.MainPage).ListOrganiserContext();
                        var profileVM = ((MainPage)Application.Current.MainPage).ProfileContext();
                        profileVM.UpdateStoreDetails();
						
						// The modal is popped before the refresh work, so the user is back on the
						// tabs while it runs.
						await Application.Current.MainPage.Navigation.PopModalAsync();

						// The list sync runs on the thread pool and is not awaited, so its
						// failures never reach this method's catch.
						_ = Task.Run(async () =>
						{
							await listVM.SyncAndRefreshCache(true, true);
						});
						// These refreshes run concurrently. If one fails, WhenAll rethrows into
						// the outer catch, which skips the UpdateStoreChange message and the
						// ChangeStore reset.
						List<Task> taskList = new List<Task>();
						if (HTTPStrings.ChangeStore == ChangeStoreFrom.HomeSearch)
						{
							taskList.Add(listVM.CreateDefaultList());
						}
						taskList.Add(rewardsVM.UpdateBoosterChanges());
						taskList.Add(homeVM.GetRecommendations(false, true, true));
						taskList.Add(savingsVM.InitEagleEye());
						taskList.Add(SavingsHelper.InitSavingsBar());
						await Task.WhenAll(taskList);
						savingsVM.ManageSavingsBar(false, true);
						MessagingCenter.Send("UpdateStoreChange", "UpdateStoreChange");
						if (HTTPStrings.ChangeStore == ChangeStoreFrom.HomeSearch)
						{
							// A change started from the home search reopens that search once the
							// new store's data is loaded.
							homeVM.ExecuteSearchGlassCommand();
						}
						break;
                    default:
                        Application.Current.MainPage = new MainPage(null);
                        break;
				}
				// Cleared so the next opening of this screen does not reuse the old source.
				HTTPStrings.ChangeStore = ChangeStoreFrom.None;
				IsBusy = IsStoreSelectListViewBusy = false;
			}
			catch (Exception ex)
			{
				ErrorHelper.LoggingError(ex, "Error in Select Store.",
					"Error in Select Store.", "");
				IsBusy = IsStoreSelectListViewBusy = false;
			}
		}

        /// <summary>
        /// Sends the store to the page as a "Navi" message for the details view, with its full
        /// hours restored from the snapshot first.
        /// </summary>
        void ExecuteStoreDetailsCommand(StoreRoot item)
        {
			try
			{
				HTTPStrings.PromoTileSelectStoreCount = 0;

				// One-shot guard against double taps sending "Navi" twice. The constructor and the
				// page, each time it appears, clear it.
				if (IsDetailsPageAlreadyNavigated)
					{
						return;
					}
					IsDetailsPageAlreadyNavigated = true;

				// Same address lookup as in ExecuteMyStorePageCommand. If nothing matches, the
				// next line throws into the catch, and the guard flag stays set until the page
				// clears it.
				var selectedStore = OrginalItems.Where(X => X.StoreName == item?.FullAddress).FirstOrDefault();
				item.WorkingHours = selectedStore.WorkingHours;
				item.PharmacyHours = selectedStore.PharmacyHours;

				MessagingCenter.Send<SelectStoreViewModel, StoreRoot>(this, "Navi", item);
			}
			catch (Exception ex)
			{
				ErrorHelper.LoggingError(ex, "Error in getting store details.",
					"Error in getting store details.", "");
			}
		}

		/// <summary>
		/// Leaves the picker without changing the store. The IsBusy check drops repeated taps while
		/// a pop is in progress.
		/// </summary>
		async void ExecuteCloseCommand()
		{
            if (IsBusy) return;
		    try
		    {
                HTTPStrings.PromoTileSelectStoreCount = 0;

                IsBusy = true;

                switch (HTTPStrings.ChangeStore)
                {
                    case ChangeStoreFrom.SavingsNewStore:
                    case ChangeStoreFrom.ListNewStore:
                    case ChangeStoreFrom.HomeNewStore:
                    case ChangeStoreFrom.HomeHeader:
                    case ChangeStoreFrom.HomeSearch:
                    case ChangeStoreFrom.SavingsScan:
					case ChangeStoreFrom.WeeklyAd:
					case ChangeStoreFrom.PromoBanner:
					case ChangeStoreFrom.MyPreferences:
					case ChangeStoreFrom.RewardsQP:
						HTTPStrings.ChangeStore = ChangeStoreFrom.None;
                        await Application.Current.MainPage.Navigation.PopModalAsync();
                        break;
                    case ChangeStoreFrom.ListTab:
                        HTTPStrings.ChangeStore = ChangeStoreFrom.None;
                        await Application.Current.MainPage.Navigation.PopModalAsync();
                        // Sent after the pop, so the list screen is on top when it reacts.
                        MessagingCenter.Send("ShowStoreDetail", "ShowShoppingListDetail");
                        break;
                    // Already None, so there is nothing to reset before popping.
                    case ChangeStoreFrom.None:
                        await Application.Current.MainPage.Navigation.PopModalAsync();
                        break;
                    default:
                        HTTPStrings.ChangeStore = ChangeStoreFrom.None;
                        Application.Current.MainPage = new MainPage(null);
                        break;
                }
                IsBusy = false;
            }
            catch (Exception ex)
		    {
		        ErrorHelper.LoggingError(ex, "Error in Select Store.", "Error in Select Store.", "");

		    }
		    finally
		    {
		        // Runs even when a pop throws, so the close button never stays locked.
		        IsBusy = false;
		    }
		}

		/// <summary>
		/// Executes the refresh command.
		/// </summary>
		void ExecuteRefreshCommand()
		{
			// WhereAmI is async void and returns at its first await. The flag is therefore cleared
			// before the location and store lookups finish, and it only covers their synchronous
			// start.
			IsBusySelectStore = true;
			WhereAmI();
			IsBusySelectStore = false;
		}

		#endregion
	    
		#region Additional Child Methods
		/// <summary>
		/// Fetches the co-ordinates.
		/// </summary>
		/// <returns>The co-ordinates.</returns>
		async Task<Position> MyPosition()
		{
			// Returns null when geolocation is unavailable or turned off, or when the lookup
			// throws. Callers treat null as "no position". The fix waits up to 10 seconds.
			try
			{
				var locator = CrossGeolocator.Current;
				if (locator.IsGeolocationAvailable && locator.IsGeolocationEnabled)
				{
					var position = await locator.GetPositionAsync(TimeSpan.FromSeconds(10), null, false);
					return position;
				}
				return null;
			}
			catch (Exception ex)
			{

				ErrorHelper.LoggingError(ex, "Error in getting GPS Coordinates.", "Error in getting GPS Coordinates.", "");
				return null;
			}

		}

		/// <summary>
		/// Rewrites each store's WorkingHours in place to a localized prefix plus today's hours.
		/// The comma-separated parts come in two layouts. A first part containing "MON - THU:"
		/// means four parts: Mon–Thu, Fri or Fri–Sat, Sat, Sun. Otherwise there are three parts:
		/// Mon–Fri, Sat, Sun. Because the original text is overwritten, running this twice on the
		/// same items would re-split already trimmed text; the loaders snapshot the raw hours first
		/// for that reason.
		/// </summary>
		void SetStoreHours(ObservableRangeCollection<StoreRoot> aStoreItemList)
		{
			try
			{
				// DayOfWeek enum names are English whatever the device culture, so the lowercase
				// comparisons below hold everywhere.
				var currentDayName = DateTime.Today.DayOfWeek.ToString();
				foreach (StoreRoot storeitem in aStoreItemList)
				{
					if (storeitem.WorkingHours != null)
					{
						var splittedHours = storeitem.WorkingHours.Split(',');
						if ((currentDayName.ToLower() == "monday" || currentDayName.ToLower() == "tuesday") ||
							(currentDayName.ToLower() == "wednesday" || currentDayName.ToLower() == "thursday" ||
							currentDayName.ToLower() == "friday"))
						{
							if (splittedHours.Length >= 1 && splittedHours[0] != null)
							{
								// For example, on a Friday "MON - THU: 7AM-9PM,FRI - SAT:
								// 7AM-10PM,SAT: 8AM-10PM,SUN: 9AM-6PM" becomes the prefix plus "
								// 7AM-10PM". On Monday through Thursday it takes part 0.
								if (splittedHours[0].Contains("MON - THU:"))
								{
									if (currentDayName.ToLower() == "friday" && splittedHours.Length >= 2 && splittedHours[1] != null)
										storeitem.WorkingHours = TranslateExtension.ProvideValue("SelectStorePage4StoreWorkingHoursAID") + splittedHours[1].Replace("FRI - SAT:", string.Empty).Replace("FRI:", string.Empty);
									else
										storeitem.WorkingHours = TranslateExtension.ProvideValue("SelectStorePage4StoreWorkingHoursAID") + splittedHours[0].Replace("MON - THU:", string.Empty);
								}
								else
									storeitem.WorkingHours = TranslateExtension.ProvideValue("SelectStorePage4StoreWorkingHoursAID") + splittedHours[0].Replace("MON - FRI:", string.Empty);
							}
						}
						// Saturday needs at least 3 parts in the four-part layout and 2 in the
						// three-part one, so the index read below exists. Example: "MON - FRI:
						// 7AM-9PM,SAT: 8AM-9PM,SUN: 9AM-6PM" gives the prefix plus " 8AM-9PM".
						if (currentDayName.ToLower() == "saturday" && splittedHours.Length >= (splittedHours[0].Contains("MON - THU:") ? 3 : 2) && splittedHours[1] != null)
						{
							if (splittedHours[0].Contains("MON - THU:"))
								storeitem.WorkingHours = TranslateExtension.ProvideValue("SelectStorePage4StoreWorkingHoursAID") + splittedHours[2].Replace("SAT:", string.Empty);
							else
								storeitem.WorkingHours = TranslateExtension.ProvideValue("SelectStorePage4StoreWorkingHoursAID") + splittedHours[1].Replace("SAT:", string.Empty);
						}
						// Sunday reads the last part: index 3 in the four-part layout, index 2
						// otherwise. The length check keeps that index in range.
						if (currentDayName.ToLower() == "sunday" && splittedHours.Length >= (splittedHours[0].Contains("MON - THU:") ? 4 : 3) && splittedHours[2] != null)
						{
							if (splittedHours[0].Contains("MON - THU:"))
								storeitem.WorkingHours = TranslateExtension.ProvideValue("SelectStorePage4StoreWorkingHoursAID") + splittedHours[3].Replace("SUN:", string.Empty);
							else
								storeitem.WorkingHours = TranslateExtension.ProvideValue("SelectStorePage4StoreWorkingHoursAID") + splittedHours[2].Replace("SUN:", string.Empty);
						}
					}
				}
			}
			catch (Exception ex)
			{

				ErrorHelper.LoggingError(ex, "Error in setting store hours.", "Error in setting store hours.", "");
			}
		}

		/// <summary>
		/// Loads stores near the given coordinates. The snapshot is built from Items before
		/// SetStoreHours runs, so it holds the untrimmed hours. This method is fire-and-forget;
		/// WhereAmI does not wait for it.
		/// </summary>
		async void LocatorLatLon(double lat, double lon)
		{
			try
			{

				Items.ReplaceRange(await _storeServices.StoreLocatorLatLon(lat, lon, 25, 0, 25, 20));

				OrginalItems = null;
				OrginalItems = new ObservableRangeCollection<StoreRoot>();
				foreach (var oItem in Items)
				{
					var obj = new StoreRoot();
					obj.StoreCode = oItem.StoreCode;
                    // StoreName takes FullAddress here, which is the value the later lookups
                    // compare against.
                    obj.StoreName = oItem.FullAddress;
					obj.PharmacyHours = oItem.PharmacyHours;
					obj.WorkingHours = oItem.WorkingHours;
					OrginalItems.Add(obj);
				}
				SetStoreHours(Items);
			}
			catch (Exception ex)
			{

				ErrorHelper.LoggingError(ex, "", "", "");
			}

		}

		/// <summary>
		/// Zip search. An empty result still shows the toast and then replaces Items, leaving the
		/// list empty.
		/// </summary>
		async void locatorZip(string zip)
		{
			try
			{
				var var = await _storeServices.StoreLocatorZip(zip, 25, 0, 25, 20);

                if (var.Count() == 0)
                {
                    ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("ProfilePageErrorMessage4") + ElveMex.BannerTxt + TranslateExtension.ProvideValue("ProfilePageErrorMessage6") + zip + TranslateExtension.ProvideValue("ProfilePageErrorMessage7"));
                }

                Items.ReplaceRange(var);

                OrginalItems = null;
				OrginalItems = new ObservableRangeCollection<StoreRoot>();
				foreach (var oItem in Items)
				{
					var obj = new StoreRoot();
					obj.StoreCode = oItem.StoreCode;
                    obj.StoreName = oItem.StoreName;
					obj.PharmacyHours = oItem.PharmacyHours;
					obj.WorkingHours = oItem.WorkingHours;
					OrginalItems.Add(obj);
				}
				SetStoreHours(Items);
				// Cleared only on success; a failure leaves the busy flag as the caller set it.
				IsBusySelectStore = false;
			}
			catch (Exception ex)
			{

				ErrorHelper.LoggingError(ex, "Error getting stores using zip", "Error getting stores using zip.", "");
			}
		}

		/// <summary>
		/// City and state search. Unlike the zip version, the busy flag is cleared after the
		/// try/catch, so it is reset on failure as well.
		/// </summary>
		async void LocatorCityState(string city, string state)
		{
			try
			{
				var var = await _storeServices.StoreLocatorCityState(city, state, 25, 0, 25, 20);

                if (var.Count() == 0)
                {
                    ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("ProfilePageErrorMessage4") + ElveMex.BannerTxt + TranslateExtension.ProvideValue("ProfilePageErrorMessage6") + city + "," + state + TranslateExtension.ProvideValue("ProfilePageErrorMessage7"));
                }

                Items.ReplaceRange(var);
				OrginalItems = null;
				OrginalItems = new ObservableRangeCollection<StoreRoot>();
				foreach (var oItem in Items)
				{
					var obj = new StoreRoot();
					obj.StoreCode = oItem.StoreCode;
                    obj.StoreName = oItem.StoreName;
					obj.PharmacyHours = oItem.PharmacyHours;
					obj.WorkingHours = oItem.WorkingHours;
					OrginalItems.Add(obj);
				}
				SetStoreHours(Items);
			}
			catch (Exception ex)
			{

				ErrorHelper.LoggingError(ex, "Error getting stores using city and state", "Error getting stores using city and state.", "");
			}
			IsBusySelectStore = false;
		}

		/// <summary>
		/// Takes stores the page has already fetched. The not-found toast names the zip when one is
		/// given and "city,state" otherwise.
		/// </summary>
		public void LocatorZip(List<StoreRoot> locate, string zip, string city, string state)
		{
			try
			{
				if (locate.Count() == 0)
				{
					if (!string.IsNullOrEmpty(zip))
					{
                        ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("ProfilePageErrorMessage4") + ElveMex.BannerTxt + TranslateExtension.ProvideValue("ProfilePageErrorMessage6") + zip + TranslateExtension.ProvideValue("ProfilePageErrorMessage7"));
					}
					else
					{
                        ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("ProfilePageErrorMessage4") + ElveMex.BannerTxt + TranslateExtension.ProvideValue("ProfilePageErrorMessage6") + city + "," + state + TranslateExtension.ProvideValue("ProfilePageErrorMessage7"));
					}
				}

				Items.ReplaceRange(locate);

				OrginalItems = null;
				OrginalItems = new ObservableRangeCollection<StoreRoot>();
				foreach (var oItem in Items)
				{
					var obj = new StoreRoot();
					obj.StoreCode = oItem.StoreCode;
                    // FullAddress is stored here as well, so the later address lookups can match
                    // these results.
                    obj.StoreName = oItem.FullAddress;
					obj.PharmacyHours = oItem.PharmacyHours;
					obj.WorkingHours = oItem.WorkingHours;
					OrginalItems.Add(obj);
				}
				SetStoreHours(Items);
				IsBusySelectStore = false;
			}
			catch (Exception ex)
			{

				ErrorHelper.LoggingError(ex, "Error getting stores using zip", "Error getting stores using zip.", "");
			}
		}

		/// <summary>
		/// Executes the search command. This is called from the search bar
		/// </summary>
		public void ExecuteSearchCommand()
		{
			// The connectivity check comes before the busy guard, so offline taps return without
			// touching IsBusySelectStore.
			if (!ConnectivityHelper.DoIHaveInternet()) { return; }
			if (IsBusySelectStore == true)
				return;
			try
			{
				IsBusySelectStore = true;

				// A null entry searches by GPS. Exactly 5 characters that parse as an int count as
				// a zip. Longer text must split into at least two comma parts. An empty string
				// falls through to the error toast. Zip and city/state values are only handed off
				// through MessagingCenter, and this method does not query stores itself.
				if (CityStateZipText == null)
				{
					// Both run: WhereAmI loads stores here, and the message lets the page react as
					// well.
					WhereAmI();
					MessagingCenter.Send(this, "WhereAmI");

				}
				else if (CityStateZipText.Length == 5)
				{
					int number;
					// int.TryParse also accepts a leading sign or surrounding spaces, so " 1234"
					// and "-1234" pass as zips.
					bool result = int.TryParse(CityStateZipText, out number);
					if (result == false)
					{
                        ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("ProfilePageErrorMessage5"));
					}
					else
					{
						var zippp = CityStateZipText;
						MessagingCenter.Send<SelectStoreViewModel, string>(this, "Zipcode", zippp);

					}
				}
				else if (CityStateZipText.Length > 5)
				{
					// For example, "Springfield,IL" splits into 2 parts and is sent on, while
					// text without a comma gets the error toast.
					var splittedloc = CityStateZipText.Split(',');
					if (splittedloc.Length > 1)
					{
						var cityst = CityStateZipText;
						MessagingCenter.Send<SelectStoreViewModel, string>(this, "CityState", cityst);
					}
					else
					{
                        ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("ProfilePageErrorMessage5"));
					}

				}
				else
				{
                    ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("ProfilePageErrorMessage5"));
				}
				// Reached only when nothing throws. An exception leaves IsBusySelectStore true,
				// and later searches then return at the guard above.
				IsBusySelectStore = false;
			}
			catch (Exception ex)
			{

				ErrorHelper.LoggingError(ex, "Error getting stores", "Error getting stores.", "");
			}
	 	}

		/// <summary>
		/// Executes the search command. This is called from the search bar
		/// </summary>
		public void ExecuteSearchNewCommand()
		{
			// Always searches by GPS whatever the entry holds; this is the same path as a null
			// entry in ExecuteSearchCommand.
			if (!ConnectivityHelper.DoIHaveInternet()) { return; }
			if (IsBusySelectStore == true)
				return;
			try
			{
				IsBusySelectStore = true;
				WhereAmI();
				MessagingCenter.Send(this, "WhereAmI");
				IsBusySelectStore = false;
			}
			catch (Exception ex)
			{

				ErrorHelper.LoggingError(ex, "Error getting stores", "Error getting stores.", "");
			}
		}

		/// <summary>
		/// Executes the map list command. This is called from MapHow Button
		/// </summary>
		public void ExecuteMapListCommand()
		{
			// Swaps between the map and list views. Each call flips IsSelectStoreListFlag and the
			// two button-visibility flags, and sets the button icon to the other view.
			if (IsBusySelectStore == true)
				return;

			try
			{
				// The result is ignored, so the toggle still happens offline; the call only gives
				// the helper its chance to react.
				ConnectivityHelper.DoIHaveInternet();

				HTTPStrings.PromoTileSelectStoreCount = 0;

				IsBusySelectStore = true;

				// From true: the map button shows, the list icon is set and the flag becomes
				// false. The else branch does the reverse.
				if (IsSelectStoreListFlag == true)
				{
					IsSelectStoreMapButtonVisible = true;
					IsSelectStoreListButtonVisible = false;
					//Map with List Button image
					if (ApplicationSettings.WD_Latitude == 0 || ApplicationSettings.WD_Latitude == 0)
					{
						//(Check the Latitude & longitude (if blank Get User co ords) & display to the Map page first.)
						isMapFirsttime = true;
						isListFirsttime = false;
					}
					MapListButtonImageSource = MapListButtonStoreLocationListIcon;
					IsSelectStoreListFlag = false;
				}
				else
				{
					IsSelectStoreMapButtonVisible = false;
					IsSelectStoreListButtonVisible = true;
					if (ApplicationSettings.WD_Latitude == 0 || ApplicationSettings.WD_Latitude == 0)
					{
						//(Check the Latitude & longitude (if blank Get User co ords) & display to the Map page first.)
						isMapFirsttime = false;
						isListFirsttime = true;
					}
					MapListButtonImageSource = MapListButtonStoreLocationMapIcon;
					IsSelectStoreListFlag = true;
				}
			}
			catch (Exception ex)
			{

				ErrorHelper.LoggingError(ex, "Error changing to Map List View", "Error changing to Map List View.", "");
			}
			finally
			{
				IsBusySelectStore = false;
			}
		}

		/// <summary>
		/// Used for results the page got from its own location lookup. It only fills the list while
		/// Items is empty, so once a list is showing, later batches are ignored.
		/// </summary>
		public void AddLocatorLatLon(List<StoreRoot> aReslults)
		{
			try
			{
				if (items.Count == 0)
				{
					OrginalItems = null;
					OrginalItems = new ObservableRangeCollection<StoreRoot>();
					// The snapshot is built from the incoming results before ReplaceRange and
					// SetStoreHours, so it keeps the raw hours.
					foreach (var oItem in aReslults)
					{
						var obj = new StoreRoot();
						obj.StoreCode = oItem.StoreCode;
                        obj.StoreName = oItem.FullAddress;
						obj.PharmacyHours = oItem.PharmacyHours;
						obj.WorkingHours = oItem.WorkingHours;
						OrginalItems.Add(obj);
					}
					Items.ReplaceRange(aReslults);
					SetStoreHours(Items);
				}
			}
			catch (Exception ex)
			{

				ErrorHelper.LoggingError(ex, "Error in getting GPS Coordinates", "Error in getting GPS Coordinates.", "");
			}
		}

		/// <summary>
		/// Wheres the am i.
		/// </summary>
		public async void WhereAmI()
		{
			// Sends "UserDenyLocationPermissions" when geolocation is unavailable or the plugin is
			// unsupported. A null position from MyPosition ends the method silently.
			try
			{
				if (CrossGeolocator.Current.IsGeolocationAvailable)
				{
					if (CrossGeolocator.IsSupported)
					{
						Position viewposition = await MyPosition();
						if (viewposition != null)
						{
							// Not awaited, because LocatorLatLon is async void; this method can
							// return before the stores arrive.
							LocatorLatLon(viewposition.Latitude, viewposition.Longitude);
						}
					}
					else
					{
						MessagingCenter.Send(this, "UserDenyLocationPermissions");
					}
				}
				else
				{
					MessagingCenter.Send(this, "UserDenyLocationPermissions");
				}

			}
			catch (Exception ex)
			{

				ErrorHelper.LoggingError(ex, "Error in getting GPS Coordinates", "Error in getting GPS Coordinates.", "");
			}
		}

		/// <summary>
		/// Shows the selected item.
		/// </summary>
		/// <param name="Id">Identifier.</param>
		public async void ShowSelectedMapItem(string Id)
		{
			// Id is expected as "address&type", for example "12 Main St&Grocery", and is matched
			// against FullAddress and LocationTypeDescription. An Id without '&' throws inside the
			// lookup and is logged by the catch.
			try
			{
				if (items != null)
				{
					string[] Tagwords = Id.Split('&');
					var forDetail = (items.Where(X => X.FullAddress == Tagwords[0] &&
										X.Location.LocationTypeDescription == Tagwords[1])).FirstOrDefault();

					if (forDetail == null)
					{
						forDetail = (items.Where(X => X.FullAddress == Tagwords[0] &&
										X.Location.LocationTypeDescription == Tagwords[1])).FirstOrDefault();
					}

					if (forDetail != null)
					{
						// Restores the full hours from the snapshot before the popup shows them.
						// No match leaves selectedStore null, and the next line throws into the
						// catch, so no popup appears.
						var selectedStore = OrginalItems.Where(X => X.StoreName == forDetail.FullAddress).FirstOrDefault();
						forDetail.WorkingHours = selectedStore.WorkingHours;
						forDetail.PharmacyHours = selectedStore.PharmacyHours;
						
                        await PopupNavigation.Instance.PushAsync(new MapPinDisplayPopUpPage(forDetail));
					}
				}
			}
			catch (Exception ex)
			{
				ErrorHelper.LoggingError(ex, "Error showing map item.",
					"Error showing map item.", "Id: " + Id);
			}
		}

		/// <summary>
		/// Shows the selected item.
		/// </summary>
		/// <param name="forDetail">For detail.</param>
		public void ShowSelectedItem(StoreRoot forDetail)
		{
			// The same guard as ExecuteStoreDetailsCommand's for the "Navi" message, which the
			// page clears each time it appears again.
			if (IsDetailsPageAlreadyNavigated) return;
			IsDetailsPageAlreadyNavigated = true;
			// The item is sent as it is, without copying hours back from OrginalItems.
			MessagingCenter.Send<SelectStoreViewModel, StoreRoot>(this, "Navi", forDetail);
		}
		#endregion

		#region Serialization
		public void Serialize(object value, Stream s)
		{
			// Disposing the StreamWriter also closes the caller's stream s, so s cannot be reused
			// afterwards.
			using (var writer = new StreamWriter(s))
			{
				using (var jsonWriter = new Newtonsoft.Json.JsonTextWriter(writer))
				{
					var ser = new Newtonsoft.Json.JsonSerializer();
					ser.Serialize(jsonWriter, value);
					jsonWriter.Flush();
				}
			}
		}

		public T Deserialize<T>(Stream s)
		{
			// Disposing the StreamReader closes s. The result is default(T) when the stream holds
			// no JSON token.
			using (var reader = new System.IO.StreamReader(s))
			{
				using (var jsonReader = new Newtonsoft.Json.JsonTextReader(reader))
				{
					var ser = new Newtonsoft.Json.JsonSerializer();
					return ser.Deserialize<T>(jsonReader);
				}
			}
		}

		#endregion
	}
}
