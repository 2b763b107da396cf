/*
 * Reads the current culture as a CultureInfo and sets the locale from one.
 */
using System.Globalization;

namespace SELLEZO.Localization
{
	public interface ILocalize
	{
		CultureInfo GetCurrentCultureInfo ();
        void SetLocale(CultureInfo ci);
	}
}
