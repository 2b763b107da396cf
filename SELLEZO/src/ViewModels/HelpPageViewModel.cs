/*
 * Backs the help screen. The constructor fills bindable text, fixed font sizes and a four-item FAQ
 * list, and wires each command to a handler that opens content. Every web-page handler first
 * checks the shared HTTPStrings.AppWebViewPopupCount counter and opens nothing while it is one or
 * more. The constructor resets that counter and helpPagePopupCount to zero. Web content opens
 * either in a popup ModalWebView or, for the store-locator FAQ, in a full modal WebLinkPage, and
 * closing pops the modal page and decrements helpPagePopupCount.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Plugin.Messaging;
using Rg.Plugins.Popup.Services;
using SELLEZO.Constants;
using static SELLEZO.Constants.Themes;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models;
using SELLEZO.Views;
using Xamarin.Forms;

namespace SELLEZO.ViewModels
{
    public class HelpPageViewModel : BaseViewModel
    {

        ObservableCollection<HelpFaq> _faqs;
        /// <summary>
        /// Replacing the whole collection raises a notification here; adding or removing items
        /// relies on the ObservableCollection's own change events instead.
        /// </summary>
        public ObservableCollection<HelpFaq> FAQs
        {
            get => _faqs;
            set
            {
                _faqs = value;
                NotifyPropertyChanged(nameof(FAQs));
            }
        }
        /// <summary>
        /// All command properties are assigned once in the constructor; the public setters let a
        /// caller replace them afterwards.
        /// </summary>
        public ICommand SeeFAQCommand { get; set; }
        public ICommand SelectFAQCommand { get; set; }
        public ICommand CallNowCommand { get; set; }
        public ICommand TermsAndConditionsCommand { get; set; }
        public ICommand TermsOfUseCommand { get; set; }
        public ICommand PrivacyPolicyCommand { get; set; }
        public ICommand CouponsPolicyCommand { get; set; }


        /// <summary>
        /// The string literals passed to NotifyPropertyChanged in these setters must match the
        /// property names exactly, or bound views keep showing the old value; FAQs and
        /// HelpTitleFontSize use nameof instead.
        /// </summary>
        string _defaultWorkingTime;
        public string DefaultWorkingTime
        {
            get => _defaultWorkingTime;
            set
            {
                _defaultWorkingTime = value;
                NotifyPropertyChanged("DefaultWorkingTime");
            }
        }

        string _saturdayWorkingTime;
        public string SaturdayWorkingTime
        {
            get => _saturdayWorkingTime;
            set
            {
                _saturdayWorkingTime = value;
                NotifyPropertyChanged("SaturdayWorkingTime");
            }
        }

        string _sundayWorkingTime;
        public string SundayWorkingTime
        {
            get => _sundayWorkingTime;
            set
            {
                _sundayWorkingTime = value;
                NotifyPropertyChanged("SundayWorkingTime");
            }
        }

        string _contactEmail;
        public string ContactEmail
        {
            get => _contactEmail;
            set
            {
                _contactEmail = value;
                NotifyPropertyChanged("ContactEmail");
            }
        }

        string _contactPhoneNumber;
        public string ContactPhoneNumber
        {
            get => _contactPhoneNumber;
            set
            {
                _contactPhoneNumber = value;
                NotifyPropertyChanged("ContactPhoneNumber");
            }
        }

        string _holidays;
        public string Holidays
        {
            get => _holidays;
            set
            {
                _holidays = value;
                NotifyPropertyChanged("Holidays");
            }
        }

        string _helpTitle;
        public string HelpTitle
        {
            get => _helpTitle;
            set
            {
                _helpTitle = value;
                NotifyPropertyChanged("HelpTitle");
            }
        }

        /// <summary>
        /// These font sizes are plain ints fixed in the constructor (34, 15, 20, 20) rather than
        /// read from Global as other view models do.
        /// </summary>
        int _helpTitleFontSize;
        public int HelpTitleFontSize
        {
            get => _helpTitleFontSize;
            set
            {
                _helpTitleFontSize = value;
                NotifyPropertyChanged(nameof(HelpTitleFontSize));
            }
        }

        int _defaultFontSize;
        public int DefaultFontSize
        {
            get => _defaultFontSize;
            set
            {
                _defaultFontSize = value;
                NotifyPropertyChanged("DefaultFontSize");
            }
        }

        int _faqFontSize;
        public int FAQFontSize
        {
            get => _faqFontSize;
            set
            {
                _faqFontSize = value;
                NotifyPropertyChanged("FAQFontSize");
            }
        }

        int _contactUsFontSize;
        public int ContactUsFontSize
        {
            get => _contactUsFontSize;
            set
            {
                _contactUsFontSize = value;
                NotifyPropertyChanged("ContactUsFontSize");
            }
        }

        public ICommand CloseCommand { get; private set; }
        /// <summary>
        /// Read from the theme on every get and never announced through a change notification.
        /// </summary>
        public string DefaultTextColor
        {
            get => ElveMex.DarkColor;
        }

        public HelpPageViewModel()
        {
            // Resetting both shared counters means a newly built help page can open a web view
            // even if an earlier one left AppWebViewPopupCount above zero.
            HTTPStrings.helpPagePopupCount = 0;
            HTTPStrings.AppWebViewPopupCount = 0;
            SelectFAQCommand = new Command<HelpFaq>(ExecuteSelectFAQCommand);
            CallNowCommand = new Command(ExecuteCallNowCommand);
            SeeFAQCommand = new Command(ExecuteSeeFAQCommand);
            TermsAndConditionsCommand = new Command(ExecuteTermsAndConditionsCommandAsync);
            TermsOfUseCommand = new Command(ExecuteTermsOfUseCommandAsync);
            PrivacyPolicyCommand = new Command(ExecutePrivacyPolicyCommandAsync);
            CouponsPolicyCommand = new Command(ExecuteCouponsPolicyCommandAsync);
            CloseCommand = new Command(ExecuteCloseCommand);
            HelpTitle = TranslateExtension.ProvideValue("HelpPage1Title");
            HelpTitleFontSize = 34;
            DefaultFontSize = 15;
            ContactUsFontSize = 20;
            FAQFontSize = 20;
            DefaultWorkingTime = TranslateExtension.ProvideValue("HelpPage9DefaultWorkingTimeLabel");
            SaturdayWorkingTime = TranslateExtension.ProvideValue("HelpPage10SaturdayWorkingTimeLabel");
            SundayWorkingTime = TranslateExtension.ProvideValue("HelpPage11SundayWorkingTimeLabel");
            // The email is appended directly to the translated label, so the label itself must
            // carry any separator, e.g. a label ending in a colon and space.
            ContactEmail = TranslateExtension.ProvideValue("HelpPage12ContactEmailLabel") + HTTPStrings.JALVIRIO.Email;
            // This is only the number shown on screen. The call button dials
            // HTTPStrings.JALVIRIO.PhoneNumber, so changing this value does not change who gets
            // called.
            ContactPhoneNumber = "(800)555-0100";
            Holidays = TranslateExtension.ProvideValue("HelpPage14HolidayLabel");

            // Order here is display order. The second entry's question text is also what
            // ExecuteSelectFAQCommand compares against, so changing its translation key here needs
            // the same change there.
            FAQs = new ObservableCollection<HelpFaq>(new List<HelpFaq>
            {
                new HelpFaq
                {
                    Question = TranslateExtension.ProvideValue("HelpPage5NextStep"),
                    Link = HTTPStrings.JALVIRIO.JalvirioRewardsURL,
                },
                new HelpFaq
                {
                    Question = TranslateExtension.ProvideValue("HelpPage4ShellStation"),
                    Link = HTTPStrings.JALVIRIO.StoreLocator,
                },
                new HelpFaq
                {
                    Question = TranslateExtension.ProvideValue("HelpPage6SwipeAtPump"),
                    Link = HTTPStrings.JALVIRIO.JalvirioRewardsURL,
                },
                new HelpFaq
                {
                    Question = TranslateExtension.ProvideValue("HelpPage7CouponBeenClipped"),
                    Link = HTTPStrings.JALVIRIO.JalvirioRewardsURL,
                }
            });
        }

        /// <summary>
        /// The counter is raised before the await, so a second tap while the popup is still opening
        /// is rejected. Only this handler among the web-view handlers sends an analytics event.
        /// </summary>
        async void ExecuteSeeFAQCommand()
        {
            if (HTTPStrings.AppWebViewPopupCount < 1)
            {
                HTTPStrings.AppWebViewPopupCount++;
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.help_faqs_seeall, "");
                await PopupNavigation.Instance.PushAsync(new ModalWebView(HTTPStrings.JALVIRIO.JalvirioRewardsURL));
            }
        }

        /// <summary>
        /// Chooses how to present the item by comparing its question with the freshly translated
        /// "HelpPage4ShellStation" text. That item opens as a full modal WebLinkPage and every
        /// other item as a popup ModalWebView; both paths raise AppWebViewPopupCount first.
        /// </summary>
        async void ExecuteSelectFAQCommand(HelpFaq aFAQ)
        {
            if (HTTPStrings.AppWebViewPopupCount < 1)
            {
                HTTPStrings.AppWebViewPopupCount++;
                if (aFAQ.Question == TranslateExtension.ProvideValue("HelpPage4ShellStation"))
                {
                    // This uses the main page's modal navigation, not the popup stack, so the page
                    // sits in ModalStack and is dismissed by modal navigation.
                    await Application.Current.MainPage.Navigation.PushModalAsync(new WebLinkPage(aFAQ.Link));
                }
                else
                {
                    await PopupNavigation.Instance.PushAsync(new ModalWebView(aFAQ.Link));
                }
            }

        }

        /// <summary>
        /// Dials HTTPStrings.JALVIRIO.PhoneNumber through the messaging plugin. When the device
        /// reports it cannot call, nothing happens and no analytics are sent; any exception is
        /// logged instead of reaching the UI.
        /// </summary>
        void ExecuteCallNowCommand()
        {
            try
            {

                var phoneDialer = CrossMessaging.Current.PhoneDialer;
                if (phoneDialer.CanMakePhoneCall)
                {
                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.help_callnow, "");
                    phoneDialer.MakePhoneCall(HTTPStrings.JALVIRIO.PhoneNumber, null);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", nameof(ExecuteCallNowCommand), false);
            }
        }

        /// <summary>
        /// This handler and the three below differ only in which policy URL they open, and none of
        /// them sends analytics.
        /// </summary>
        async void ExecuteTermsAndConditionsCommandAsync()
        {
            if (HTTPStrings.AppWebViewPopupCount < 1)
            {
                HTTPStrings.AppWebViewPopupCount++;
                await PopupNavigation.Instance.PushAsync(new ModalWebView(HTTPStrings.JALVIRIO.rewardsPolicyURL));
            }

        }

        async void ExecuteTermsOfUseCommandAsync()
        {
            if (HTTPStrings.AppWebViewPopupCount < 1)
            {
                HTTPStrings.AppWebViewPopupCount++;
                await PopupNavigation.Instance.PushAsync(new ModalWebView(HTTPStrings.JALVIRIO.termsPolicyURL));
            }
        }

        async void ExecutePrivacyPolicyCommandAsync()
        {
            if (HTTPStrings.AppWebViewPopupCount < 1)
            {
                HTTPStrings.AppWebViewPopupCount++;
                await PopupNavigation.Instance.PushAsync(new ModalWebView(HTTPStrings.JALVIRIO.privacyPolicyURL));
            }
        }

        async void ExecuteCouponsPolicyCommandAsync()
        {
            if (HTTPStrings.AppWebViewPopupCount < 1)
            {
                HTTPStrings.AppWebViewPopupCount++;
                await PopupNavigation.Instance.PushAsync(new ModalWebView(HTTPStrings.JALVIRIO.couponPolicyURL));
            }
        }

        /// <summary>
        /// Pops the top modal page with animation, then decrements helpPagePopupCount. The pop is
        /// not awaited, so the decrement runs before the animation finishes.
        /// </summary>
        void ExecuteCloseCommand()
        {
            Application.Current.MainPage.Navigation.PopModalAsync(true);
            HTTPStrings.helpPagePopupCount--;
        }
    }
}
