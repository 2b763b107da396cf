/*
 * Picks one image URL from a product's image list by screen density, preferring the sharpest
 * available. GetDensityBasedImage tries 4x, 3x, 2x, 1.5x and finally 1x. It stops at the first
 * density FilterImages finds and returns null when none match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELLEZO.Models.SmartShoppingList;

namespace SELLEZO.Helpers
{
    public class SSLImageCollectionHelper
    {
        public static string GetDensityBasedImage(List<ProductImages> imageCollection, string imageType, bool isThumb = false)
        {
            string image = FilterImages("4x", imageCollection, imageType, isThumb);

            if (string.IsNullOrEmpty(image))
            {
                image = FilterImages("3x", imageCollection, imageType, isThumb);
            }
            if (string.IsNullOrEmpty(image))
            {
                image = FilterImages("2x", imageCollection, imageType, isThumb);
            }
            if (string.IsNullOrEmpty(image))
            {
                image = FilterImages("1.5x", imageCollection, imageType, isThumb);
            }
            if (string.IsNullOrEmpty(image))
            {
                //If 1.5x is unavailable, 1x will be the only option.
                image = FilterImages("1x", imageCollection, imageType, isThumb);
            }
            return image;
        }

        private static string FilterImages(string density, List<ProductImages> imageCollection, string imageType, bool isThumb)
        {
            // Matching is by substring on the lowercased URL. The URL must contain "thumb" exactly
            // when isThumb is true, and must contain imageType and density. Those two are not
            // lowercased, so an imageType with capitals never matches. Null entries and null URLs
            // are skipped.
            return imageCollection.AsEnumerable().FirstOrDefault(x => x?.URL != null && ((!isThumb && !x.URL.ToLower().Contains("thumb")) || (isThumb && x.URL.ToLower().Contains("thumb"))) && x.URL.ToLower().Contains(imageType) && x.URL.ToLower().Contains(density))?.URL;
        }
    }
}
