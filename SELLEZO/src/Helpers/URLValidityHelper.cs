using System;
using System.IO;
using System.Linq;

namespace SELLEZO.Helpers
{
    public static class URLValidityHelper
    {
        private static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg", ".gif", ".bmp", ".webp", ".svg" };

        /// <summary>
        /// True when the text is an absolute http(s) URL whose path names an image file, so a bare
        /// base URL or an empty value gives false.
        /// </summary>
        public static bool IsImageValidUrl(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
                return false;

            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                return false;

            var extension = Path.GetExtension(uri.AbsolutePath);
            return ImageExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase);
        }
    }
}
