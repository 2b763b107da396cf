/*
 * Backs the popup shown for a tapped store pin, exposing theme values and the store's hours and
 * offering two commands. Making the store the user's store copies its data into
 * ApplicationSettings and tells the server. It then either refreshes the existing tab view models
 * in place or rebuilds MainPage, depending on HTTPStrings.ChangeStore, which it resets to None
 * afterwards. The details command opens SeeStoreDetailsPage and removes a popup, and a private
 * _isBusy flag keeps the make-my-store flow from running twice at once.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using Microsoft.AppCenter.Crashes;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SELLEZO.Constants;
using static SELLEZO.Constants.Themes;
using Xamarin.Forms;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Services;
using SELLEZO.Settings;
using SELLEZO.Views;
using SELLEZO.Views.Store;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.Enums;

namespace SELLEZO.ViewModels
{
    public class MapPinDisplayPopupViewModel : BaseViewModel
    {
        /// <summary>
        /// Set once from the constructor argument and read by both commands and several properties.
        /// </summary>
        private StoreRoot store;
        public int ImageWidth
        {
            get => Global.SmallImageWidth;
        }

        public int ImageHeight
        {
            get => Global.SmallImageHeight;
        }

        public string PageBackgroundColor
        {
            get => ElveMex.WWTGreyColor;
        }

        public string WhiteTextColor
        {
            get => ElveMex.WhiteColor;
        }

        public string DetailsTextColor
        {
            get => ElveMex.ThemeColor;
        }

        /// <summary>
        /// Reads store.Location with no null check, so the popup needs a store that has a Location.
        /// </summary>
        public string BannerName
        {
            get => ElveMex.BannerTxt + " " + store.Location.LocationTypeDescription;
        }

        public int SmallFont
        {
            get => Global.SmallFontSize;
        }
        public int MediumFont
        {
            get => Global.MediumFontSize;
        }

        public int LargeFont
        {
            get => Global.LargeFontSize;
        }

        public int XLargeFont
        {
            get => Global.XLargeFontSize;
        }

        /// <summary>
        /// Guards OnTapGestureRecognizerTapped against re-entry. It is set inside the try and
        /// cleared only in finally, so every exit, including the early return for a declined liquor
        /// store, releases it.
        /// </summary>
        private bool _isBusy = false;

        /// <summary>
        /// Starts as the empty heart and switches to the filled one once the user picks this store.
        /// </summary>
        private string _imageSourceWhiteStar;
        public string ImageSourceWhiteStar
        {
            get => _imageSourceWhiteStar;
            set => SetProperty(ref _imageSourceWhiteStar, value);
        }

        private string _city;
        public string City
        {
            get => _city;
            set => SetProperty(ref _city, value);
        }

        private string _state;
        public string State
        {
            get => _state;
            set => SetProperty(ref _state, value);
        }

        private string _streetAddress;
        public string StreetAddress
        {
            get => _streetAddress;
            set => SetProperty(ref _streetAddress, value);
        }

        private string _mondayToFridayPharmacyStoreWorkingHours;
        public string MondayToFridayPharmacyStoreWorkingHours
        {
            get => _mondayToFridayPharmacyStoreWorkingHours;
            set => SetProperty(ref _mondayToFridayPharmacyStoreWorkingHours, value);
        }

        private bool _isPharmacyHoursVisible;
        public bool IsPharmacyHoursVisible
        {
            get => _isPharmacyHoursVisible;
            set => SetProperty(ref _isPharmacyHoursVisible, value);
        }

        private string _mondayToFridayStoreWorkingHours;
        public string MondayToFridayStoreWorkingHours
        {
            get => _mondayToFridayStoreWorkingHours;
            set => SetProperty(ref _mondayToFridayStoreWorkingHours, value);
        }

        private string _fridayToSaturdayStoreWorkingHours;
        public string FridayToSaturdayStoreWorkingHours
        {
            get => _fridayToSaturdayStoreWorkingHours;
            set => SetProperty(ref _fridayToSaturdayStoreWorkingHours, value);
        }
        public string StoreHours
        {
            // Each comma becomes a line break, so "Mon-Fri 8-9,Sat 8-6" shows as two lines; a null
            // store or empty hours gives an empty string.
            get => store != null && !string.IsNullOrEmpty(store.WorkingHours) ? store.WorkingHours.Replace(",", Environment.NewLine) : string.Empty;
        }
        public ICommand MakeMystoreCommand { get; }

        public ICommand DetailsCommand { get; }

        /// <summary>
        /// Only stores the argument and sets the starting heart icon and hidden pharmacy hours;
        /// nothing is read from the store until a property or command uses it.
        /// </summary>
        public MapPinDisplayPopupViewModel(StoreRoot aStoreLocatorResult)
        {
            store = aStoreLocatorResult;
            IsPharmacyHoursVisible = false;
            ImageSourceWhiteStar = "emptyhearticon.png";
            MakeMystoreCommand = new Command(OnTapGestureRecognizerTapped);
            DetailsCommand = new Command(Imgcount_Tapped);
        }

        private async void OnTapGestureRecognizerTapped()
        {
            if (!_isBusy)
            {
                try
                {
                    _isBusy = true;

                    // The null-conditional makes a missing description skip the prompt, and
                    // ToLower makes the match case-insensitive, so "Liquor" also prompts.
                    if (store.Location.LocationTypeDescription?.ToLower() == "liquor")
                    {
                        var answer = await App.Current.MainPage.DisplayAlert("The store you have chosen is a liquor store.", "Would you like to select this store?", "Yes", "No");
                        if (!answer)
                        {
                            // Declining sends ChangeSelectstore and leaves every setting
                            // untouched.
                            MessagingCenter.Send<string>("ChangeSelectstore", "ChangeSelectstore");
                            return;
                        }
                    }

                    // These writes happen before the server call, so the device keeps the new
                    // store locally even when that call fails.
                    ApplicationSettings.WD_Zip = store.Address.Zipcode;
                    ApplicationSettings.WD_Address = store.Address.AddressLine2;
                    ApplicationSettings.WD_ShoppingCenterAddress = store.Address.AddressLine1;
                    ApplicationSettings.WD_City = store.Address.City;
                    ApplicationSettings.WD_DepartmentList = store.DepartmentList;
                    ApplicationSettings.WD_State = store.Address.State;
                    ApplicationSettings.FlyerID = store.WeeklyAds;

                    //Store Phone
                    ApplicationSettings.WD_StorePhone = store.Phone;
                    ApplicationSettings.WD_PharmacyPhone = store.Pharmacy.PharmacyPhone;
                    //Store Location
                    ApplicationSettings.WD_Latitude = store.Location.Latitude;
                    ApplicationSettings.WD_Longitude = store.Location.Longitude;
                    ApplicationSettings.UserChainID = store.Chain_ID;
                    ApplicationSettings.WD_Description = store.StoreInformation;
                    ApplicationSettings.WD_Distance = store.Distance;
                    ApplicationSettings.WD_LoactionTypeDescription = store.Location.LocationTypeDescription;
                    ApplicationSettings.WD_Name = store.StoreName;

                    ApplicationSettings.WD_PharmacyHours = store.PharmacyHours;
                    ApplicationSettings.WD_StoreBannerDescription = store.StoreBannerTypDesc;
                    ApplicationSettings.WD_WorkingHours = store.WorkingHours;
                    ApplicationSettings.ChildStore = store.ChildStore.ToString();
                    ApplicationSettings.ChildPhone = store.ChildPhone;
                    ApplicationSettings.ParentStoreID = store.ParentStore;
                    ApplicationSettings.WD_StoreOpenDate = store.StoreOpenDate;
                    // The toast appears before the server call has completed.
                    ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("ProfilePageErrorMessage3"));

                    ApplicationSettings.IsUserNetNewUserPreEnrolledUserBefore = false;
                    ApplicationSettings.IsUserPreEnrolledUserBefore = false;
                    ImageSourceWhiteStar = "filledhearticon.png";
                    UserDialogs.Instance.ShowLoading(TranslateExtension.ProvideValue("ShowLoadingText"));
                    IStoreServices storeServices = new StoreServices();
                    try
                    {
                        // The customer's store id is set only after MyStore succeeds. A failure is
                        // logged and the loading dialog hidden, but the flow still continues to
                        // navigation.
                        await storeServices.MyStore(store.StoreCode.ToString());
                        CustomerInfoHelper.Instance.SetCustomerStoreId(store.StoreCode.ToString());

                    }
                    catch (Exception ex)
                    {
                        ErrorHelper.LoggingError(ex, "Error setting store.", "Error setting store.", "", "OnTapGestureRecognizerTapped", false);
                        UserDialogs.Instance.HideLoading();
                    }
                    finally
                    {
                        storeServices = null;
                    }
                    // Only on iOS is the top popup closed here, before the modal pop.
                    if (Device.RuntimePlatform == Device.iOS)
                        if (PopupNavigation.Instance.PopupStack.Any())
                            await PopupNavigation.Instance.PopAsync(true);

                    // The listed origins refresh the existing tab view models; any other origin
                    // replaces MainPage with a new instance.
                    switch (HTTPStrings.ChangeStore)
                    {
                        case ChangeStoreFrom.None:
                        case ChangeStoreFrom.HomeSearch:
                        case ChangeStoreFrom.ToggleStore:
                        case ChangeStoreFrom.WalkintoStore:
                        case ChangeStoreFrom.selectStoreVC:
                        case ChangeStoreFrom.mFerizonMakeMyStoreMenu:
                        case ChangeStoreFrom.HomeNewStore:
                        case ChangeStoreFrom.LinkCardToStoreButtonTapped:
                            // The cast requires the current MainPage to be a MainPage, otherwise
                            // the InvalidCastException reaches the outer catch. The contexts are
                            // captured before the modal page is popped.
                            var homeVM = ((MainPage)Xamarin.Forms.Application.Current.MainPage).HomeContext();
                            var listVM = ((MainPage)Xamarin.Forms.Application.Current.MainPage).ListOrganiserContext();
                            var rewardsVM = ((MainPage)Xamarin.Forms.Application.Current.MainPage).RewardsContext();
                            var savingsVM = ((MainPage)Xamarin.Forms.Application.Current.MainPage).SavingsContext();
                            var profileVM = ((MainPage)Xamarin.Forms.Application.Current.MainPage).ProfileContext();

                            await Application.Current.MainPage.Navigation.PopModalAsync();
                            homeVM.UpdateStoreDetails();
                            profileVM.UpdateStoreDetails();
                            savingsVM.RefreshOnStoreChange();

                            // The list sync starts on a thread-pool thread and is never awaited,
                            // so it runs alongside the tasks below and nothing here waits for it
                            // to finish.
                            var listTask = System.Threading.Tasks.Task.Run(async () =>
                            {
                                await listVM.SyncAndRefreshCache(true, true);
                            });

                            var tasks = new System.Collections.Generic.List<System.Threading.Tasks.Task>();

                            // A default list is created only when the change started from the home
                            // search.
                            if (HTTPStrings.ChangeStore == ChangeStoreFrom.HomeSearch)
                                tasks.Add(listVM.CreateDefaultList());

                            tasks.Add(rewardsVM.UpdateBoosterChanges());
                            tasks.Add(homeVM.GetRecommendations(false, true, true));
                            tasks.Add(savingsVM.InitEagleEye());
                            tasks.Add(SavingsHelper.InitSavingsBar());

                            // The tasks run concurrently and ManageSavingsBar waits for all of
                            // them; if any throws, WhenAll rethrows into the outer catch.
                            await System.Threading.Tasks.Task.WhenAll(tasks);

                            savingsVM.ManageSavingsBar();

                            MessagingCenter.Send<string>("UpdateStoreChange", "UpdateStoreChange");

                            // Only for a change that started from the home search does the home
                            // view model run its search-glass command after the update.
                            if (HTTPStrings.ChangeStore == ChangeStoreFrom.HomeSearch)
                                homeVM.ExecuteSearchGlassCommand();
                            break;

                        default:

                            App.Current.MainPage = new MainPage(null);

                            break;
                    }

                    // Resetting to None means the next selection starts with no origin unless a
                    // caller sets one first, as LocationServicesPopUpViewModel does. IsBusy here
                    // is the base view model's property, separate from the private _isBusy flag.
                    HTTPStrings.ChangeStore = ChangeStoreFrom.None;
                    IsBusy = false;
                    UserDialogs.Instance.HideLoading();
                }
                catch (Exception en)
                {
                    ErrorHelper.LoggingError(en, "Error setting store.", "Error setting store.", "", "OnTapGestureRecognizerTapped", false);
                    UserDialogs.Instance.HideLoading();
                }
                finally
                {
                    _isBusy = false;
                }
            }
        }

        /// <summary>
        /// Does nothing if a SeeStoreDetailsPage is already modal. Otherwise it pushes one, then
        /// removes the popup at index 0 of the popup stack once the push completes. Exceptions go
        /// to App Center crash reporting rather than ErrorHelper.
        /// </summary>
        private async void Imgcount_Tapped()
        {
            try
            {
                if (Application.Current.MainPage.Navigation.ModalStack.Any(p => p is SeeStoreDetailsPage))
                    return;

                await Application.Current.MainPage.Navigation.PushModalAsync(new SeeStoreDetailsPage(store, false));
                var popupStack = PopupNavigation.Instance.PopupStack;
                if (popupStack != null && popupStack.Count > 0)
                    await PopupNavigation.Instance.RemovePageAsync(popupStack[0], true);
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }
    }
}
