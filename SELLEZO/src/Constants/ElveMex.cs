/*
 * Stores the app's colour, text and image settings in static members, so one brand theme is shared
 * by the whole process. Themes.Global keeps fixed defaults, WD keeps one brand's values as
 * instance fields and properties, and ElveMex is the set the rest of the code reads. SetTheme
 * links them: it checks Franchise, builds a WD, and copies its values, a few Global values and
 * some literal texts into ElveMex. Franchise must therefore be assigned before SetTheme is called.
 */
using SELLEZO.Localization;

namespace SELLEZO.Constants
{
    /// <summary>
    /// Franchise picks the brand, and SetTheme copies that brand's values into ElveMex. Until
    /// SetTheme runs, every ElveMex string is null and ShowCouponOfTheWeek is false, so read
    /// them only after it.
    /// </summary>
    public class Themes
    {
        /// <summary>
        /// SetTheme recognises only "WD", compared ordinally and case-sensitively. Any other value,
        /// null included, leaves ElveMex unset.
        /// </summary>
        public static string Franchise { get; set; }

        /// <summary>
        /// Static, so there is one copy per process, and a second SetTheme call overwrites these
        /// values rather than creating a separate theme. CarouselTintDefault, CarouselTintCurrent
        /// and PlaceholderTextColor are public fields rather than properties, so code that
        /// enumerates properties through reflection will not see them.
        /// </summary>
        public static class ElveMex
        {
            public static string CloseButtonW { get; set; }

            public static string BannerName { get; set; }

            public static string BannerTxt { get; set; }

            public static string EnrollmentBannerText { get; set; }

            public static string BannerOutlet { get; set; }

            /// <summary>
            /// Besides filling this member, SetTheme copies WD.WhiteColor into
            /// HelpHeaderBackgroundColor, so for WD both read "#FFFFFF".
            /// </summary>
            public static string WhiteColor { get; set; }

            public static string WWTGreyColor { get; set; }

            public static string PrimaryTextColor { get; set; }

            public static string SecondaryTextColor { get; set; }

            /// <summary>
            /// WD.ThemeColor is also copied into TopHeaderTextColor, so changing ThemeColor in WD
            /// changes both after the next SetTheme call.
            /// </summary>
            public static string ThemeColor { get; set; }

            public static string SelectedTabColor { get; set; }

            public static string UnSelectedTabColor { get; set; }

            public static string ValidationTextColor { get; set; }

            public static string MainHeaderTextColor { get; set; }

            public static string ValidationBorderColor { get; set; }

            public static string DarkColor { get; set; }

            public static string LiteBlue { get; set; }

            public static string BrandHighlight { get; set; }

            public static string SolidGreyBlack { get; set; }

            public static string LightGreyBlack { get; set; }

            public static string StrongRed { get; set; }

            /// <summary>
            /// SetTheme fills this from a literal sentence written inside SetTheme, not from WD, so
            /// editing WD does not change it.
            /// </summary>
            public static string Banner_Text { get; set; }

            public static string ToolbarCardIcon { get; set; }

            /// <summary>
            /// CloseButtonW, ToolbarCardIcon, JALVIRIOLandingPageRefresh and WhiteTextColor in this
            /// class are not assigned by SetTheme and stay null after it.
            /// </summary>
            public static string JALVIRIOLandingPageRefresh { get; set; }

            /// <summary>
            /// After SetTheme these four hold absolute image URLs taken from WD, not local file
            /// names like the footer members.
            /// </summary>
            public static string Onboarding1 { get; set; }

            public static string Onboarding2 { get; set; }

            public static string Onboarding3 { get; set; }

            public static string Onboarding4 { get; set; }

            /// <summary>
            /// CustSvcphnum, CustSvcHelpText and CustSvcploText are set from literals inside
            /// SetTheme rather than from WD.
            /// </summary>
            public static string CustSvcphnum { get; set; }

            public static string CustSvcHelpText { get; set; }

            public static string CustSvcploText { get; set; }

            /// <summary>
            /// This is a different member from Global.WhiteTextColor, which is the value SetTheme
            /// copies into ButtonTextColor and HeaderTextColor.
            /// </summary>
            public static string WhiteTextColor { get; set; }

            public static string SavingsCategoryItemColor { get; set; }

            public static string SavingsTabItemColor { get; set; }

            public static string SavingsSelectedTabItemColor { get; set; }

            public static string FuelPinColor { get; set; }

            public static string CarouselTintDefault;

            public static string CarouselTintCurrent;

            /// <summary>
            /// As a bool this defaults to false; SetTheme copies WD's value of true into it.
            /// </summary>
            public static bool ShowCouponOfTheWeek { get; set; }

            /// <summary>
            /// ChainId and BannerStaticCRCID are kept as strings. For WD, ChainId becomes "1" and
            /// BannerStaticCRCID a string of digits, and nothing here parses either as a number.
            /// </summary>
            public static string ChainId { get; set; }

            public static string BannerStaticCRCID { get; set; }

            public static string BrandMainTextColor { get; set; }

            public static string BrandInputBorderColor { get; set; }

            /// <summary>
            /// SetTheme fills this from Global.GrayColor ("#868686") before it creates a WD, not
            /// from WD.
            /// </summary>
            public static string PlaceholderTextColor;

            public static string TopHeaderTextColor { get; set; }

            public static string ListSelectedTabColor { get; set; }

            public static string ListUnSelectedTabColor { get; set; }

            public static string ToastSuccessBorderColor { get; set; }

            public static string ToastSuccessBackgroudColor { get; set; }

            public static string ToastFailureBorderColor { get; set; }

            public static string ToastFailureBackgroudColor { get; set; }

            /// <summary>
            /// ButtonTextColor and HeaderTextColor both come from Global.WhiteTextColor
            /// ("#ffffff"), taking whatever value that field holds when SetTheme runs.
            /// </summary>
            public static string ButtonTextColor { get; set; }

            public static string HeaderTextColor { get; set; }

            public static string HelpHeaderBackgroundColor { get; set; }

            /// <summary>
            /// The footer members hold image names. For WD most end in ".png", while
            /// EnrollmentLoginFooter comes from a localized resource lookup.
            /// </summary>
            public static string LoginPageFooter{ get; set; }


            public static string EnrollmentLoginFooter{ get; set; }

            public static string EnrollmentFooterOne { get; set; }

            public static string EnrollmentFooterTwo { get; set; }

            public static string EnrollmentFooterThree { get; set; }


            public static string ResetPasswordFooter { get; set; }
        }

        /// <summary>
        /// Fixed defaults shared by every brand. These are public static fields without readonly,
        /// so any code can reassign them. SetTheme copies the string reference current at call
        /// time, so a later change to, say, GrayColor does not reach an
        /// ElveMex.PlaceholderTextColor that is already set.
        /// </summary>
        public static class Global
        {
            public static string CloseButtonWhite = "whitecloseicon.png";

            public static string HelpIconTheme = "helpiconthemecolor.png";

            public static string HelpIconWhite = "helpiconwhite.png";

            public static string StoreLocatorIcon = "locationicon.png";

            public static string StoreLocatorListIcon = "storelistviewicon.png";

            public static string StoreLocatorMapIcon = "mapviewicon.png";

            public static string LogoTheme = "logothemecolor.png";

            public static string LogoWhite = "logowhite.png";

            /// <summary>
            /// This is the same colour as WD.WhiteColor but written in lower case ("#ffffff"
            /// against "#FFFFFF"), so an ordinal string comparison of the two returns false.
            /// </summary>
            public static string WhiteTextColor = "#ffffff";

            public static string BlackTextColor = "#000000";

            public static string Red = "#ed1c24";

            /// <summary>
            /// All nine size fields are mutable ints that start at 1, and nothing in this class
            /// changes them.
            /// </summary>
            public static int MicroFontSize = 1;

            public static int SmallFontSize = 1;

            public static int MediumFontSize = 1;

            public static int LargeFontSize = 1;

            public static int XLargeFontSize = 1;

            public static int SmallImageHeight = 1;

            public static int SmallImageWidth = 1;

            public static int LargeImageHeight = 1;

            public static int LargeImageWidth = 1;

            public static string LightGrayColor = "#ebe9e9";

            public static string BlackColor = "#3c3c3b";

            public static string GrayColor = "#868686";

            public static string BorderGrayColor = "#d0d0d0";

            public static string LightBlackColor = "#4b4c46";
        }

        /// <summary>
        /// Although it touches only static members, this is an instance method, so it needs a
        /// Themes instance, for example new Themes().SetTheme(). Each call with Franchise set to
        /// "WD" rewrites the same values. With any other Franchise it returns without touching
        /// ElveMex, so values from an earlier WD call remain.
        /// </summary>
        public void SetTheme()
        {
            if (Franchise == "WD")
            {
                // Taken from Global rather than WD, so it reflects Global.GrayColor at the moment
                // of the call.
                Themes.ElveMex.PlaceholderTextColor = Themes.Global.GrayColor;

                // These three texts, like Banner_Text below, are literals here, so WD has no
                // member for them.
                Themes.ElveMex.CustSvcphnum = "Phone: (555) 010-0199 or 1-555-010-0100";
                Themes.ElveMex.CustSvcHelpText = "Have a question about your MelleVio account,  rewards, coupons, or store locations? We are here to help.";
                Themes.ElveMex.CustSvcploText = "Please see the following information concerning MelleVio's policies.";

                // A fresh WD is built on every call, which reruns its field initializers,
                // including the TranslateExtension.ProvideValue lookup for EnrollmentLoginFooter.
                var tempTheme = new WD();
                Themes.ElveMex.BannerName = tempTheme.BannerName;
                Themes.ElveMex.BannerTxt = tempTheme.BannerTxt;
                Themes.ElveMex.EnrollmentBannerText = tempTheme.EnrollmentBannerText;
                Themes.ElveMex.BannerOutlet = tempTheme.BannerOutlet;
                Themes.ElveMex.WhiteColor = tempTheme.WhiteColor;
                Themes.ElveMex.WWTGreyColor = tempTheme.WWTGreyColor;
                Themes.ElveMex.PrimaryTextColor = tempTheme.PrimaryTextColor;
                Themes.ElveMex.SecondaryTextColor = tempTheme.SecondaryTextColor;
                Themes.ElveMex.ThemeColor = tempTheme.ThemeColor;
                Themes.ElveMex.ValidationTextColor = tempTheme.ValidationTextColor;
                Themes.ElveMex.ValidationBorderColor = tempTheme.ValidationBorderColor;
                Themes.ElveMex.DarkColor = tempTheme.DarkColor;
                Themes.ElveMex.LiteBlue = tempTheme.LiteBlue;
                Themes.ElveMex.StrongRed= tempTheme.StrongRed;
                Themes.ElveMex.Onboarding1 = tempTheme.Onboarding1;
                Themes.ElveMex.Onboarding2 = tempTheme.Onboarding2;
                Themes.ElveMex.Onboarding3 = tempTheme.Onboarding3;
                Themes.ElveMex.Onboarding4 = tempTheme.Onboarding4;
                Themes.ElveMex.BrandHighlight = tempTheme.BrandHighlight;
                Themes.ElveMex.SolidGreyBlack = tempTheme.SolidGreyBlack;
                Themes.ElveMex.LightGreyBlack = tempTheme.LightGreyBlack;
                Themes.ElveMex.SavingsCategoryItemColor = tempTheme.SavingsCategoryItemColor;
                Themes.ElveMex.SavingsTabItemColor = tempTheme.SavingsTabItemColor;
                Themes.ElveMex.SavingsSelectedTabItemColor = tempTheme.SavingsSelectedTabItemColor;
                Themes.ElveMex.FuelPinColor = tempTheme.FuelPinColor;
                Themes.ElveMex.Banner_Text = "MelleVio stores are located in Florida, Georgia, Alabama, Mississippi and Louisiana";
                Themes.ElveMex.CarouselTintDefault = tempTheme.CarouselTintDefault;
                Themes.ElveMex.CarouselTintCurrent = tempTheme.CarouselTintCurrent;
                Themes.ElveMex.ChainId = tempTheme.ChainId;
                Themes.ElveMex.BannerStaticCRCID = tempTheme.BannerStaticCRCID;
                Themes.ElveMex.ShowCouponOfTheWeek = tempTheme.ShowCouponOfTheWeek;
                Themes.ElveMex.BrandMainTextColor = tempTheme.BrandMainTextColor;
                Themes.ElveMex.BrandInputBorderColor = tempTheme.BrandInputBorderColor;
                // These two are taken from Global rather than WD.
                Themes.ElveMex.ButtonTextColor = Themes.Global.WhiteTextColor;
                Themes.ElveMex.HeaderTextColor = Themes.Global.WhiteTextColor;
                Themes.ElveMex.MainHeaderTextColor = tempTheme.MainHeaderTextColor;
                Themes.ElveMex.SelectedTabColor = tempTheme.SelectedTabColor;
                Themes.ElveMex.UnSelectedTabColor = tempTheme.UnSelectedTabColor;
                // These two reuse WD values under other names: WhiteColor becomes the help header
                // background and ThemeColor becomes the top header text colour.
                Themes.ElveMex.HelpHeaderBackgroundColor = tempTheme.WhiteColor;
                Themes.ElveMex.TopHeaderTextColor = tempTheme.ThemeColor;
                Themes.ElveMex.ListSelectedTabColor = tempTheme.ListSelectedTabColor;
                Themes.ElveMex.ListUnSelectedTabColor = tempTheme.ListUnSelectedTabColor;
                Themes.ElveMex.LoginPageFooter = tempTheme.LoginPageFooter;
                Themes.ElveMex.EnrollmentLoginFooter = tempTheme.EnrollmentLoginFooter;
                Themes.ElveMex.EnrollmentFooterOne = tempTheme.EnrollmentFooterOne;
                Themes.ElveMex.EnrollmentFooterTwo = tempTheme.EnrollmentFooterTwo;
                Themes.ElveMex.EnrollmentFooterThree = tempTheme.EnrollmentFooterThree;
                Themes.ElveMex.ResetPasswordFooter = tempTheme.ResetPasswordFooter;
                // The four toast values are read from WD's get-only properties; the read looks the
                // same as a read of a field.
                Themes.ElveMex.ToastSuccessBorderColor = tempTheme.ToastSuccessBorderColor;
                Themes.ElveMex.ToastSuccessBackgroudColor = tempTheme.ToastSuccessBackgroudColor;
                Themes.ElveMex.ToastFailureBorderColor = tempTheme.ToastFailureBorderColor;
                Themes.ElveMex.ToastFailureBackgroudColor = tempTheme.ToastFailureBackgroudColor;
            }
        }

        /// <summary>
        /// Holds the brand values for the "WD" franchise. Most members are instance fields with
        /// literal initializers, and the toast colours are get-only properties. SetTheme copies
        /// every member into ElveMex.
        /// </summary>
        public class WD
        {
            public string BannerName = "MelleVio";

            public string BannerTxt = "MelleVio";

            public string EnrollmentBannerText = "MelleVio";

            public string BannerOutlet = "MelleVio Store";

            public string WhiteColor = "#FFFFFF";

            public string WWTGreyColor = "#e9e9e9";

            public string PrimaryTextColor = "#565758";

            public string SecondaryTextColor = "#C8102E";

            /// <summary>
            /// The same "#C8102E" is repeated in twelve WD members, from SecondaryTextColor to
            /// ListSelectedTabColor. They are not linked, so changing the brand red means editing
            /// each one.
            /// </summary>
            public string ThemeColor = "#C8102E";

            /// <summary>
            /// A get-only property that returns the same literal on every read; unlike the fields,
            /// it cannot be assigned from outside.
            /// </summary>
            public string ToastSuccessBorderColor
            {
                get
                {
                    return "#077b37";
                }
            }

            public string ToastSuccessBackgroudColor
            {
                get
                {
                    return "#e3f5e6";
                }
            }

            public string ToastFailureBorderColor
            {
                get
                {
                    return "#bf1a0b";
                }
            }

            public string ToastFailureBackgroudColor
            {
                get
                {
                    return "#ffdfdd";
                }
            }

            public string ValidationTextColor = "#C8102E";

            public string ValidationBorderColor = "#C8102E";

            /// <summary>
            /// DarkColor, PrimaryTextColor and SolidGreyBlack share "#565758", and LightGreyBlack
            /// matches WWTGreyColor apart from letter case.
            /// </summary>
            public string DarkColor = "#565758";

            public string LiteBlue = "#1576cb";

            public string Onboarding1 = "https://www.mellevio.example/-/media/APP/onboardingImage13x.png";

            public string Onboarding2 = "https://www.mellevio.example/-/media/APP/onboardingImage23x.png";

            public string Onboarding3 = "https://www.mellevio.example/-/media/APP/onboardingImage33x.png";

            public string Onboarding4 = "https://www.mellevio.example/-/media/APP/onboardingImage43x.png";

            public string BrandHighlight = "#ffdc00";

            public string SolidGreyBlack = "#565758";

            public string LightGreyBlack = "#E9E9E9";

            public string SavingsCategoryItemColor = "#C8102E";

            public string SavingsTabItemColor = "#C8102E";

            public string SavingsSelectedTabItemColor = "#C8102E";

            public string FuelPinColor = "#C8102E";

            public string StrongRed = "#C8102E";

            public string CarouselTintDefault = "#851220";

            public string CarouselTintCurrent = "#e7122c";

            /// <summary>
            /// Copied as true, which turns the ElveMex flag on from its default of false.
            /// </summary>
            public bool ShowCouponOfTheWeek = true;

            public string ChainId = "1";

            public string BannerStaticCRCID = "42099111111";

            public string BrandMainTextColor = "#3C3C3B";

            public string BrandInputBorderColor = "#D0D0D0";

            public string MainHeaderTextColor = "#C8102E";

            public string SelectedTabColor = "#C8102E";

            public string UnSelectedTabColor = "#727272";

            public string ListSelectedTabColor = "#C8102E";

            public string ListUnSelectedTabColor = "#3C3C3B";

            public string LoginPageFooter= "loginpagefooter.png";

            /// <summary>
            /// This is the only WD value computed by a call rather than given as a literal, and the
            /// lookup runs each time a WD is constructed.
            /// </summary>
            public string EnrollmentLoginFooter = TranslateExtension.ProvideValue("EnrollmentBottomImage");

            public string EnrollmentFooterOne = "enrollmentfooterone.png";

            public string EnrollmentFooterTwo = "enrollmentfootertwo.png";

            public string EnrollmentFooterThree = "enrollmentfooterthree.png";

            public string ResetPasswordFooter = "resetpasswordfooter";
        }
    }
}
