/*
 * Wraps a ListStarter for display and picks the Spanish or English title, subtitle and description
 * from the current culture given by the platform localization service. The wrapped object must be
 * non-null: the ID, text and image-list getters read through it without a check, while the image
 * URL getter uses null-conditional access.
 */
using System;
using System.Collections.Generic;
using SELLEZO.Helpers;
using Xamarin.Forms;

namespace SELLEZO.Models.ListStarters
{
    public class ListStarterDisplay : ObservableObject
    {
        public ListStarterDisplay(ListStarter listStarter)
        {
            ListStarter = listStarter;
        }

        public ListStarter ListStarter { get; set; }

        public string ListStarterID { get { return ListStarter.ListStarterID; } }

        public string ListStarterTitle
        {
            get
            {
                // The culture is looked up on every get, so a language change shows on the next
                // read. Nothing here raises a change notification for that.
                var culture = DependencyService.Get<SELLEZO.Localization.ILocalize>().GetCurrentCultureInfo();

                // Matches any culture whose English name contains Spanish, such as every regional
                // Spanish variant. The Spanish text is returned even when it is null or empty,
                // with no fallback to English.
                if (culture.EnglishName.Contains("Spanish"))
                    return ListStarter.ListStarterSpanishTitle;

                return ListStarter.ListStarterTitle;
            }
            
        }

        public string ListStarterSubTitle
        {
            get
            {
                var culture = DependencyService.Get<SELLEZO.Localization.ILocalize>().GetCurrentCultureInfo();

                if (culture.EnglishName.Contains("Spanish"))
                    return ListStarter.ListStarterSpanishSubTitle;

                return ListStarter.ListStarterSubTitle;
            }
        }

        public string ListStarterDescription
        {
            get
            {
                var culture = DependencyService.Get<SELLEZO.Localization.ILocalize>().GetCurrentCultureInfo();

                if (culture.EnglishName.Contains("Spanish"))
                    return ListStarter.ListStarterSpanishDescription;

                return ListStarter.ListStarterDescription;
            }
        }

        public List<ListStarter.ListStarterImage> ListStarterImages { get { return ListStarter.ListStarterImages; } }

        public bool IsSeeAll { get; set; }

        /// <summary>
        /// Returns the first image's absolute URL. Falls back to a placeholder when there are no
        /// images or the first one has no URL.
        /// </summary>
        public string ListStarterImageAbsoluteURL
        {
            get
            {
                string listStarterImg = "https://via.placeholder.com/375x272";
                // With a null ListStarter or a null image list the comparison becomes null > 0,
                // which is false, so the placeholder is kept.
                if (ListStarter?.ListStarterImages?.Count > 0)
                {
                    // Only a null URL keeps the placeholder. An empty or whitespace URL passes
                    // this check, and the nested getter then returns an empty string.
                    if(ListStarter.ListStarterImages[0].ListStarterImageURL != null)
                    listStarterImg = ListStarter.ListStarterImages[0].ListStarterImageAbsoluteURL;
                }

                return listStarterImg;
            }
        }
    }
}
