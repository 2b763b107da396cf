/*
 * Serves as the shared base for the app's view models. It exposes theme colors, logos and fixed
 * font sizes for XAML bindings, and keeps header state from which the toolbar colors and icons are
 * computed: the theme name, help page, inbox history and unread flag. Setters of that state raise
 * change notices for the computed properties that read them, so bound toolbars redraw. The
 * constructor wires the two commands, subscribes to connectivity changes through a weak reference
 * and sets the initial offline flag. Each later change updates that flag, shows a toast when
 * offline and calls a virtual hook that subclasses override.
 */
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using SELLEZO.Constants;
using SELLEZO.Controls;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models;
using SELLEZO.Services;
using SELLEZO.Views.Help;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Settings;
using SELLEZO.Views.Tutorials;

namespace SELLEZO.ViewModels
{
    public class BaseViewModel : ObservableObject
    {
        /// <summary>
        /// Logo and banner values are read from the theme classes on every get, so each read
        /// reflects what the theme holds at that moment.
        /// </summary>
        public string HeaderLogo { get { return Themes.Global.LogoTheme; } }
        public string HeaderLogoWhite { get { return Themes.Global.LogoWhite; } }
        public string BannerText { get { return Themes.ElveMex.BannerTxt; } }
        /// <summary>
        /// Joins the banner text and a translated title with one space, e.g. banner "Deals" and
        /// translation "Tutorial" give "Deals Tutorial".
        /// </summary>
        public string SavingsTutorialTitle { get { return BannerText + " " + TranslateExtension.ProvideValue("SavingsPageTutorialTitle1"); } }
        /// <summary>
        /// Puts the banner text and an exclamation mark directly after the translated message, with
        /// no separating space.
        /// </summary>
        public string SSLListTutorialViewMessage1 { get { return TranslateExtension.ProvideValue("SSLListTutorialViewMessage1") + BannerText + "!"; } }
        /// <summary>
        /// Fixed font sizes for XAML bindings; they are constants and never raise change notices.
        /// </summary>
        public int RewardPointFontSize { get { return 48; } }
        public int CalloutFontSize { get { return 34; } }
        public int DealStyleFontSize { get { return 22; } }
        public int SliderHeadlinesFontSize { get { return 26; } }
        public int H2FontSize { get { return 21; } }
        public int SecondaryHeadlineFontSize { get { return 18; } }
        public int RedItalicFontSize { get { return 18; } }
        public int RewardsTextFontSize { get { return 16; } }
        public int BodyRegularFontSize { get { return 15; } }
        public int ButtonFontSize { get { return 14; } }
        public int BodySmallFontSize { get { return 13; } }
        public int BodySmallerFontSize { get { return 12; } }
        public int BodyVerySmallFontSize { get { return 11; } }
        public int HeadlineVerySmallSize { get { return 10; } }
        public int BodyInnerSmallFontSize { get { return 20; } }
        public int BodyInnerLabelFontSize { get { return 24; } }
        public int BodyHeaderLabelFontSize { get { return 30; } }
        public int DetailsHeaderFontSize { get { return 23; } }
        public int HelloThereFontSize { get { return 34; } }
        public int SaveCoupon { get { return 30; } }
        public int VerificationCodeFontSize { get { return 18; } }
        public int NewUserInfoFontSize { get { return 15; } }
        public int FavoriteLocation { get { return 20; } }
        public int ChangePasswordButton { get { return 14; } }
        public int ExpireDate { get { return 10; } }
        public int PhoneNumber { get { return 13; } }
        public int ErrorFontSize { get { return 15; } }
        public int EntryWidthRequest { get { return 280; } }
        /// <summary>
        /// Brand colors come from the theme class, while the literal hex strings below are fixed
        /// and do not follow the theme.
        /// </summary>
        public string BrandMainHeaderTextColor { get { return Themes.ElveMex.MainHeaderTextColor; } }
        public string ValidationBorderColor { get { return Themes.ElveMex.ValidationBorderColor; } }
        public string BrandColor { get { return Themes.ElveMex.ThemeColor; } }
        public string BrandDarkColour { get { return Themes.ElveMex.DarkColor; } }
        public string DarkColor { get { return Themes.ElveMex.DarkColor; } }
        public string BrandBlueColor { get { return Themes.ElveMex.LiteBlue; } }
        public string BrandWhiteColor { get { return Themes.ElveMex.WhiteColor; } }
        public string BrandGreyColor { get { return Themes.ElveMex.LightGreyBlack; } }
        public string BrandStrongRedColor { get { return Themes.ElveMex.StrongRed; } }
        public string PrimaryTextColor { get { return Themes.ElveMex.PrimaryTextColor; } }
        public string SecondaryTextColor { get { return Themes.ElveMex.SecondaryTextColor; } }
        public string SSLRowText { get { return "#3c3c3b"; } }
        public string CardUnSelectIndicatorColor { get { return "#d0d0d0"; } }
        public string CardSelectIndicatorColor { get { return "#3c3c3b"; } }
        public string CheckedItemGroupHeaderColor { get { return "#f9f9f9"; } }
        public string SSLMaxCharaterLabelColor { get { return "#727272"; } }
        public string ButtonDisableColor { get { return "#BEBEBE"; } }
        public string TextEditPlaceholderTextColor { get { return "#727272"; } }
        public string PromoPriceColor { get { return "#c8102f"; } }
        public string RecipeCategorySubTextColor { get { return "#727272"; } }
        public string RecipeIndicatorSelectColor { get { return "#FFFFFF"; } }
        public string RecipeIndicatorUnSelectColor { get { return "#DDDDDD"; } }
        public string RecipeFavouriteBorderColor { get { return "#868686"; } }
        public string DealStoryAndValidityColor { get { return "#666666"; } } 
        public string RewardsTutorialBoosterBackground { get { return "#56b7e6"; } }
        public string BrandMainTextColor { get { return Themes.ElveMex.BrandMainTextColor; } }
        public string BrandInputBorderColor { get { return Themes.ElveMex.BrandInputBorderColor; } }
        public string ButtonTextColor { get { return Themes.ElveMex.ButtonTextColor; } }
        public string TopHeaderTextColor { get { return Themes.ElveMex.TopHeaderTextColor; } }
        public string ListSelectedTabColor { get { return Themes.ElveMex.ListSelectedTabColor; } }
        public string ListUnSelectedTabColor { get { return Themes.ElveMex.ListUnSelectedTabColor; } }
        public string PanelBackGroundColor { get { return "#e8e8e8"; } }
        public string CarouselIndicatorTintDefault { get { return Themes.ElveMex.CarouselTintDefault; } }
        public string CarouselIndicatorTintCurrent { get { return Themes.ElveMex.CarouselTintCurrent; } }
        /// <summary>
        /// Resolves the store on each access; when DependencyService has no registered
        /// implementation, a new MockDataStore instance is created on every read.
        /// </summary>
        public IDataStore<Item> DataStore => DependencyService.Get<IDataStore<Item>>() ?? new MockDataStore();
        public string LightGrayColor { get { return Themes.Global.LightGrayColor; } }
        public string BlackColor { get { return Themes.Global.BlackColor; } }
        public string PlaceholderTextColor { get { return Themes.ElveMex.PlaceholderTextColor; } }
        /// <summary>
        /// A public field rather than a property, assigned once when the instance is created.
        /// </summary>
        public string LightBlackColor = Themes.Global.LightBlackColor;
        public string GrayColor { get { return Themes.Global.GrayColor; } }
        public string BorderGrayColor { get { return Themes.Global.BorderGrayColor; } }
        public string TransparentGrayColor { get { return "#90000000"; } }
        public string ErrorColor { get { return Themes.ElveMex.ToastFailureBorderColor; } }
        public int SeventeenFontSize { get { return 17; } }
        public string RecipeButtonColor { get { return "#606059"; } }
        /// <summary>
        /// Set in the constructor from the current network access and again on each connectivity
        /// change; true whenever access is anything other than full Internet.
        /// </summary>
        bool isNotConnected;
        public bool IsNotConnected
        { 
            get
            {
                return isNotConnected;
            }
            set
            {
                SetProperty(ref isNotConnected, value);
            }
        }
        bool isBusy = false;
        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }
        string title = string.Empty;
        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }
        /// <summary>
        /// Header theme name compared after ToUpper against WHITE, LIGHT and THEME; any other
        /// value, including the default RED, falls to the theme-color branch. It must not be null,
        /// since the getters call ToUpper on it.
        /// </summary>
        private string _headerTheme = "RED";
        public string HeaderTheme
        {
            get { return _headerTheme; }
            set
            {
                // The toolbar and page properties below compute their values from HeaderTheme, so
                // each gets its own change notice here or bound views keep the old colors and
                // icons.
                SetProperty(ref _headerTheme, value);
                NotifyPropertyChanged("HeaderTheme");
                NotifyPropertyChanged("ToolbarBackColor");
                NotifyPropertyChanged("ToolbarIcon");
                NotifyPropertyChanged("ToolBarLeftIcon");
                NotifyPropertyChanged("PageBackColor");
            }
        }



        //for Header and helppage
        public string ToolbarBackColor
        {
            get
            {

                // The help page overrides the header theme, e.g. with ShowHelpPage true and
                // HeaderTheme "white", the theme color is returned rather than white.
                if (ShowHelpPage)
                {
                    return Themes.ElveMex.ThemeColor;
                }
                else if (HeaderTheme.ToUpper().Equals("WHITE"))
                {
                    return Themes.ElveMex.WhiteColor;
                }
                else if (HeaderTheme.ToUpper().Equals("LIGHT"))
                {
                    return Themes.ElveMex.LightGreyBlack;
                }
                else
                {
                    return Themes.ElveMex.ThemeColor;
                }
            }
        }

        //for Header and helppage
        public string ToolbarIcon
        {
            get
            {
                // WHITE and LIGHT headers get the themed logo; the help page and every other theme
                // get the white logo.
                if (ShowHelpPage)
                {
                    return Themes.Global.LogoWhite;
                }
                else if (HeaderTheme.ToUpper().Equals("WHITE"))
                {
                    return Themes.Global.LogoTheme;
                }
                else if (HeaderTheme.ToUpper().Equals("LIGHT"))
                {
                    return Themes.Global.LogoTheme;
                }
                else
                {
                    return Themes.Global.LogoWhite;
                }

            }
        }


        bool _showMainPage;
        /// <summary>
        /// Kept as the inverse of ShowHelpPage by that property's setter; ToolBarRightIcon reads
        /// it, and its notice for that icon comes from the ShowHelpPage setter.
        /// </summary>
        public bool ShowMainPage
        {
            get { return _showMainPage; }
            set
            {
                SetProperty(ref _showMainPage, value);
                NotifyPropertyChanged("ShowMainPage");
            }
        }


        bool _showNotificationIcon;
        /// <summary>
        /// Lets a page show the notification icon even when ShowMainPage is false; see
        /// ToolBarRightIcon.
        /// </summary>
        public bool ShowNotificationIcon
        {
            get
            {
                return _showNotificationIcon;
            }
            set
            {
                SetProperty(ref _showNotificationIcon, value);
                NotifyPropertyChanged("ShowNotificationIcon");
            }
        }


        //for helppage
        public string PageBackColor
        {
            get
            {
                // Makes the same choice as ToolbarBackColor; the THEME branch returns the same
                // color as the default branch.
                if (ShowHelpPage)
                {
                    return Themes.ElveMex.ThemeColor;
                }
                else if (HeaderTheme.ToUpper().Equals("WHITE"))
                {
                    return Themes.ElveMex.WhiteColor;
                }
                else if (HeaderTheme.ToUpper().Equals("LIGHT"))
                {
                    return Themes.ElveMex.LightGreyBlack;
                }
                else if (HeaderTheme.ToUpper().Equals("THEME"))
                {
                    return Themes.ElveMex.ThemeColor;
                }
                else
                {
                    return Themes.ElveMex.ThemeColor;
                }
            }
        }
        bool _showHelpPage;
        public bool ShowHelpPage
        {
            get { return _showHelpPage; }
            set
            {
                // Order matters: the field is stored before ShowMainPage is derived from it, and
                // then every toolbar property that reads ShowHelpPage or ShowMainPage is
                // re-notified, including ToolBarRightIcon.
                SetProperty(ref _showHelpPage, value);
                ShowMainPage = !ShowHelpPage;
                NotifyPropertyChanged("ShowHelpPage");
                NotifyPropertyChanged("ToolBarLeftIcon");
                NotifyPropertyChanged("ToolbarIcon");
                NotifyPropertyChanged("ToolbarBackColor");
                NotifyPropertyChanged("PageBackColor");
                NotifyPropertyChanged("ToolBarRightIcon");
            }
        }
        bool _showInboxHistory;
        public bool ShowInboxHistory
        {
            get { return _showInboxHistory; }
            set
            {
                // Opening or closing the inbox history re-notifies the right and centre icons so
                // the header redraws.
                SetProperty(ref _showInboxHistory, value);
                NotifyPropertyChanged("ShowInboxHistory");
                NotifyPropertyChanged("ToolBarRightIcon");
                NotifyPropertyChanged("ToolbarIcon");
            }
        }

        public string ToolBarRightIcon
        {
            get
            {
                // An icon shows only when the main page or the notification icon is visible, and
                // the unread flag picks the dot variant. An empty string means no icon, e.g. help
                // page open and ShowNotificationIcon false.
                if (ShowMainPage || ShowNotificationIcon)
                {
                    if (IsUnreadInbox)
                    {
                        return "notificationawarenessdot.png";
                    }
                    else
                    {
                        return "notificationicon.png";
                    }
                }
                else
                {
                    return "";
                }
            }
        }

        //for header
        public string ToolBarLeftIcon
        {
            get
            {
                // The left icon is the close cross while the help page is open, the white help
                // icon for WHITE and LIGHT headers, and the themed help icon otherwise.
                if (ShowHelpPage)
                {
                    return "crossthemecolor.png";
                }
                else if (HeaderTheme.ToUpper().Equals("WHITE"))
                {
                    return Themes.Global.HelpIconWhite;
                }
                else if (HeaderTheme.ToUpper().Equals("LIGHT"))
                {
                    return Themes.Global.HelpIconWhite;
                }
                else
                {
                    return Themes.Global.HelpIconTheme;
                }
            }
        }


        bool _isUnreadInbox;
        public bool IsUnreadInbox
        {
            get { return _isUnreadInbox; }
            set
            {
                // The right icon's image depends on this flag, so it is re-notified here.
                SetProperty(ref _isUnreadInbox, value);
                NotifyPropertyChanged("IsUnreadInbox");
                NotifyPropertyChanged("ToolBarRightIcon");
            }
        }

        public string HeaderTextColor
        {
            get
            {
                // Only WHITE changes the text color, to the theme color; LIGHT and every other
                // theme use the regular header text color.
                if (HeaderTheme.ToUpper().Equals("WHITE"))
                    return Themes.ElveMex.ThemeColor;
                else
                    return Themes.ElveMex.HeaderTextColor;

            }
        }

        /// <summary>
        /// Set once in the constructor from a translation resource; these plain auto-properties
        /// raise no change notice.
        /// </summary>
        public String FabIconColor { get; set; }
        /// <summary>
        /// Analytics label for the help-open event; when it is null or whitespace, no event is
        /// sent.
        /// </summary>
        public string HelpAnalyticsString { get; set; }

        public ICommand ToggleHelpPage { get; private set; }
        public ICommand ToggleNotificationPage { get; private set; }
        /// <summary>
        /// Kept in a field so the finalizer can remove the exact same delegate from the static
        /// event.
        /// </summary>
        EventHandler<ConnectivityChangedEventArgs> connectivityHandler;
        public BaseViewModel()
        {
            ToggleHelpPage = new Command(OnToggleHelpPage);
            ToggleNotificationPage = new Command(OnToggleNotificationPage);
            // Subscribes to a static event through a weak reference, so the subscription does
            // not keep this instance referenced.
            var weakSelf = new WeakReference<BaseViewModel>(this);
            // The lambda captures only weakSelf, not this; once the instance is collected,
            // TryGetTarget fails and the event is ignored until the finalizer unsubscribes.
            connectivityHandler = (s, e) =>
            {
                if (weakSelf.TryGetTarget(out var vm))
                    vm.Connectivity_ConnectivityChanged(s, e);
            };
            Connectivity.ConnectivityChanged += connectivityHandler;
            // Initial state only; later updates arrive through the handler above.
            IsNotConnected = !(Connectivity.NetworkAccess == NetworkAccess.Internet);
            //Localization Changes
            Utility.IdentifyDeviceLanguage();
            FabIconColor = TranslateExtension.ProvideValue("SSLListRed");
        }

        /// <summary>
        /// Can run only once the instance is unreachable, which the weak reference allows; it
        /// removes the handler so the static event stops holding the delegate.
        /// </summary>
        ~BaseViewModel()
        {
            Connectivity.ConnectivityChanged -= connectivityHandler;
           
        }

        /// <summary>
        /// The offline flag is updated first, the toast shows only when going offline, and the
        /// subclass hook runs last on every change, including reconnection.
        /// </summary>
        void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            IsNotConnected = !(e.NetworkAccess == NetworkAccess.Internet);
            if (IsNotConnected)
                ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("InternetOfflineMessage"));
            ActionsOnNetworkStatusChange();
        }
        private void OnToggleHelpPage()
        {
            // Sends the message first and reads ShowHelpPage afterwards, so analytics go out only
            // if help is shown at that point and a label is set.
            MessagingCenter.Send<BaseViewModel>(this, "View_Profile_Help");
            if (ShowHelpPage && !string.IsNullOrWhiteSpace(HelpAnalyticsString))
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.help_open, HelpAnalyticsString);
        }
        public void OnToggleNotificationPage()
        {
            // Toggles the inbox; the request message is sent only when opening it, never when
            // closing.
            ShowInboxHistory = !ShowInboxHistory;
            if (ShowInboxHistory)
                MessagingCenter.Send<BaseViewModel, bool>(this, "GetInbox", true);

        }

        /// <summary>
        /// Hook for subclasses, called after each connectivity change with IsNotConnected already
        /// updated; the base version does nothing.
        /// </summary>
        protected virtual void ActionsOnNetworkStatusChange()
        {

        }

    }
}
