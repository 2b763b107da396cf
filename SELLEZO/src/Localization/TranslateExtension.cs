/*
 * Looks up localized strings in the "Languages.AppResources" resources of the assembly named
 * "Languages", both from XAML and from code. XAML uses it as a markup extension whose content is
 * Text; code calls the static ProvideValue(string) or the instance GetValue. The culture comes
 * from an ILocalize implementation that Xamarin.Forms DependencyService returns. A lookup that
 * gets past the null checks loads the assembly and builds a new ResourceManager on that call.
 * Exceptions are logged through ErrorHelper, and when no string is found the caller gets the key
 * back.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Helpers;

namespace SELLEZO.Localization
{
    /// <summary>
    /// TranslateExtension
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        /// <summary>
        /// Resource base name; it is only looked up inside the assembly loaded by name in the
        /// lookup methods.
        /// </summary>
        const string ResourceId = "Languages.AppResources";

        /// <summary>
        /// Resolved once, in the constructor. If it is null, the instance ProvideValue returns an
        /// empty string instead of looking anything up.
        /// </summary>
        readonly ILocalize loc;

        /// <summary>
        /// TranslateExtension
        /// </summary>
        public TranslateExtension()
        {
            loc = DependencyService.Get<ILocalize>();
        }

        /// <summary>
        /// Text
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// ProvideValue
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // This guard returns "", not the key. A null Text or a missing ILocalize therefore
            // shows blank text rather than the key.
            if (Text == null || loc == null)
                return "";

            // Nothing is cached: the assembly is loaded and the ResourceManager is built again on
            // every call that reaches this point.
            var assemblyName = new AssemblyName("Languages");
            Assembly assembly = Assembly.Load(assemblyName);

            var resmgr = new ResourceManager(ResourceId, assembly);

            var translation = default(string);
            try
            {
                CultureInfo culture = loc.GetCurrentCultureInfo();
                // ResourceManager.GetString returns null when the key is in neither the culture
                // nor its fallbacks, and the check below handles that case.
                translation = resmgr.GetString(Text, loc.GetCurrentCultureInfo());
            }
            catch (Exception ex)
            {
                // After a logged failure translation stays null, so the key fallback below still
                // applies.
                ErrorHelper.LoggingError(ex, "", "", "", "ProvideValue");
            }


            // Example: Text "LoginTitle" with no matching entry gives null here, and "LoginTitle"
            // is returned.
            if (translation == null)
            {
                translation = Text; // HACK: returns the key, which GETS DISPLAYED TO THE USER
            }

            return translation;
        }

        /// <summary>
        /// ProvideValue
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        public static string ProvideValue(string Key)
        {
            string translation = null;

            var assemblyName = new AssemblyName("Languages");
            Assembly assembly = Assembly.Load(assemblyName);
            var resmgr = new ResourceManager(ResourceId, assembly);

            // Fetched on each call. If it is null, the call on the next line throws, the catch
            // logs the exception, and the key is returned.
            ILocalize localizedText = DependencyService.Get<ILocalize>();
            try
            {
                translation = resmgr.GetString(Key, localizedText.GetCurrentCultureInfo());
            }
            catch (Exception ex)
            {
                string cultInfo = "Unknown";
                if (localizedText != null && localizedText.GetCurrentCultureInfo() != null && localizedText.GetCurrentCultureInfo().Name != null)
                {
                    cultInfo = localizedText.GetCurrentCultureInfo().Name;
                }

                // translation is still null at this point, so the method returns Key.
                ErrorHelper.LoggingError(ex, "", "", "", "ProvideValue");
            }


            if (translation == null)
            {
                translation = Key; // HACK: returns the key, which GETS DISPLAYED TO THE USER
            }

            return translation;
        }

        /// <summary>
        /// GetValue
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        public string GetValue(string Key)
        {
            // Overwrites this instance's Text as a side effect. Later XAML evaluation of the same
            // instance would look up Key.
            Text = Key;
            // A null service provider is fine because ProvideValue never reads it. The result is
            // never null: it is "", a translation, or the key.
            return this.ProvideValue(null).ToString();
        }
    }
}
