/*
 * Drives an edit form for the personal details of the customer cached as JSON in
 * ApplicationSettings.EnrollmentCustomerInfo. InitPersonalInfo loads that JSON into bindable
 * properties and into matching *Stored baseline fields, so EnableSave, which compares the two
 * sets, starts false until the user edits something. The Valid* flags are set from outside this
 * class and, together with EnableSave, gate the save command. ExecuteSaveButtonClickCommand checks
 * the date of birth, checks a changed phone or email through the enrollment helper, and posts the
 * request. On success it writes the result back to ApplicationSettings and resets the baseline,
 * then tells other screens through MessagingCenter.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using SELLEZO.Constants;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.AccountSettings;
using SELLEZO.Models.JALVIRIO;
using static SELLEZO.Services.OffersServices;
using SELLEZO.Settings;
using SELLEZO.Views.Profile;
using System.Globalization;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SELLEZO.ViewModels.Profile
{
    public class ChangePersonalInfoViewModel : BaseViewModel
    {
        #region properties
        /// <summary>
        /// Map used in both directions: on load a stored state key is swapped for its value, and on
        /// save the shown value is swapped back to its key.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> stateNames = SELLEZO.Constants.ListConstants.GetStates();
        public ICommand SaveButtonClick { get; private set; }
        /// <summary>
        /// Baseline opt-in value as loaded or last saved. The public AlcoholPromoOptInStatus holds
        /// the user's current choice, and EnableSave and the save flow compare the two.
        /// </summary>
        private bool alcoholPromoOptInStatus;
        #region changePersonalInfo properties
        private string _headerLabel;
        public string HeaderLabel
        {
            get
            {
                return _headerLabel;
            }
            set
            {
                SetProperty(ref _headerLabel, value);
            }
        }
        /// <summary>
        /// Set to false at the start of InitPersonalInfo and to true only once customer data has
        /// loaded without an exception.
        /// </summary>
        public bool isKeyboardAllowed;
        /// <summary>
        /// Each *Stored field holds the value last loaded or saved. EnableSave compares the bound
        /// property against it.
        /// </summary>
        private string firstNameStored = string.Empty;
        private string _firstName;
        /// <summary>
        /// Like the other editable fields, its setter also raises EnableSave, so the save button
        /// state follows every keystroke.
        /// </summary>
        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                _firstName = value;
                NotifyPropertyChanged(nameof(FirstName));
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }

        /// <summary>
        /// The Valid* flags are not computed here; they are only read by the save command, which
        /// refuses to save while any one of them is false.
        /// </summary>
        private bool _validFirstName;
        public bool ValidFirstName
        {
            get
            {
                return _validFirstName;
            }
            set
            {
                _validFirstName = value;
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }
        private string lastNameStored = string.Empty;
        private string _lastName;
        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                _lastName = value;
                NotifyPropertyChanged(nameof(LastName));
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }

        private bool _validLastName;
        public bool ValidLastName
        {
            get
            {
                return _validLastName;
            }
            set
            {
                _validLastName = value;
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }
        private string emailStored = string.Empty;
        private string _email;
        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
                NotifyPropertyChanged(nameof(Email));
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }

        private bool _validEmail;
        public bool ValidEmail
        {
            get
            {
                return _validEmail;
            }
            set
            {
                _validEmail = value;
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }
        private string phonenoStored = string.Empty;
        private string _phone;
        public string Phone
        {
            get
            {
                return _phone;
            }
            set
            {
                _phone = value;
                NotifyPropertyChanged(nameof(Phone));
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }

        private bool _validMobile;
        public bool ValidMobile
        {
            get
            {
                return _validMobile;
            }
            set
            {
                _validMobile = value;
                // Unlike the other Valid* setters, this one also raises its own change, so the
                // view can react to the mobile check directly.
                NotifyPropertyChanged(nameof(ValidMobile));
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }

        /// <summary>
        /// Day, month and year are separate strings. On load they are zero-padded to two digits for
        /// day and month, for example "07".
        /// </summary>
        private string _dobDay;
        public string DobDay
        {
            get
            {
                return _dobDay;
            }
            set
            {
                _dobDay = value;
                NotifyPropertyChanged(nameof(DobDay));
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }
        private string _dobMonth;
        public string DobMonth
        {
            get
            {
                return _dobMonth;
            }
            set
            {
                _dobMonth = value;
                NotifyPropertyChanged(nameof(DobMonth));
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }
        private string _dobYear;
        public string DobYear
        {
            get
            {
                return _dobYear;
            }
            set
            {
                _dobYear = value;
                NotifyPropertyChanged(nameof(DobYear));
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }

        private bool _IsWrongDay;
        /// <summary>
        /// Each IsWrong* setter recomputes IsWrongDob through SetIsWrongdobValue, so the combined
        /// flag never needs to be set by hand.
        /// </summary>
        public bool IsWrongDay
        {
            get
            {
                return _IsWrongDay;
            }
            set
            {
                SetProperty(ref _IsWrongDay, value);
                NotifyPropertyChanged(nameof(EnableSave));
                NotifyPropertyChanged(nameof(IsWrongDob));
                SetIsWrongdobValue();
            }
        }

        private bool _IsWrongMonth;
        public bool IsWrongMonth
        {
            get
            {
                return _IsWrongMonth;
            }
            set
            {
                SetProperty(ref _IsWrongMonth, value);
                NotifyPropertyChanged(nameof(EnableSave));
                NotifyPropertyChanged(nameof(IsWrongDob));
                SetIsWrongdobValue();
            }
        }

        private bool _IsWrongYear;
        public bool IsWrongYear
        {
            get
            {
                return _IsWrongYear;
            }
            set
            {
                // This setter does not raise IsWrongDob itself, but SetIsWrongdobValue assigns
                // IsWrongDob, and that setter raises the change.
                SetProperty(ref _IsWrongYear, value);
                NotifyPropertyChanged(nameof(EnableSave));
                SetIsWrongdobValue();
            }
        }

        private bool _IsWrongDob;
        public bool IsWrongDob
        {
            get
            {
                return _IsWrongDob;
            }
            set
            {
                _IsWrongDob = value;
                NotifyPropertyChanged(nameof(IsWrongDob));
            }
        }

        /// <summary>
        /// Any missing date part marks the whole date wrong and hides the alcohol opt-in, because
        /// age cannot be checked. Clearing all three flags only clears IsWrongDob and does not show
        /// the opt-in again.
        /// </summary>
        public void SetIsWrongdobValue()
        {
            if (IsWrongDay || IsWrongMonth || IsWrongYear)
            {
                IsWrongDob = true;
                ShowAlcoholPromoView = false;
            }
            else
            {
                IsWrongDob = false;
            }
        }
        /// <summary>
        /// Holds the "MM/dd/yyyy" date chosen by the save command. SavePersonelInfo parses it back
        /// with that exact format.
        /// </summary>
        private string Birthdate = string.Empty;
        private string addressStored = string.Empty;
        private string _address;
        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
                NotifyPropertyChanged(nameof(Address));
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }
        private string floorStored = string.Empty;
        private string _floor;
        public string Floor
        {
            get
            {
                return _floor;
            }
            set
            {
                _floor = value;
                NotifyPropertyChanged(nameof(Floor));
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }
        private string cityStored = string.Empty;
        private string _city;
        public string City
        {
            get
            {
                return _city;
            }
            set
            {
                _city = value;
                NotifyPropertyChanged(nameof(City));
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }

        private bool _validCity;
        public bool ValidCity
        {
            get
            {
                return _validCity;
            }
            set
            {
                _validCity = value;
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }
        private string stateStored = string.Empty;
        private string _state;
        public string State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
                NotifyPropertyChanged(nameof(State));
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }
        private string zipcodeStored = string.Empty;
        private string _zipcode;
        public string ZipCode
        {
            get
            {
                return _zipcode;
            }
            set
            {
                _zipcode = value;
                NotifyPropertyChanged(nameof(ZipCode));
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }

        private bool _validZip;
        public bool ValidZip
        {
            get
            {
                return _validZip;
            }
            set
            {
                _validZip = value;
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }

        /// <summary>
        /// Current opt-in choice bound to the view; compare with the baseline field
        /// alcoholPromoOptInStatus.
        /// </summary>
        private bool _alcoholPromoOptInStatus;

        public bool AlcoholPromoOptInStatus
        {
            get
            {
                return _alcoholPromoOptInStatus;
            }
            set
            {
                _alcoholPromoOptInStatus = value;
                NotifyPropertyChanged(nameof(AlcoholPromoOptInStatus));
                NotifyPropertyChanged(nameof(EnableSave));
            }
        }

        bool showAlcoholPromoView;

        /// <summary>
        /// Set to true only by the age check in InitPersonalInfo. SetIsWrongdobValue hides it
        /// whenever a date part is flagged wrong.
        /// </summary>
        public bool ShowAlcoholPromoView
        {
            get
            {
                return showAlcoholPromoView;
            }
            set
            {
                showAlcoholPromoView = value;
                NotifyPropertyChanged(nameof(ShowAlcoholPromoView));

            }
        }

        bool showAlcoholEmptyDOBDefaulText;

        /// <summary>
        /// Set true on load when the stored birth year is 1901, alongside making the date editable
        /// and optional.
        /// </summary>
        public bool ShowAlcoholEmptyDOBDefaultText
        {
            get
            {
                return showAlcoholEmptyDOBDefaulText;
            }
            set
            {
                showAlcoholEmptyDOBDefaulText = value;
                NotifyPropertyChanged(nameof(ShowAlcoholEmptyDOBDefaultText));

            }
        }

        private string dobMonthStored = string.Empty;
        private string dobDayStored = string.Empty;
        private string dobYearStored = string.Empty;

        /// <summary>
        /// True when a real birth year was loaded, so the date cannot be edited; false when the
        /// year is 1901.
        /// </summary>
        bool _isDOBReadonly;

        public bool IsDOBReadonly
        {
            get
            {
                return _isDOBReadonly;
            }
            set
            {
                SetProperty(ref _isDOBReadonly, value);
            }
        }

        bool _isDOBOptional;

        public bool IsDOBOptional
        {
            get
            {
                return _isDOBOptional;
            }
            set
            {
                SetProperty(ref _isDOBOptional, value);
            }
        }

        /// <summary>
        /// Guards the save command against re-entry; the finally block in
        /// ExecuteSaveButtonClickCommand always clears it.
        /// </summary>
        bool _isChangePersonalInfoPageBusy;
        public bool IsChangePersonalInfoPageBusy
        {
            get
            {
                return _isChangePersonalInfoPageBusy;
            }
            set
            {
                SetProperty(ref _isChangePersonalInfoPageBusy, value);
            }
        }

        bool _isPersonalInfoVisible;
        public bool IsPersonalInfoVisible
        {
            get
            {
                return _isPersonalInfoVisible;
            }
            set
            {
                _isPersonalInfoVisible = value;
                NotifyPropertyChanged(nameof(IsPersonalInfoVisible));
            }
        }

        /// <summary>
        /// The value is true when any field differs from its baseline. Text fields treat null and
        /// "" as equal: a stored null FirstName and a typed "" count as unchanged, but "Ann"
        /// against "Anne" enables saving. Date parts and the opt-in are compared directly.
        /// </summary>
        public bool EnableSave
        {
            get
            {
                return
                    ((firstNameStored != null ? firstNameStored : "") != (FirstName != null ? FirstName : "")) ||
                    ((lastNameStored != null ? lastNameStored : "") != (LastName != null ? LastName : "")) ||
                    ((Email != null ? Email : "") != (emailStored != null ? emailStored : "")) ||
                    ((Phone != null ? Phone : "") != (phonenoStored != null ? phonenoStored : "")) ||
                    ((Address != null ? Address : "") != (addressStored != null ? addressStored : "")) ||
                    ((Floor != null ? Floor : "") != (floorStored != null ? floorStored : "")) ||
                    ((cityStored != null ? cityStored : "") != (City != null ? City : "")) ||
                    ((State != null ? State : "") != (stateStored != null ? stateStored : "")) ||
                    ((ZipCode != null ? ZipCode : "") != (zipcodeStored != null ? zipcodeStored : "")) ||
                    AlcoholPromoOptInStatus != alcoholPromoOptInStatus ||
                    (DobMonth != dobMonthStored) ||
                    (DobDay != dobDayStored) ||
                    (DobYear != dobYearStored);

            }
        }

        bool _setIsInvalid;
        /// <summary>
        /// Set true when the save command stops on a failed Valid* flag or with nothing changed. It
        /// is reset to false at the start of every save attempt.
        /// </summary>
        public bool SetIsInvalid
        {
            get
            {
                return _setIsInvalid;
            }
            set
            {
                _setIsInvalid = value;
                NotifyPropertyChanged(nameof(SetIsInvalid));
            }
        }
        private bool _showPersonalInfo;
        public bool ShowPersonalInfo
        {
            get
            {
                return _showPersonalInfo;
            }
            set
            {
                _showPersonalInfo = value;
                NotifyPropertyChanged(nameof(ShowPersonalInfo));
            }
        }

        List<string> _stateList;

        public List<string> StateList
        {
            get
            {
                return _stateList;
            }
            set
            {
                _stateList = value;
                NotifyPropertyChanged(nameof(StateList ));

            }
        }

        #endregion
        #endregion
        /// <summary>
        /// The async command wraps ExecuteSaveButtonClickCommand. Exceptions are handled inside
        /// that method, so the lambda does not catch them.
        /// </summary>
        public ChangePersonalInfoViewModel()
        {
            SaveButtonClick = new Command(async () => await ExecuteSaveButtonClickCommand());
        }


        /// <summary>
        /// Each field is assigned as Property = stored = value, so the form and the baseline start
        /// out equal and EnableSave is false. An exception anywhere in the outer try is logged, and
        /// every field after the failing one is left as it was.
        /// </summary>
        public void InitPersonalInfo()
        {
            // Clears stale date errors from an earlier session before the date parts are reloaded.
            IsWrongDay = IsWrongMonth = IsWrongYear = false;
            isKeyboardAllowed = false;
            // Missing and null JSON members are skipped, so absent fields keep their default
            // values instead of failing the parse.
            var settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };
            try
            {
                GetCustomerResponseV3 customer = JsonConvert.DeserializeObject<GetCustomerResponseV3>(ApplicationSettings.EnrollmentCustomerInfo, settings);
                if (customer != null && customer.Customer != null)
                {
                    FirstName = firstNameStored = customer.Customer.FirstName;
                    LastName = lastNameStored = customer.Customer.LastName;
                    Email = emailStored = customer.Customer.EmailAddress;
                    // The number is parsed as Int64 and formatted into groups, for example
                    // 5551234567 becomes "555-123-4567". Leading zeros are lost in the parse, so
                    // 0123456789 becomes "12-345-6789".
                    Phone = phonenoStored = string.Format("{0:###-###-####}", Convert.ToInt64(customer.Customer.MobilePhone));

                    // The baseline opt-in comes from CustomerInfoHelper, not from the deserialized
                    // customer, and the bound property is then copied from it.
                    alcoholPromoOptInStatus = CustomerInfoHelper.Instance.IsAlcoholPromoEligible();
                    AlcoholPromoOptInStatus = alcoholPromoOptInStatus;

                    DateTime birthDate;
                    if (!string.IsNullOrEmpty(ApplicationSettings.CustomerBirthDate))
                    {
                        // The cached birth date is parsed with the invariant culture before the
                        // split. A parse failure here is outside the inner try, so the outer catch
                        // handles it and the address fields are not loaded.
                        birthDate = Convert.ToDateTime(ApplicationSettings.CustomerBirthDate, CultureInfo.InvariantCulture);
                        try
                        {
                            var date = ApplicationSettings.CustomerBirthDate;
                            // The date is split on '/' and read as month, then day, then year. For
                            // example "3/7/1990" gives "03", "07" and "1990".
                            string[] dateSplit = date.Split('/');

                            int intMonth = Convert.ToInt32(dateSplit[0]);
                            if (intMonth < 10)
                            {
                                DobMonth = dobMonthStored = "0" + intMonth.ToString();
                            }
                            else
                            {
                                DobMonth = dobMonthStored = intMonth.ToString();
                            }


                            int intDay = Convert.ToInt32(dateSplit[1]);
                            if (intDay < 10)
                            {
                                DobDay = dobDayStored = "0" + intDay.ToString();
                            }
                            else
                            {
                                DobDay = dobDayStored = intDay.ToString();
                            }

                            // The year part is used exactly as written, without padding or a range
                            // check.
                            DobYear = dobYearStored = dateSplit[2];

                        }
                        catch (Exception ex)
                        {
                            // When the string has too few parts or a non-numeric part, the parsed
                            // DateTime is used instead to fill all three parts.
                            ErrorHelper.LoggingError(ex, "", "", "", "InitPersonalInfo", false);
                            DobMonth = dobMonthStored = birthDate.ToString("MM");
                            DobDay = dobDayStored = birthDate.ToString("dd");
                            DobYear = dobYearStored = birthDate.Year.ToString();
                        }
                    }
                    else
                    {
                        // Used when no birth date is cached in settings: the date comes from the
                        // deserialized customer record.
                        birthDate = customer.Customer.BirthDate;
                        DobMonth = dobMonthStored = birthDate.ToString("MM");
                        DobDay = dobDayStored = birthDate.ToString("dd");
                        DobYear = dobYearStored = birthDate.Year.ToString();
                    }

                    // A stored year of 1901 makes the date optional and editable. Any other year
                    // locks the date fields.
                    if (DobYear == "1901")
                    {
                        IsDOBOptional = true;
                        IsDOBReadonly = false;
                        ShowAlcoholEmptyDOBDefaultText = true;
                    }
                    else
                    {
                        IsDOBReadonly = true;
                        IsDOBOptional = false;
                        ShowAlcoholEmptyDOBDefaultText = false;
                    }
                    // Age is checked only for a four-digit numeric year from 1900 up to the
                    // current year. Outside that range ShowAlcoholPromoView keeps its previous
                    // value.
                    if (DobYear.Length == 4 && Utility.IsDigit(DobYear) && ConvertTo.Int16(DobYear) >= 1900)
                    {
                        if (ConvertTo.Int16(DobYear) <= DateTime.Now.Year)
                        {
                            // Adding 21 years gives the 21st birthday. Born 03/07/2000, that is
                            // 03/07/2021, which is on or before today, so the opt-in is shown.
                            DateTime twentyOneBirthDate = birthDate.AddYears(21);

                            // Completed 21 years old - Enable AlcoholPromoOptIn view
                            if (twentyOneBirthDate <= DateTime.Now)
                            {
                                ShowAlcoholPromoView = true;
                            }
                            else
                            {
                                ShowAlcoholPromoView = false;
                            }

                            // Year 1901 passes the range check above, so it is hidden here
                            // explicitly, after the age comparison.
                            if (ConvertTo.Int16(DobYear) == 1901)
                            {
                                ShowAlcoholPromoView = false;
                            }
                        }
                    }
                    // Only the first address in the list is shown and edited; the save sends a
                    // single-address list back.
                    if (customer.Customer.CustomerAddress != null && customer.Customer.CustomerAddress.Count > 0)
                    {
                        Address = addressStored = customer.Customer.CustomerAddress.FirstOrDefault().AddressLine1;
                        Floor = floorStored = customer.Customer.CustomerAddress.FirstOrDefault().AddressLine2;
                        City = cityStored = customer.Customer.CustomerAddress.FirstOrDefault().City;
                        var state = customer.Customer.CustomerAddress.FirstOrDefault().State;
                        // A state found as a key in stateNames is shown as its mapped value.
                        // Otherwise the raw state, possibly null, is shown.
                        if (state != null  && stateNames.ContainsKey(state))
                        {
                            State = stateStored = stateNames[state]; 
                        }
                        else
                        {
                            State = stateStored = customer.Customer.CustomerAddress.FirstOrDefault().State;

                        }
                        ZipCode = zipcodeStored = customer.Customer.CustomerAddress.FirstOrDefault().PostalCode;
                    }
                    else
                    {
                        // With no address, fields and baselines are set to null. EnableSave treats
                        // null as "", so empty input still counts as unchanged.
                        Address = addressStored = null;
                        Floor = floorStored = null;
                        City = cityStored = null;
                        State = stateStored = null;
                        ZipCode = zipcodeStored = null;
                    }
                    isKeyboardAllowed = true;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "InitPersonalInfo", false);
            }
        }

        /// <summary>
        /// Text fields become null when their baseline is non-null and "" when it is null. For
        /// example, a stored "Ann" gives FirstName null, and a stored null gives "". The date parts
        /// test their own current value instead of a baseline. The baselines are left unchanged, so
        /// EnableSave becomes true if any stored value was non-empty.
        /// </summary>
        public void ClearInputFields()
        {
            FirstName = firstNameStored != null ? null : string.Empty;
            LastName = lastNameStored != null ? null : string.Empty;
            Email = emailStored != null ? null : string.Empty;
            Phone = phonenoStored != null ? null : string.Empty;
            Address = addressStored != null ? null : string.Empty;
            Floor = floorStored != null ? null : string.Empty;
            City = cityStored != null ? null : string.Empty;
            State = stateStored != null ? null : string.Empty;
            ZipCode = zipcodeStored != null ? null : string.Empty;
            DobMonth = DobMonth != null ? null : string.Empty;
            DobDay = DobDay != null ? null : string.Empty;
            DobYear = DobYear != null ? null : string.Empty;
        }
        /// <summary>
        /// Steps run in order: re-entry guard, Valid* and EnableSave check, date of birth rules,
        /// phone and email checks, service call, then local updates. Any early return still clears
        /// the busy flag through finally.
        /// </summary>
        async Task ExecuteSaveButtonClickCommand()
        {
            try
            {
                SetIsInvalid = false;
                if (IsChangePersonalInfoPageBusy)
                    return;
                // Saving is refused both when a field is invalid and when nothing differs from the
                // baseline. In both cases SetIsInvalid is raised.
                if (!ValidEmail || !ValidFirstName || !ValidLastName || !ValidCity || !ValidMobile || !ValidZip || !EnableSave)
                {
                    SetIsInvalid = true;
                    return;
                }
                // When all three date parts are empty, 01/01/1901 is sent as the birth date and
                // all date error flags are cleared.
                if (string.IsNullOrEmpty(DobDay) && string.IsNullOrEmpty(DobMonth) && string.IsNullOrEmpty(DobYear))
                {
                    Birthdate = "01/01/1901";
                    IsWrongDay = IsWrongMonth = IsWrongYear = IsWrongDob = false;
                }
                else if (!string.IsNullOrEmpty(DobDay) && !string.IsNullOrEmpty(DobMonth) && !string.IsNullOrEmpty(DobYear))
                {
                    // The date is built as month/day/year from the raw parts.
                    // Utility.ValidateBirthDay decides whether it is accepted; when it is not, a
                    // toast is shown and nothing is saved.
                    var date = string.Format("{0}/{1}/{2}", DobMonth, DobDay, DobYear);
                    if (string.IsNullOrEmpty(date))
                        date = "01/01/1901";
                    if (Utility.ValidateBirthDay(date))
                        Birthdate = date;
                    else
                    {
                        AppLogging.Toast(TranslateExtension.ProvideValue("EnrollmentErrorMessage10"), true);
                        return;
                    }
                }
                else
                {
                    // Only the first missing part, in day, month, year order, is flagged. With day
                    // and year both empty, only IsWrongDay becomes true.
                    if (string.IsNullOrEmpty(DobDay))
                        IsWrongDay = true;
                    else if (string.IsNullOrEmpty(DobMonth))
                        IsWrongMonth = true;
                    else if (string.IsNullOrEmpty(DobYear))
                        IsWrongYear = true;
                    if (IsWrongDay || IsWrongMonth || IsWrongYear)
                    {
                        IsWrongDob = true;
                        return;
                    }
                }
                // The busy flag is set only after the synchronous checks, so a failed validation
                // never shows the page as busy.
                IsChangePersonalInfoPageBusy = true;

                // A helper result of false stops the save without a message from this method. The
                // helper is only called when the value differs from the baseline.
                if (Phone != phonenoStored)
                {
                    var doesMobileExist = await EnrollmentLoginHelper.IsUserPhoneExists(Phone);
                    if (!doesMobileExist)
                    {
                        IsChangePersonalInfoPageBusy = false;
                        return;
                    }
                }

                if (Email != emailStored)
                {
                    var doesEmailExists = await EnrollmentLoginHelper.IsUserEmailExists(Email);
                    if (!doesEmailExists)
                    {
                        IsChangePersonalInfoPageBusy = false;
                        return;
                    }
                }

                AccountSettingsServices accountSettingsServices = new AccountSettingsServices();
                // The request is a loose dictionary of field names to values. The phone is passed
                // through Utility.GetPhoneNumber rather than sent in its dashed display form.
                var request = new System.Collections.Generic.Dictionary<string, object>();
                request.Add("FirstName", FirstName);
                request.Add("LastName", LastName);
                request.Add("EmailAddress", Email);
                request.Add("MobilePhone", Utility.GetPhoneNumber(Phone));
                request.Add("MemberId", CustomerInfoHelper.Instance.GetCustomerMemberId());
                request.Add("LastUpdateSource", "Mobile");
                request.Add("LastUpdateDate", DateTime.Now.ToString());
                request.Add("BirthDate", Birthdate);
                request.Add("AlcoholPromoOptInStatus", AlcoholPromoOptInStatus);
                CustomerAddress address = new CustomerAddress();
                address.AddressLine1 = Address;
                address.AddressLine2 = Floor;
                address.City = City;
                // A shown value that matches a value in stateNames is sent as that value's key.
                // Anything else is sent as typed.
                if (stateNames.ContainsValue(State))
                {
                    address.State = stateNames.FirstOrDefault(x => x.Value == State).Key;
                }
                else
                {
                    address.State = State;
                }
                address.PostalCode = ZipCode;
                address.lastUpdateDate = DateTime.Now;
                address.lastUpdateSource = "Mobile";
                request.Add("CustomerAddress", new List<CustomerAddress> { address });
                var response = await accountSettingsServices.SaveMobileCustomerInfo(request);
                // A null response and a response whose IsSuccess is false both take the failure
                // toast path.
                if (response != null && response.IsSuccess)
                {
                    // The local cache is updated from the bound properties first. The settings
                    // birth date is then overwritten from the date the service returns, written as
                    // MM/dd/yyyy.
                    SavePersonelInfo(address);
                    ApplicationSettings.CustomerBirthDate = response.Customer.BirthDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                    // These comparisons must run before ResetStoredInfo, which copies the current
                    // values into the baselines and would make them equal.
                    if (AlcoholPromoOptInStatus != alcoholPromoOptInStatus)
                    {
                        MessagingCenter.Send<string>("Refresh", "UpdateAlcoholStatus");
                    }

                    if (FirstName != firstNameStored)
                    {
                        MessagingCenter.Send<BaseViewModel>(this, "ChangeFirstName");
                    }
                    ResetStoredInfo();
                    AppLogging.SuccessToast(TranslateExtension.ProvideValue("ChangePersonalInfoSuccessToast"));
                    NotifyPropertyChanged(nameof(EnableSave));
                    // The two-second wait keeps this view shown before it is hidden and the
                    // personal info view is asked to refresh. The busy flag stays set during the
                    // wait.
                    await Task.Delay(2000);
                    ShowPersonalInfo = false;
                    MessagingCenter.Send<BaseViewModel>(this, "ExecutePersonalInfo");
                    IsChangePersonalInfoPageBusy = false;
                    return;
                }
                else
                {
                    AppLogging.FailureToast("Failed to update personal Information. Please try again.");
                    return;

                }

            }
            catch (Exception ex)
            {
                // Exceptions from the checks, the service call or the messaging are logged only;
                // no failure toast is shown on this path.
                ErrorHelper.LoggingError(ex, "", "", "", "ExecuteSaveButtonClickCommand", false);
            }
            finally
            {
                IsChangePersonalInfoPageBusy = false;
            }

        }
        /// <summary>
        /// Makes the just-saved values the new baseline, so EnableSave returns to false until the
        /// next edit.
        /// </summary>
        private void ResetStoredInfo()
        {
            firstNameStored = FirstName;
            lastNameStored = LastName;
            emailStored = Email;
            phonenoStored = Phone;
            addressStored = Address;
            floorStored = Floor;
            cityStored = City;
            stateStored = State;
            zipcodeStored = ZipCode;
            alcoholPromoOptInStatus = AlcoholPromoOptInStatus;
            dobMonthStored = DobMonth;
            dobDayStored = DobDay;
            dobYearStored = DobYear;
        }

        /// <summary>
        /// Rewrites the cached customer JSON and a few separate settings with the saved values. It
        /// does nothing when the cache is empty or holds no customer.
        /// </summary>
        void SavePersonelInfo(CustomerAddress address)
        {
            try
            {
                if (!string.IsNullOrEmpty(ApplicationSettings.EnrollmentCustomerInfo))
                {
                    var settings = new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore,
                        MissingMemberHandling = MissingMemberHandling.Ignore
                    };
                    GetCustomerResponseV3 customer = JsonConvert.DeserializeObject<GetCustomerResponseV3>(ApplicationSettings.EnrollmentCustomerInfo, settings);
                    if (customer != null && customer.Customer != null)
                    {
                        customer.Customer.FirstName = FirstName;
                        customer.Customer.LastName = LastName;
                        customer.Customer.EmailAddress = Email;
                        // ParseExact needs a two-digit month and day and a four-digit year.
                        // Otherwise it throws, and the catch logs it before any cached value is
                        // rewritten.
                        customer.Customer.BirthDate = DateTime.ParseExact(Birthdate, "MM/dd/yyyy", CultureInfo.InvariantCulture);
                        customer.Customer.MobilePhone = Utility.GetPhoneNumber(Phone);
                        customer.Customer.AlcoholPromoOptInStatus = AlcoholPromoOptInStatus;
                        // The cached address list is replaced by the single address that was sent.
                        customer.Customer.CustomerAddress = new List<CustomerAddress> { address };
                        ApplicationSettings.EnrollmentCustomerInfo = JsonConvert.SerializeObject(customer);

                        ApplicationSettings.UserMobilePhoneNumber = Utility.GetPhoneNumber(Phone);
                        ApplicationSettings.UserFirstName = FirstName;
                        ApplicationSettings.AlcoholPromoOptInStatus = AlcoholPromoOptInStatus;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "SavePersonelInfo", false);
            }
        }

    }
}
