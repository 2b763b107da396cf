/*
 * Backs a store details screen built from one StoreRoot. The constructor decides from the store's
 * opening date whether to show that date or the phone number, picks the address line to show,
 * places one map pin through SetMapLocation and wires the commands. The public SetData is not
 * called from this class; when it runs it fetches the linked child store if there is one and
 * splits the comma-separated store, liquor and pharmacy hour strings into per-day properties,
 * appending today's hours to StoreOpensToday. SetData also formats the phone numbers, so the call
 * commands have a number to pass to their popups only after it has run. Back pops the modal page,
 * while the directions and call commands raise analytics events and open popups.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using SELLEZO.Constants;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.Stores.MyStore1;
using SELLEZO.Services;
using SELLEZO.Settings;
using SELLEZO.Views.Profile;
using SELLEZO.Views.Store;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace SELLEZO.ViewModels.Store
{
    /// <summary>
    /// Most hour rows use a pair of properties: a "MondayTo…"/"FridayToSaturday…" property holds
    /// the localized row label, and a "MonTo…"/"Saturday…"/"Sunday…" property holds the hours text
    /// cut from the comma-separated string.
    /// </summary>
    public class SeeStoreDetailsViewModel : BaseViewModel
    {
        /// <summary>
        /// Taken from the constructor argument; when true, closing the page also broadcasts a
        /// MessagingCenter message after the modal pop is started.
        /// </summary>
        bool IsFromMyPreferencesPage;
        /// <summary>
        /// Width of the "opening soon" window in days: the opening date must lie more than 0 and
        /// less than this many days ahead, a test made both in the constructor and in
        /// SetMapLocation.
        /// </summary>
        readonly int _days = 14;

        #region -- Private Fields --

        private bool _propIsBusySeeStoreDetailsPage;
        /// <summary>
        /// Starts empty; SetMapLocation adds the single store pin, which it then reaches as index
        /// 0.
        /// </summary>
        private ObservableCollection<Pin> _pinCollection = new ObservableCollection<Pin>();
        private Position _myPosition;
        private bool _isOpenDateVisible;
        private bool _isPhoneNoVisible;
        private string _storeOpenDate;
        private string _bannerTypeHeaderText;
        private bool _isPharmacyHoursVisible;
        private string _mondayToFridayPharmacyStoreWorkingHours;
        private string _mondayToFridayStoreWorkingHours;
        private bool _isLiquorHoursVisible;
        private bool _isStoreHoursVisible;
        private string _saturdayLiquorWorkingHours;
        private string _sundayLiquorWorkingHours;
        private string _mondayToFridayLiquorStoreWorkingHours;
        private string _mondayToFridayLiquorWorkingHours;
        private string _fridayToSaturdayLiquorStoreWorkingHours;
        private string _saturdayLiquorStoreWorkingHours;
        private string _sundayLiquorStoreWorkingHours;
        private string _liquorPhoneNumber;
        private string _streetAddress1;
        private string _locationTypeDescription;
        private string _storeOpenstoday;
        private string _storePhoneNumber;
        private string _pharmacyStorePhoneNumber;
        private string _fridayToSaturdayStoreWorkingHours;
        private string _monToFridayStoreWorkHours;
        private string _headerLabel;
        private string _saturdayStoreWorkingHours;
        private string _sundayStoreWorkingHours;
        private string _monToFridayPharmacyWorkHours;
        private string _saturdayPharmacyStoreWorkingHours;
        private string _sundayPharmacyStoreWorkingHours;
        private StoreRoot _store;

        #endregion

        #region -- Public Properties --

        /// <summary>
        /// Gets or sets the property is busy.
        /// </summary>
        public bool IsBusySeeStoreDetailsPage
        {
            get { return _propIsBusySeeStoreDetailsPage; }
            set { SetProperty(ref _propIsBusySeeStoreDetailsPage, value, "IsBusySeeStoreDetailsPage"); }
        }

        /// <summary>
        /// Gets or sets the pin collection.
        /// </summary>
        /// <value>The pin collection.</value>
        public ObservableCollection<Pin> PinCollection
        {
            get
            {
                return _pinCollection;
            }
            // Assigning a new collection raises no change notification; the map sees the pin
            // through the collection's own change events instead.
            set
            {
                _pinCollection = value;
            }
        }

        /// <summary>
        /// Gets or sets my position.
        /// </summary>
        /// <value>My position.</value>
        public Position MyPosition
        {
            get { return _myPosition; }
            // Set once in SetMapLocation from the store's latitude and longitude and used as the
            // pin position.
            set { SetProperty(ref _myPosition, value, "MyPosition"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is open date visible.
        /// </summary>
        /// <value><c>true</c> if this instance is open date visible; otherwise, <c>false</c>.</value>
        public bool IsOpenDateVisible
        {
            get
            {
                return _isOpenDateVisible;
            }

            set
            {
                // Set in the constructor together with IsPhoneNoVisible, always to the opposite
                // value, so either the opening date or the phone number row is shown.
                SetProperty(ref _isOpenDateVisible, value, nameof(IsOpenDateVisible));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is phone no visible.
        /// </summary>
        /// <value><c>true</c> if this instance is phone no visible; otherwise, <c>false</c>.</value>
        public bool IsPhoneNoVisible
        {
            get
            {
                return _isPhoneNoVisible;
            }

            set
            {
                SetProperty(ref _isPhoneNoVisible, value, nameof(IsPhoneNoVisible));
            }
        }

        /// <summary>
        /// Gets or sets the store opening date.
        /// </summary>
        /// <value>The store opening date.</value>
        public string StoreOpeningDate
        {
            get
            {
                return _storeOpenDate;
            }

            set
            {
                // Holds text only when the store opens within the window; otherwise it stays null.
                SetProperty(ref _storeOpenDate, value, nameof(StoreOpeningDate));
            }
        }

        /// <summary>
        /// Gets or sets the banner type header text.
        /// </summary>
        /// <value>The banner type header text.</value>
        public string BannerTypeHeaderText
        {
            get { return _bannerTypeHeaderText; }
            set
            {
                _bannerTypeHeaderText = value;
                NotifyPropertyChanged("BannerTypeHeaderText");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is pharmacy hours visible.
        /// </summary>
        /// <value><c>true</c> if this instance is pharmacy hours visible; otherwise, <c>false</c>.</value>
        public bool IsPharmacyHoursVisible
        {
            get { return _isPharmacyHoursVisible; }
            set
            {
                _isPharmacyHoursVisible = value;
                NotifyPropertyChanged("IsPharmacyHoursVisible");
            }
        }

        /// <summary>
        /// Gets or sets the monday to friday pharmacy store working hours.
        /// </summary>
        /// <value>The monday to friday pharmacy store working hours.</value>
        public string MondayToFridayPharmacyStoreWorkingHours
        {
            get
            {
                return _mondayToFridayPharmacyStoreWorkingHours;
            }

            set
            {
                // Holds the row label, not hours; SetData swaps it to the Monday-to-Thursday label
                // when the pharmacy string starts with "MON - THU:".
                SetProperty(ref _mondayToFridayPharmacyStoreWorkingHours, value, nameof(MondayToFridayPharmacyStoreWorkingHours));
            }
        }

        /// <summary>
        /// Gets or sets the monday to friday store working hours.
        /// </summary>
        /// <value>The monday to friday store working hours.</value>
        public string MondayToFridayStoreWorkingHours
        {
            get
            {
                return _mondayToFridayStoreWorkingHours;
            }

            set
            {
                SetProperty(ref _mondayToFridayStoreWorkingHours, value, nameof(MondayToFridayStoreWorkingHours));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is liquor hours visible.
        /// </summary>
        /// <value><c>true</c> if this instance is liquor hours visible; otherwise, <c>false</c>.</value>
        public bool IsLiquorHoursVisible
        {
            get { return _isLiquorHoursVisible; }
            set
            {
                _isLiquorHoursVisible = value;
                NotifyPropertyChanged("IsLiquorHoursVisible");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is store hours visible.
        /// </summary>
        /// <value><c>true</c> if this instance is store hours visible; otherwise, <c>false</c>.</value>
        public bool IsStoreHoursVisible
        {
            get { return _isStoreHoursVisible; }
            set
            {
                _isStoreHoursVisible = value;
                NotifyPropertyChanged("IsStoreHoursVisible");
            }
        }

        /// <summary>
        /// Gets or sets the saturday liquor working hours.
        /// </summary>
        /// <value>The saturday liquor working hours.</value>
        public string SaturdayLiquorWorkingHours
        {
            get
            {
                return _saturdayLiquorWorkingHours;
            }

            set
            {
                SetProperty(ref _saturdayLiquorWorkingHours, value, nameof(SaturdayLiquorWorkingHours));
            }
        }

        /// <summary>
        /// Gets or sets the sunday liquor working hours.
        /// </summary>
        /// <value>The sunday liquor working hours.</value>
        public string SundayLiquorWorkingHours
        {
            get
            {
                return _sundayLiquorWorkingHours;
            }

            set
            {
                SetProperty(ref _sundayLiquorWorkingHours, value, nameof(SundayLiquorWorkingHours));
            }
        }

        /// <summary>
        /// Gets or sets the monday to friday liquor store working hours.
        /// </summary>
        /// <value>The monday to friday liquor store working hours.</value>
        public string MondayToFridayLiquorStoreWorkingHours
        {
            get
            {
                return _mondayToFridayLiquorStoreWorkingHours;
            }

            set
            {
                // Label for the liquor weekday row; SetData sets a Monday-to-Friday label and
                // switches it to Monday-to-Thursday for the "MON - THU:" form.
                SetProperty(ref _mondayToFridayLiquorStoreWorkingHours, value, nameof(MondayToFridayLiquorStoreWorkingHours));
            }
        }

        /// <summary>
        /// Gets or sets the mon to friday liquor store work hours.
        /// </summary>
        /// <value>The mon to friday liquor store work hours.</value>
        public string MonToFridayLiquorStoreWorkHours
        {
            // Holds the liquor weekday hours themselves, stored in
            // _mondayToFridayLiquorWorkingHours rather than in the field whose name matches the
            // property.
            get
            {
                return _mondayToFridayLiquorWorkingHours;
            }

            set
            {
                SetProperty(ref _mondayToFridayLiquorWorkingHours, value, nameof(MonToFridayLiquorStoreWorkHours));
            }
        }

        /// <summary>
        /// Gets or sets the friday to saturday liquor store working hours.
        /// </summary>
        /// <value>The friday to saturday liquor store working hours.</value>
        public string FridayToSaturdayLiquorStoreWorkingHours
        {
            // Label for the liquor Saturday row; it becomes the Friday-to-Saturday label only for
            // the "MON - THU:" form.
            get
            {
                return _fridayToSaturdayLiquorStoreWorkingHours;
            }

            set
            {
                SetProperty(ref _fridayToSaturdayLiquorStoreWorkingHours, value, nameof(FridayToSaturdayLiquorStoreWorkingHours));
            }
        }

        /// <summary>
        /// Gets or sets the saturday liquor store working hours.
        /// </summary>
        /// <value>The saturday liquor store working hours.</value>
        public string SaturdayLiquorStoreWorkingHours
        {
            get
            {
                return _saturdayLiquorStoreWorkingHours;
            }

            set
            {
                SetProperty(ref _saturdayLiquorStoreWorkingHours, value, nameof(SaturdayLiquorStoreWorkingHours));
            }
        }

        /// <summary>
        /// Gets or sets the sunday liquor store working hours.
        /// </summary>
        /// <value>The sunday liquor store working hours.</value>
        public string SundayLiquorStoreWorkingHours
        {
            get
            {
                return _sundayLiquorStoreWorkingHours;
            }

            set
            {
                SetProperty(ref _sundayLiquorStoreWorkingHours, value, nameof(SundayLiquorStoreWorkingHours));
            }
        }

        /// <summary>
        /// Gets or sets the liquor phone number.
        /// </summary>
        /// <value>The liquor phone number.</value>
        public string LiquorPhoneNumber
        {
            get
            {
                return _liquorPhoneNumber;
            }

            set
            {
                SetProperty(ref _liquorPhoneNumber, value, nameof(LiquorPhoneNumber));
            }
        }

        /// <summary>
        /// Gets or sets the street address1.
        /// </summary>
        /// <value>The street address1.</value>
        public string StreetAddress1
        {
            get
            {
                return _streetAddress1;
            }

            set
            {
                SetProperty(ref _streetAddress1, value, nameof(StreetAddress1));
            }
        }

        /// <summary>
        /// Gets or sets the location type description.
        /// </summary>
        /// <value>The location type description.</value>
        public string LocationTypeDescription
        {
            get
            {
                return _locationTypeDescription;
            }

            set
            {
                SetProperty(ref _locationTypeDescription, value, nameof(LocationTypeDescription));
            }
        }

        /// <summary>
        /// Gets or sets the store opens today.
        /// </summary>
        /// <value>The store opens today.</value>
        public string StoreOpensToday
        {
            // SetData first sets this to the text for its "hours today" key, then appends today's
            // store hours and, when present, today's liquor hours, in that order and without a
            // separator.
            get
            {
                return _storeOpenstoday;
            }

            set
            {
                SetProperty(ref _storeOpenstoday, value, nameof(StoreOpensToday));
            }
        }

        /// <summary>
        /// Gets or sets the store phone number.
        /// </summary>
        /// <value>The store phone number.</value>
        public string StorePhoneNumber
        {
            get
            {
                return _storePhoneNumber;
            }

            set
            {
                SetProperty(ref _storePhoneNumber, value, nameof(StorePhoneNumber));
            }
        }

        /// <summary>
        /// Gets or sets the pharmacy store phone number.
        /// </summary>
        /// <value>The pharmacy store phone number.</value>
        public string PharmacyStorePhoneNumber
        {
            get
            {
                return _pharmacyStorePhoneNumber;
            }

            set
            {
                SetProperty(ref _pharmacyStorePhoneNumber, value, nameof(PharmacyStorePhoneNumber));
            }
        }

        /// <summary>
        /// Gets or sets the friday to saturday store working hours.
        /// </summary>
        /// <value>The friday to saturday store working hours.</value>
        public string FridayToSaturdayStoreWorkingHours
        {
            // Label for the store Saturday row; SetData starts it as the Saturday label and
            // changes it to Friday-to-Saturday for the "MON - THU:" form.
            get
            {
                return _fridayToSaturdayStoreWorkingHours;
            }

            set
            {
                SetProperty(ref _fridayToSaturdayStoreWorkingHours, value, nameof(FridayToSaturdayStoreWorkingHours));
            }
        }

        /// <summary>
        /// Gets or sets the mon to friday store work hours.
        /// </summary>
        /// <value>The mon to friday store work hours.</value>
        public string MonToFridayStoreWorkHours
        {
            // Hours text from the first comma-separated entry with its "MON - THU:" or "MON -
            // FRI:" prefix removed.
            get
            {
                return _monToFridayStoreWorkHours;
            }

            set
            {
                SetProperty(ref _monToFridayStoreWorkHours, value, nameof(MonToFridayStoreWorkHours));
            }
        }

        /// <summary>
        /// Gets or sets the header label.
        /// </summary>
        /// <value>The header label.</value>
        public string HeaderLabel
        {
            // The localized text for the "MyPreferences1My" key followed by the banner text from
            // Themes.ElveMex.
            get
            {
                return _headerLabel;
            }

            set
            {
                SetProperty(ref _headerLabel, value, nameof(HeaderLabel));
            }
        }

        /// <summary>
        /// Gets or sets the saturday store working hours.
        /// </summary>
        /// <value>The saturday store working hours.</value>
        public string SaturdayStoreWorkingHours
        {
            get
            {
                return _saturdayStoreWorkingHours;
            }

            set
            {
                SetProperty(ref _saturdayStoreWorkingHours, value, nameof(SaturdayStoreWorkingHours));
            }
        }

        /// <summary>
        /// Gets or sets the sunday store working hours.
        /// </summary>
        /// <value>The sunday store working hours.</value>
        public string SundayStoreWorkingHours
        {
            get
            {
                return _sundayStoreWorkingHours;
            }

            set
            {
                SetProperty(ref _sundayStoreWorkingHours, value, nameof(SundayStoreWorkingHours));
            }
        }

        /// <summary>
        /// Gets or sets the mon to friday pharmacy work hours.
        /// </summary>
        /// <value>The mon to friday pharmacy work hours.</value>
        public string MonToFridayPharmacyWorkHours
        {
            // Pharmacy weekday hours; pharmacy values fill only these properties and are never
            // appended to StoreOpensToday.
            get { return _monToFridayPharmacyWorkHours; }
            set
            {
                _monToFridayPharmacyWorkHours = value;
                NotifyPropertyChanged("MonToFridayPharmacyWorkHours");
            }
        }

        /// <summary>
        /// Gets or sets the saturday pharmacy store working hours.
        /// </summary>
        /// <value>The saturday pharmacy store working hours.</value>
        public string SaturdayPharmacyStoreWorkingHours
        {
            get { return _saturdayPharmacyStoreWorkingHours; }
            set
            {
                _saturdayPharmacyStoreWorkingHours = value;
                NotifyPropertyChanged("SaturdayPharmacyStoreWorkingHours");
            }
        }

        /// <summary>
        /// Gets or sets the sunday pharmacy store working hours.
        /// </summary>
        /// <value>The sunday pharmacy store working hours.</value>
        public string SundayPharmacyStoreWorkingHours
        {
            get { return _sundayPharmacyStoreWorkingHours; }
            set
            {
                _sundayPharmacyStoreWorkingHours = value;
                NotifyPropertyChanged("SundayPharmacyStoreWorkingHours");
            }
        }

        /// <summary>
        /// Gets or sets the store.
        /// </summary>
        /// <value>The store.</value>
        public StoreRoot Store
        {
            get
            {
                return _store;
            }

            set
            {
                // Every other value in this class is derived from this object, so it must be set
                // before anything else reads it, as the constructor does first.
                SetProperty(ref _store, value, "Store");
            }
        }

        /// <summary>
        /// Gets the store hours.
        /// </summary>
        /// <value>The store hours.</value>
        public string StoreHours
        {
            get
            {
                // Returns an empty string when there is no store or no working-hours text, so
                // bindings never receive null.
                if (this.Store != null)
                {
                    if (!string.IsNullOrEmpty(Store.WorkingHours))
                    {
                        // Each comma becomes a line break, e.g. "MON - FRI: 7AM - 10PM,SAT: 8AM -
                        // 9PM" shows as two lines.
                        return this.Store.WorkingHours.Replace(",", Environment.NewLine); ;
                    }

                    return string.Empty;
                }

                return string.Empty;
            }
        }

        #endregion

        #region -- Public Constructors --

        /// <summary>
        /// Initializes a new instance of the <see cref="SeeStoreDetailsViewModel"/> class.
        /// </summary>
        /// <param name="aStore">A store.</param>
        public SeeStoreDetailsViewModel(StoreRoot aStore, bool aIsFromMyPreferencesPage)
        {
            // Any exception in the setup below is logged and the steps after it are skipped, so
            // the commands assigned later stay null if an earlier step fails.
            try
            {
                this.Store = aStore;

                DateTime dateTime = this.Store.StoreOpenDate;
                // Positive when the opening date is still ahead, e.g. a store opening 5.5 days
                // from now gives 5.5, while one that opened yesterday gives about -1.
                double NoOFDaysDiff = (dateTime - DateTime.Now).TotalDays;

                // Only a date strictly between now and 14 days ahead counts; 5.5 passes, while -1
                // or 20 fall to the else branch and show the phone row instead.
                if (NoOFDaysDiff < _days && NoOFDaysDiff > 0)
                {
                    IsOpenDateVisible = true;
                    IsPhoneNoVisible = false;

                    // The date is built from separate month, day and year parts so the slashes
                    // stay literal, whereas a "/" inside a single format string would be replaced
                    // by the culture's date separator.
                    string month = this.Store.StoreOpenDate.ToString("MM");
                    string day = this.Store.StoreOpenDate.ToString("dd");
                    string year = this.Store.StoreOpenDate.ToString("yyyy");

                    StoreOpeningDate = $"{month}/{day}/{year}";

                }
                else
                {
                    IsOpenDateVisible = false;
                    IsPhoneNoVisible = true;
                }

                IsFromMyPreferencesPage = aIsFromMyPreferencesPage;
                // The busy flag is cleared here, then SetMapLocation sets it again and clears it
                // about two seconds later.
                IsBusySeeStoreDetailsPage = false;
                BannerTypeHeaderText = Themes.ElveMex.BannerTxt;
                HeaderLabel = "MyPreferences1My".ProvideValue() + Themes.ElveMex.BannerTxt;
                // SetMapLocation runs synchronously up to its delay, so the pin and its icon are
                // in place before the commands below are created.
                SetMapLocation();

                // The command lambdas call async void methods without awaiting them, so each tap
                // starts its popup flow and returns at once.
                BackCommand = new Command(ExecuteCloseCommand);

                GetDirectionsCommand = new Command(async () =>
                {
                    ExecuteGetDirectionsCommand();
                });

                StoreNumberCallCommand = new Command(async () =>
                {
                    ExecuteStoreNumberCallCommand();
                });

                LiquorNumberCallCommand = new Command(async () =>
                {
                    ExecuteLiquorNumberCallCommand();
                });

                PharmacyStoreNumberCallCommand = new Command(async () =>
                {
                    ExecutePharmacyStoreNumberCallCommand();
                });

                // AddressLine1 is used unless it is empty or equals "LIQUOR" in any letter case,
                // in which case AddressLine2 is shown instead.
                if (!string.IsNullOrEmpty(this.Store?.Address.AddressLine1) && this.Store?.Address.AddressLine1?.ToUpper() != "LIQUOR")
                {
                    StreetAddress1 = this.Store?.Address.AddressLine1?.ToTitleCase();
                }
                else
                {
                    StreetAddress1 = this.Store?.Address.AddressLine2?.ToTitleCase();
                    // Drops everything up to and including the first space, e.g. "123 Main St"
                    // becomes "Main St"; with no space IndexOf gives -1, so Substring(0) keeps the
                    // whole text.
                    StreetAddress1 = StreetAddress1?.Substring(StreetAddress1.IndexOf(' ') + 1);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the page stays open with whatever properties were set
                // before the failure.
                ErrorHelper.LoggingError(ex);
            }
        }


        /// <summary>
        /// Executes the store number call command.
        /// </summary>
        private async void ExecuteStoreNumberCallCommand()
        {
            // The analytics event is sent before the popup, so it is recorded even if showing the
            // popup fails.
            FirebaseEventHelper.SendAnalytics(FirebaseEvent.SeeStoreDetails_StorePhNumberClicked);
            // Added for firebase Device Dialer Event
            HTTPStrings.PhoneNumberDeviceDialerAlert = true;
            // StorePhoneNumber is formatted by SetData, so before SetData runs the popup receives
            // null.
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new PhoneNumberDeviceDialer(StorePhoneNumber));
        }

        /// <summary>
        /// Executes the liquor number call command.
        /// </summary>
        private async void ExecuteLiquorNumberCallCommand()
        {
            // Same flow as the store call, using the liquor event and LiquorPhoneNumber, which
            // SetData fills from ChildPhone.
            FirebaseEventHelper.SendAnalytics(FirebaseEvent.SeeStoreDetails_LiquorPhNumberClicked);
            // Added for firebase Device Dialer Event
            HTTPStrings.PhoneNumberDeviceDialerAlert = true;
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new PhoneNumberDeviceDialer(LiquorPhoneNumber));
        }

        /// <summary>
        /// Executes the pharmacy store number call command.
        /// </summary>
        private async void ExecutePharmacyStoreNumberCallCommand()
        {
            // Same flow again for the pharmacy number, which SetData fills from the store's
            // Pharmacy.PharmacyPhone.
            FirebaseEventHelper.SendAnalytics(FirebaseEvent.SeeStoreDetails_PharmacyStorePhNumberClicked);
            // Added for firebase Device Dialer Event
            HTTPStrings.PhoneNumberDeviceDialerAlert = true;
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new PhoneNumberDeviceDialer(PharmacyStorePhoneNumber));
        }

        #endregion

        #region -- Command Methods --

        /// <summary>
        /// Executes the close command.
        /// </summary>
        private void ExecuteCloseCommand()
        {
            try
            {
                // The pop is started but not awaited, so the message below is sent before the page
                // has finished closing.
                Xamarin.Forms.Application.Current.MainPage.Navigation.PopModalAsync(true);

                if (IsFromMyPreferencesPage)
                {
                    // Sent only when the page was opened from the preferences flow, using the same
                    // string as both sender and message name.
                    MessagingCenter.Send<string>("MyPreferencesBackButton", "MyPreferencesBackButton");
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in clicking on back button.", "Error in clicking on back button.");
            }
        }

        /// <summary>
        /// Executes the get directions command.
        /// </summary>
        private async void ExecuteGetDirectionsCommand()
        {
            try
            {
                // Both flags are raised before the popup is pushed so they are already set when it
                // appears.
                ApplicationSettings.IsLocationServicePageOpen = true;
                HTTPStrings.MapDirectionsNativeAlert = true;
                // Destination text is address line two plus the ZIP code, e.g. "123 Main St,
                // 12345"; AddressLine1 is not used here, unlike the displayed street address.
                string destinationLocation = this.Store.Address.AddressLine2 + ", " + this.Store.Address.Zipcode;
                await PopupNavigation.Instance.PushAsync(new GetDirectionsNativeMapping(destinationLocation));

                // Added for firebase SeeStoreDetails_GetDirectionsButton Event
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.SeeStoreDetails_GetDirectionsButton);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in executing Get Directions", "Error in executing Get Directions.");
                // On failure the user sees a toast as well as the log entry.
                ConnectivityHelper.DisplayToast("Failed to get Map Directions. Please try again.");
            }
        }

        /// <summary>
        /// Setting the Pin for the map
        /// </summary>
        private async void SetMapLocation()
        {
            // Keeps the page busy while the pin is set and for two seconds after; the flag is
            // cleared only after the delay.
            IsBusySeeStoreDetailsPage = true;

            MyPosition = new Xamarin.Forms.GoogleMaps.Position(this.Store.Location.Latitude, this.Store.Location.Longitude);
            // The collection starts empty and this private method is called only from the
            // constructor, so this pin is the one reached as index 0 below.
            PinCollection.Add(new Pin()
            {
                Position = MyPosition,
                Type = PinType.Generic,
                Label = "SelectStorePage5MyStore".ProvideValue(),
            });

            // The icon is chosen by the same 14-day window as the constructor, then by whether a
            // child store exists and by the location type.
            if (!string.IsNullOrEmpty(this.Store.StoreOpenDate.ToString()))
            {
                DateTime dateTime = this.Store.StoreOpenDate;
                double NoOFDaysDiff = (dateTime - DateTime.Now).TotalDays;
                // A store opening within the window gets the opening pin regardless of its type or
                // child store.
                if (NoOFDaysDiff < _days && NoOFDaysDiff > 0)
                {
                    PinCollection[0].Icon = BitmapDescriptorFactory.FromBundle("WDOpenStorePin.png");
                }
                else if (string.IsNullOrEmpty(this.Store.ChildStore.ToString()))
                {
                    // Without a child store, the liquor pin is used only when the location type is
                    // "liquor" in any letter case; every other type gets the regular store pin.
                    if (this.Store.Location.LocationTypeDescription?.ToLower() != "liquor")
                    {
                        PinCollection[0].Icon = BitmapDescriptorFactory.FromBundle("WDStorePin.png");
                    }
                    else
                    {
                        PinCollection[0].Icon = BitmapDescriptorFactory.FromBundle("WDLiquorStorePin.png");
                    }
                }
                else
                {
                    // A store with a child store gets the liquor pin.
                    PinCollection[0].Icon = BitmapDescriptorFactory.FromBundle("WDLiquorStorePin.png");
                }
            }
            // Holds the busy state for two seconds after the pin is placed before clearing it.
            await Task.Delay(2000);
            IsBusySeeStoreDetailsPage = false;
        }

        /// <summary>
        /// Method to set all data to the respective fields.
        /// </summary>
        public async void SetData()
        {
            // On any exception the catch block fills the three phone numbers without the Int64
            // conversion and logs the error, so the phone rows still get text.
            try
            {
                // Stays empty unless a child store is found; an empty value skips the whole liquor
                // parsing block below.
                string liquorWorkingHours = string.Empty;
                if (!string.IsNullOrEmpty(this.Store.ChildStore.ToString()))
                {
                    GetMyStore storess = new GetMyStore();
                    // Looks up the linked store by the child store's text value; only its
                    // WorkingHours are used here.
                    MyStoreRoot storeResponse = await storess.GetStore(this.Store.ChildStore.ToString());

                    // A null response leaves the liquor rows hidden and liquorWorkingHours empty.
                    if (storeResponse != null)
                    {
                        IsLiquorHoursVisible = true;
                        liquorWorkingHours = storeResponse.WorkingHours;
                    }

                    if (!string.IsNullOrEmpty(this.Store.ChildPhone))
                    {
                        // Digits are converted to a number and laid out by the pattern, e.g.
                        // "5551234567" becomes "+1 (555) 123 - 4567"; non-digit text makes
                        // Convert.ToInt64 throw and sends control to the catch block.
                        LiquorPhoneNumber = "+1 " + string.Format("{0:(###) ### - ####}", Convert.ToInt64(this.Store.ChildPhone));
                    }
                }

                // Default labels are set before parsing so the rows have labels even when the hour
                // strings are missing or short; parsing replaces them only for the "MON - THU:"
                // form.
                MondayToFridayStoreWorkingHours = "StoreLocatorDetailsPage6MonToFri".ProvideValue();
                MondayToFridayPharmacyStoreWorkingHours = "StoreLocatorDetailsPage6MonToFri".ProvideValue();
                FridayToSaturdayStoreWorkingHours = "StoreLocatorDetailsPage7Saturday".ProvideValue();
                // Resets the "hours today" text so the appends below start from the label alone.
                StoreOpensToday = "MyPreferences19HoursToday".ProvideValue();
                BannerTypeHeaderText = Themes.ElveMex.BannerTxt;
                MondayToFridayLiquorStoreWorkingHours = "StoreLocatorDetailsPage6MonToFri".ProvideValue();
                FridayToSaturdayLiquorStoreWorkingHours = "StoreLocatorDetailsPage7Saturday".ProvideValue();

                //Getting the todays day like Sunday,Monday
                string dayOfWeek = DateTime.Now.DayOfWeek.ToString();

                // Copied for display; SetMapLocation reads the same value to choose the pin.
                LocationTypeDescription = this.Store.Location.LocationTypeDescription;

                // The store hours row is always shown, even when WorkingHours is null and the hour
                // properties stay unset.
                IsStoreHoursVisible = true;

                if (this.Store.WorkingHours != null)
                {
                    // A string of the form "MON - FRI: 7AM - 10PM,SAT: 8AM - 9PM,SUN: 9AM - 6PM"
                    // splits into three entries for weekdays, Saturday and Sunday.
                    string[] workingHours = this.Store.WorkingHours.Split(',');

                    if (workingHours.Length >= 1 && workingHours[0] != null)
                    {
                        // When the first entry starts with "MON - THU:", the Saturday and Sunday
                        // text is read one slot later, at [2] and [3]. The entry at [1] is read
                        // only on a Friday.
                        if (workingHours[0].Contains("MON - THU:"))
                        {
                            MondayToFridayStoreWorkingHours = "StoreLocatorDetailsPage11MonToThur".ProvideValue();
                            // Removing the prefix keeps the rest as it stands, e.g. "MON - THU:
                            // 8AM - 9PM" leaves " 8AM - 9PM" with its leading space.
                            MonToFridayStoreWorkHours = workingHours[0].Replace("MON - THU:", string.Empty);

                            // Monday to Thursday take the weekday hours; Friday is handled below
                            // and weekends by the Saturday and Sunday blocks.
                            if (dayOfWeek != DayOfWeek.Saturday.ToString() && dayOfWeek != DayOfWeek.Sunday.ToString() && dayOfWeek != DayOfWeek.Friday.ToString())
                            {
                                StoreOpensToday += MonToFridayStoreWorkHours;
                            }
                            // Friday's hours stand in the next entry, after "FRI - SAT:" or "FRI:".
                            else if (dayOfWeek == DayOfWeek.Friday.ToString() && workingHours.Length >= 2)
                            {
                                // Both prefixes are removed so either "FRI - SAT: 8AM - 10PM" or
                                // "FRI: 8AM - 10PM" leaves " 8AM - 10PM"; with only one entry
                                // nothing is appended on a Friday.
                                StoreOpensToday += workingHours[1].Replace("FRI - SAT:", string.Empty).Replace("FRI:", string.Empty);
                            }
                        }
                        else
                        {
                            // In this form Friday counts as a weekday, so Monday to Friday all
                            // append these hours.
                            MonToFridayStoreWorkHours = workingHours[0].Replace("MON - FRI:", string.Empty);

                            if (dayOfWeek != DayOfWeek.Saturday.ToString() && dayOfWeek != DayOfWeek.Sunday.ToString())
                            {
                                StoreOpensToday += MonToFridayStoreWorkHours;
                            }
                        }
                    }

                    // The required length rises with the shifted layout, to 3 entries for the "MON
                    // - THU:" form and 2 otherwise, so the Saturday index read below exists;
                    // shorter strings leave the Saturday hours unset.
                    if (workingHours.Length >= (workingHours[0].Contains("MON - THU:") ? 3 : 2) && workingHours[1] != null)
                    {
                        if (workingHours[0].Contains("MON - THU:"))
                        {
                            // The Saturday row label changes to Friday-to-Saturday for this form.
                            FridayToSaturdayStoreWorkingHours = "StoreLocatorDetailsPage12FriToSat".ProvideValue();
                            // Example: "MON - THU: 8AM - 9PM,FRI: 8AM - 10PM,SAT: 9AM - 10PM,SUN:
                            // 10AM - 6PM" gives " 9AM - 10PM" from entry 2.
                            SaturdayStoreWorkingHours = workingHours[2].Replace("SAT:", string.Empty);

                            if (dayOfWeek == DayOfWeek.Saturday.ToString())
                            {
                                StoreOpensToday += SaturdayStoreWorkingHours;
                            }
                        }
                        else
                        {
                            // In the plain form entry 1 is Saturday, e.g. "SAT: 8AM - 9PM" leaves
                            // " 8AM - 9PM".
                            SaturdayStoreWorkingHours = workingHours[1].Replace("SAT:", string.Empty);

                            if (dayOfWeek == DayOfWeek.Saturday.ToString())
                            {
                                StoreOpensToday += SaturdayStoreWorkingHours;
                            }
                        }
                    }

                    // Sunday needs 4 entries in the "MON - THU:" form and 3 otherwise; a
                    // three-entry "MON - THU:" string therefore leaves the Sunday hours unset.
                    if (workingHours.Length >= (workingHours[0].Contains("MON - THU:") ? 4 : 3) && workingHours[2] != null)
                    {
                        if (workingHours[0].Contains("MON - THU:"))
                        {
                            // With the four-entry example above this reads entry 3 and leaves "
                            // 10AM - 6PM".
                            SundayStoreWorkingHours = workingHours[3].Replace("SUN:", string.Empty);

                            if (dayOfWeek == DayOfWeek.Sunday.ToString())
                            {
                                StoreOpensToday += SundayStoreWorkingHours;
                            }
                        }
                        else
                        {
                            // In the plain form entry 2 is Sunday.
                            SundayStoreWorkingHours = workingHours[2].Replace("SUN:", string.Empty);

                            if (dayOfWeek == DayOfWeek.Sunday.ToString())
                            {
                                StoreOpensToday += SundayStoreWorkingHours;
                            }
                        }
                    }
                }

                // Liquor hours come from the child store fetched above and are parsed exactly like
                // the store hours, writing to the liquor properties and appending to the same
                // StoreOpensToday text.
                if (!string.IsNullOrEmpty(liquorWorkingHours))
                {
                    // The same layouts apply: three entries starting "MON - FRI:", or four
                    // starting "MON - THU:" with Friday as entry 1.
                    string[] liquorWorkingHoursArray = liquorWorkingHours.Split(',');

                    if (liquorWorkingHoursArray.Length >= 1 && liquorWorkingHoursArray[0] != null)
                    {
                        // In the "MON - THU:" form Friday's liquor hours come from entry 1, as
                        // they do for the store hours.
                        if (liquorWorkingHoursArray[0].Contains("MON - THU:"))
                        {
                            MondayToFridayLiquorStoreWorkingHours = "StoreLocatorDetailsPage11MonToThur".ProvideValue();
                            MonToFridayLiquorStoreWorkHours = liquorWorkingHoursArray[0].Replace("MON - THU:", string.Empty);

                            if (dayOfWeek != DayOfWeek.Saturday.ToString() && dayOfWeek != DayOfWeek.Sunday.ToString() && dayOfWeek != DayOfWeek.Friday.ToString())
                            {
                                StoreOpensToday += MonToFridayLiquorStoreWorkHours;
                            }
                            else if (dayOfWeek == DayOfWeek.Friday.ToString() && liquorWorkingHoursArray.Length >= 2)
                            {
                                StoreOpensToday += liquorWorkingHoursArray[1].Replace("FRI - SAT:", string.Empty).Replace("FRI:", string.Empty);
                            }
                        }
                        else
                        {
                            MonToFridayLiquorStoreWorkHours = liquorWorkingHoursArray[0].Replace("MON - FRI:", string.Empty);

                            if (dayOfWeek != DayOfWeek.Saturday.ToString() && dayOfWeek != DayOfWeek.Sunday.ToString())
                            {
                                StoreOpensToday += MonToFridayLiquorStoreWorkHours;
                            }
                        }
                    }

                    // Same length threshold as the store Saturday block: 3 entries for the shifted
                    // form, 2 otherwise.
                    if (liquorWorkingHoursArray.Length >= (liquorWorkingHoursArray[0].Contains("MON - THU:") ? 3 : 2) && liquorWorkingHoursArray[1] != null)
                    {
                        if (liquorWorkingHoursArray[0].Contains("MON - THU:"))
                        {
                            FridayToSaturdayLiquorStoreWorkingHours = "StoreLocatorDetailsPage12FriToSat".ProvideValue();
                            SaturdayLiquorStoreWorkingHours = liquorWorkingHoursArray[2].Replace("SAT:", string.Empty);

                            if (dayOfWeek == DayOfWeek.Saturday.ToString())
                            {
                                StoreOpensToday += SaturdayLiquorStoreWorkingHours;
                            }
                        }
                        else
                        {
                            SaturdayLiquorStoreWorkingHours = liquorWorkingHoursArray[1].Replace("SAT:", string.Empty);

                            if (dayOfWeek == DayOfWeek.Saturday.ToString())
                            {
                                StoreOpensToday += SaturdayLiquorStoreWorkingHours;
                            }
                        }
                    }

                    // Same length threshold as the store Sunday block: 4 entries for the shifted
                    // form, 3 otherwise.
                    if (liquorWorkingHoursArray.Length >= (liquorWorkingHoursArray[0].Contains("MON - THU:") ? 4 : 3) && liquorWorkingHoursArray[2] != null)
                    {
                        if (liquorWorkingHoursArray[0].Contains("MON - THU:"))
                        {
                            SundayLiquorStoreWorkingHours = liquorWorkingHoursArray[3].Replace("SUN:", string.Empty);

                            if (dayOfWeek == DayOfWeek.Sunday.ToString())
                            {
                                StoreOpensToday += SundayLiquorStoreWorkingHours;
                            }
                        }
                        else
                        {
                            SundayLiquorStoreWorkingHours = liquorWorkingHoursArray[2].Replace("SUN:", string.Empty);

                            if (dayOfWeek == DayOfWeek.Sunday.ToString())
                            {
                                StoreOpensToday += SundayLiquorStoreWorkingHours;
                            }
                        }
                    }
                }

                // Pharmacy hours are optional; when present they show their own section but are
                // never added to StoreOpensToday.
                if (!string.IsNullOrEmpty(this.Store.PharmacyHours))
                {
                    IsPharmacyHoursVisible = true;

                    // Split and read with the same two layouts as the store hours.
                    string[] pharmacyHours = this.Store.PharmacyHours.Split(',');

                    if (pharmacyHours.Length >= 1 && pharmacyHours[0] != null)
                    {
                        if (pharmacyHours[0].Contains("MON - THU:"))
                        {
                            MondayToFridayPharmacyStoreWorkingHours = "StoreLocatorDetailsPage11MonToThur".ProvideValue();
                            MonToFridayPharmacyWorkHours = pharmacyHours[0].Replace("MON - THU:", string.Empty);
                        }
                        else
                        {
                            MonToFridayPharmacyWorkHours = pharmacyHours[0].Replace("MON - FRI:", string.Empty);
                        }
                    }

                    // Saturday pharmacy hours come from entry 2 in the "MON - THU:" form and entry
                    // 1 otherwise, provided the string is long enough.
                    if (pharmacyHours.Length >= (pharmacyHours[0].Contains("MON - THU:") ? 3 : 2) && pharmacyHours[1] != null)
                    {
                        if (pharmacyHours[0].Contains("MON - THU:"))
                        {
                            SaturdayPharmacyStoreWorkingHours = pharmacyHours[2].Replace("SAT:", string.Empty);
                        }
                        else
                        {
                            SaturdayPharmacyStoreWorkingHours = pharmacyHours[1].Replace("SAT:", string.Empty);
                        }
                    }

                    // Sunday pharmacy hours come from entry 3 in the "MON - THU:" form and entry 2
                    // otherwise.
                    if (pharmacyHours.Length >= (pharmacyHours[0].Contains("MON - THU:") ? 4 : 3) && pharmacyHours[2] != null)
                    {
                        if (pharmacyHours[0].Contains("MON - THU:"))
                        {
                            SundayPharmacyStoreWorkingHours = pharmacyHours[3].Replace("SUN:", string.Empty);
                        }
                        else
                        {
                            SundayPharmacyStoreWorkingHours = pharmacyHours[2].Replace("SUN:", string.Empty);
                        }
                    }
                }
                else
                {
                    // An empty or missing pharmacy string hides the pharmacy section.
                    IsPharmacyHoursVisible = false;
                }

                if (this.Store.Phone != null)
                {
                    // Same "+1 (###) ### - ####" layout as the liquor number; a value
                    // Convert.ToInt64 cannot read sends control to the catch block.
                    StorePhoneNumber = "+1 " + string.Format("{0:(###) ### - ####}", Convert.ToInt64(this.Store.Phone));
                }

                // Reading Pharmacy.PharmacyPhone requires the store's Pharmacy object to be
                // present.
                if (!string.IsNullOrEmpty(this.Store.Pharmacy.PharmacyPhone))
                {
                    PharmacyStorePhoneNumber = "+1 " + string.Format("{0:(###) ### - ####}", Convert.ToInt64(this.Store.Pharmacy.PharmacyPhone));
                }

                // Sets the liquor number again whether or not a child store was found, so a store
                // with only ChildPhone still gets a liquor number.
                if (!string.IsNullOrEmpty(this.Store.ChildPhone))
                {
                    LiquorPhoneNumber = "+1 " + string.Format("{0:(###) ### - ####}", Convert.ToInt64(this.Store.ChildPhone));
                }
            }
            catch (Exception ex)
            {
                // Passes the values without the Int64 conversion; for string values the numeric
                // pattern does not apply, so the raw text follows "+1 ".
                if (this.Store.Pharmacy.PharmacyPhone != null)
                {
                    PharmacyStorePhoneNumber = "+1 " + string.Format("{0:(###) ### - ####}", this.Store.Pharmacy.PharmacyPhone);
                }

                if (this.Store.Phone != null)
                {
                    StorePhoneNumber = "+1 " + string.Format("{0:(###) ### - ####}", this.Store.Phone);
                }

                if (this.Store.ChildPhone != null)
                {
                    LiquorPhoneNumber = "+1 " + string.Format("{0:(###) ### - ####}", this.Store.ChildPhone);
                }

                // Logged after the fallbacks, so the phone rows are filled before the error is
                // recorded.
                ErrorHelper.LoggingError(ex, "Error in setting store data.", "Error in setting store data.");
            }
        }

        /// <summary>
        /// All command properties are assigned in the constructor and stay null if setup fails
        /// before their assignment.
        /// </summary>
        public ICommand GetDirectionsCommand { get; private set; }

        public ICommand PharmacyStoreNumberCallCommand { get; private set; }

        public ICommand StoreNumberCallCommand { get; private set; }

        public ICommand LiquorNumberCallCommand { get; private set; }

        /// <summary>
        /// Pops the modal page and, when opened from the preferences flow, notifies listeners
        /// through MessagingCenter.
        /// </summary>
        public ICommand BackCommand { get; private set; }
        #endregion
    }
}
