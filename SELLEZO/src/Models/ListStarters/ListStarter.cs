/*
 * Maps a list-starter record from JSON under the camel-case names in each JsonProperty attribute.
 * The record carries English and Spanish text, display flags, timestamps and its images. The
 * nested image type turns a stored image path into a full URL by prefixing the list-starter image
 * base address when the path does not already start with it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SELLEZO.Models.ListStarters
{
    public class ListStarter
    {
        [JsonProperty("listStarterID")]
        public string ListStarterID { get; set; }

        [JsonProperty("listStarterTitle")]
        public string ListStarterTitle { get; set; }

        [JsonProperty("listStarterSpanishTitle")]
        public string ListStarterSpanishTitle { get; set; }

        [JsonProperty("listStarterSubTitle")]
        public string ListStarterSubTitle { get; set; }

        [JsonProperty("listStarterSpanishSubTitle")]
        public string ListStarterSpanishSubTitle { get; set; }

        [JsonProperty("listStarterDescription")]
        public string ListStarterDescription { get; set; }

        [JsonProperty("listStarterSpanishDescription")]
        public string ListStarterSpanishDescription { get; set; }

        [JsonProperty("isCarouselDisplay")]
        public bool IsCarouselDisplay { get; set; }

        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        [JsonProperty("dateAdded")]
        public DateTime DateAdded { get; set; }

        [JsonProperty("dateModified")]
        public DateTime DateModified { get; set; }

        [JsonProperty("listStarterImages")]
        public List<ListStarterImage> ListStarterImages { get; set; }

        [JsonProperty("totalCount")]
        public int TotalCount { get; set; }

        public class ListStarterImage
        {
            [JsonProperty("listStarterID")]
            public string ListStarterID { get; set; }

            [JsonProperty("listStarterImageID")]
            public string ListStarterImageID { get; set; }

            [JsonProperty("listStarterImageURL")]
            public string ListStarterImageURL { get; set; }

            [JsonProperty("isActive")]
            public bool IsActive { get; set; }

            public string ListStarterImageAbsoluteURL
            {
                get
                {
                    // Treating null as empty keeps StartsWith from throwing. A path that already
                    // starts with the base address falls through and is returned unchanged, so the
                    // prefix is never doubled.
                    if (!(ListStarterImageURL ?? "").StartsWith(Constants.HTTPStrings.JALVIRIO.LIST_STARTER_BASE_IMG_URL))
                    {
                        // A blank or whitespace path gives an empty string rather than a bare base
                        // address. Any other path is appended directly with no separator added, so
                        // img.png becomes the base address immediately followed by img.png.
                        if (!String.IsNullOrWhiteSpace(ListStarterImageURL))
                            return Constants.HTTPStrings.JALVIRIO.LIST_STARTER_BASE_IMG_URL + ListStarterImageURL;
                        else
                            return string.Empty;
                    }

                    return ListStarterImageURL;
                }
            }
        }
    }
}
