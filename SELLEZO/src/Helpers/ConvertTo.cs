/*
 * Wraps System.Convert so that each conversion failure is logged through ErrorHelper and returns a
 * fallback instead of throwing. The fallback is 0 for numbers, an empty string for Varchar, and
 * the current date for StringDateTime. String input is parsed with the current culture, as Convert
 * does by default.
 */
using System;
using System.Globalization;

namespace SELLEZO.Helpers
{
    public static class ConvertTo
    {
        /// <summary>
        /// Converts through a 16-bit value and then widens the result to Int32. So "40000"
        /// overflows Int16 and returns 0, while Int32("40000") returns 40000. A null input gives 0
        /// without an error.
        /// </summary>
        public static Int32 Int16(object obj)
        {
            try
            {
                return Convert.ToInt16(obj);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "Int16", false);
                return default;
            }
        }

        public static Int32 Int32(object obj)
        {
            try
            {
                return Convert.ToInt32(obj);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "Int32", false);
                return default;
            }
        }

        public static Int64 Long(object obj)
        {
            try
            {
                return Convert.ToInt64(obj);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "Long", false);
                return default;
            }
        }

        public static decimal Decimal(object obj)
        {
            try
            {
                return Convert.ToDecimal(obj);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "Decimal", false);
                return default;
            }
        }

        /// <summary>
        /// An extension method on any object. Convert.ToString turns null into an empty string, so
        /// the catch path is not needed for null.
        /// </summary>
        public static string Varchar(this object obj)
        {
            try
            {
                return Convert.ToString(obj);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "Varchar", false);
                return string.Empty;
            }
        }


        /// <summary>
        /// The invariant culture keeps the slash separators and month-first order whatever the
        /// device locale is.
        /// </summary>
        public static string StringDateTime(DateTime date)
        {
            try
            {
                return date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "StringDateTime", false);
                return DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            }
        }
    }
}
