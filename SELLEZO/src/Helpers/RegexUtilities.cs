using System.Text.RegularExpressions;

namespace SELLEZO.Helpers
{
    public static class RegexUtilities
    {
        private static readonly Regex EmailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s.]+$", RegexOptions.IgnoreCase);

        /// <summary>
        /// True for text shaped like name@domain.tld; null, blank or phone-number text gives false.
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
                return false;

            return EmailRegex.IsMatch(email.Trim());
        }
    }
}
