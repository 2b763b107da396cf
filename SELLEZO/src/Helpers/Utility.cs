using System;
using System.Globalization;
using System.Linq;
using SELLEZO.Localization;
using Xamarin.Forms;

namespace SELLEZO.Helpers
{
    /// <summary>
    /// Input checks and conversions shared by the sign-in, enrollment and profile screens.
    /// </summary>
    public static class Utility
    {
        #region Phone numbers

        /// <summary>
        /// True when the text looks like a phone number rather than an email: digits with the usual
        /// separators (spaces, dashes, dots, parentheses, a leading +) and at least one digit.
        /// </summary>
        public static bool ValidatePhoneNumber(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return false;
            return text.Any(char.IsDigit) && text.All(c => char.IsDigit(c) || " -.()+".IndexOf(c) >= 0);
        }

        /// <summary>
        /// True when the number holds exactly ten digits once the separators are removed.
        /// </summary>
        public static bool ValidPhoneNumberFormat(string text)
        {
            return GetPhoneNumber(text).Length == 10;
        }

        /// <summary>
        /// The digits of a formatted number, e.g. "(555) 123-4567" gives "5551234567".
        /// </summary>
        public static string GetPhoneNumber(string text)
        {
            return new string((text ?? string.Empty).Where(char.IsDigit).ToArray());
        }

        #endregion

        #region Other fields

        /// <summary>
        /// True when the text is made of digits only.
        /// </summary>
        public static bool IsDigit(string text)
        {
            return !string.IsNullOrEmpty(text) && text.All(char.IsDigit);
        }

        /// <summary>
        /// True when the text is a date in MM/dd/yyyy that is not in the future.
        /// </summary>
        public static bool ValidateBirthDay(string date)
        {
            return DateTime.TryParseExact(date, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime birthDay)
                && birthDay.Date <= DateTime.Today;
        }

        /// <summary>
        /// Empty when the password has 8 to 16 characters with a number, an uppercase and a
        /// lowercase letter; otherwise the message that says what it must contain.
        /// </summary>
        public static string ValidatePassword(string password)
        {
            if (!string.IsNullOrEmpty(password) && password.Length >= 8 && password.Length <= 16
                && password.Any(char.IsDigit) && password.Any(char.IsUpper) && password.Any(char.IsLower))
                return string.Empty;
            return TranslateExtension.ProvideValue("EnrollmentPasswordPage4MustContainText");
        }

        #endregion

        #region Language

        /// <summary>
        /// Applies the device's language to the app's resources.
        /// </summary>
        public static void IdentifyDeviceLanguage()
        {
            var localize = DependencyService.Get<ILocalize>();
            if (localize != null)
                localize.SetLocale(localize.GetCurrentCultureInfo());
        }

        #endregion
    }
}
