using System.Globalization;
using System.Threading;
using SELLEZO.Localization;

[assembly: Xamarin.Forms.Dependency(typeof(SELLEZO.Droid.Localization.Localize))]
namespace SELLEZO.Droid.Localization
{
    public class Localize : ILocalize
    {
        private CultureInfo CultureInfo;

        /// <summary>
        /// The culture is fixed here from the device locale. Later device changes and SetLocale
        /// calls do not change what GetCurrentCultureInfo returns.
        /// </summary>
        public Localize()
        {
            // CultureInfo throws for a name .NET cannot resolve, so an unmapped unsupported code
            // falls back to its language part, then to the invariant culture.
            var netLanguage = GetNetLanguage();
            try
            {
                CultureInfo = new CultureInfo(netLanguage);
            }
            catch (CultureNotFoundException)
            {
                try
                {
                    CultureInfo = new CultureInfo(GetNetFallbackLanguage(netLanguage.Split('-')[0]));
                }
                catch (CultureNotFoundException)
                {
                    CultureInfo = CultureInfo.InvariantCulture;
                }
            }
        }

        /// <summary>
        /// Affects only the calling thread.
        /// </summary>
        public void SetLocale(CultureInfo ci)
        {
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
        }

        string GetNetLanguage()
        {
            var androidLocale = Java.Util.Locale.Default; // user's preferred locale
            // Android's "en_US" becomes "en-US".
            var netLanguage = androidLocale.ToString().Replace("_", "-");
            switch (netLanguage)
            {
                case "ms-BN":   // "Malaysian (Brunei)" not supported .NET culture
                case "ms-MY":   // "Malaysian (Malaysia)" not supported .NET culture
                case "ms-SG":   // "Malaysian (Singapore)" not supported .NET culture
                    netLanguage = "ms"; // closest supported
                    break;
                case "in-ID":   // "Indonesian (Indonesia)" has different code in  .NET
                    netLanguage = "id-ID"; // correct code for .NET
                    break;
                case "gsw-CH":  // "Schwiizertüütsch (Swiss German)" not supported .NET culture
                    netLanguage = "de-CH"; // closest supported
                    break;
            }
            return netLanguage;
        }

        /// <summary>
        /// Only "gsw" is remapped; every other code passes through unchanged.
        /// </summary>
        string GetNetFallbackLanguage(string languageCode)
        {
            var netLanguage = languageCode;
            if (languageCode == "gsw")
            {
                netLanguage = "de-CH";
            }
            return netLanguage;
        }

        public CultureInfo GetCurrentCultureInfo()
        {
            return CultureInfo;
        }
    }

}
