using System;
using System.Text;

namespace SELLEZO.Helpers
{
    /// <summary>
    /// Encodes the credentials the new-account and customer-info services take in their
    /// "encrypted" fields: Base64 of the UTF-8 text, which the services decode.
    /// </summary>
    public static class SecurityHelper
    {
        public static string EncryptEmail(string email)
        {
            return Encode(email);
        }

        public static string EncryptPassword(string password)
        {
            return Encode(password);
        }

        /// <summary>
        /// Base64 of the UTF-8 bytes.
        /// </summary>
        private static string Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
    }
}
