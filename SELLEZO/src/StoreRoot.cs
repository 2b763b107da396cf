/*
 * Describes a store and derives display values from its raw fields: comma-joined address lines, a
 * liquor flag from the location type, and opens-soon checks that compare StoreOpenDate with the
 * current time against a 14-day window. The derived getters read Address, Location and
 * StoreOpenDate directly, so Address and Location must be set before those getters run.
 * BannerStoreType and OpensSoonText take their text from the theme and localization helpers.
 */
using System;
using System.Collections.Generic;
using static SELLEZO.Constants.Themes;
using SELLEZO.Helpers;
using SELLEZO.Localization;

namespace SELLEZO
{
    public class StoreRoot
    {
        public List<Timing> Timings { get; set; }
        public string DepartmentList { get; set; }
        public int StoreCode { get; set; }
        public string ParentStore { get; set; }
        public string ChildStoreRelation { get; set; }
        public string ChildPhone { get; set; }
        public int StoreSize { get; set; }
        public List<Object> DepartmentFlags { get; set; }
        public string StoreName { get; set; }
        public string StoreOpenTime { get; set; }
        public string StoreCloseTime { get; set; }
        public string StoreInformation { get; set; }
        public string TimeZone { get; set; }
        public Address Address { get; set; }
        public Location Location { get; set; }

        public string Phone { get; set; }
        public Pharmacy Pharmacy { get; set; }
        public MediaLink MediaLink { get; set; }
        public Promotion Promotion { get; set; }

        public string WorkingHours { get; set; }
        public string PharmacyHours { get; set; }
        public double Distance { get; set; }
        public string WeeklyAds { get; set; }
        public bool OnlineGrocery { get; set; }
        public String Chain_ID { get; set; }

        public string StoreBannerTypDesc { get; set; }
        public DateTime StoreOpenDate { get; set; }
        public DateTime StoreCloseDate { get; set; }
        public int? ChildStore { get; set; }

        public bool IsLiquorStore
        {
            get
            {
                // The description is lowercased before comparing, so "Liquor" and "LIQUOR" also
                // match. Location and its LocationTypeDescription must be non-null here.
                if (Location.LocationTypeDescription.ToLower() == "liquor")
                {
                    return true;
                }
                return false;
            }
        }

        public string makemystoreimg {
            get { return _imageSource; }
            set
            {
                _imageSource = value;
            }
        }
        /// <summary>
        /// Image name returned by makemystoreimg until a value is assigned.
        /// </summary>
        private string _imageSource = "MakeMyStoreT.png";
        public string FullAddress
        {
            get
            {
                // Blank parts become empty strings instead of being dropped, so every separator
                // stays; with all parts blank and a null Zipcode the result is ", , ,". The zip
                // code follows its comma with no space.
                string AddressLine2 = !string.IsNullOrWhiteSpace(Address.AddressLine2) ? Address.AddressLine2.ToTitleCase() : "";
                string City = !string.IsNullOrWhiteSpace(Address.City) ? Address.City.ToTitleCase() : "";
                string State = !string.IsNullOrWhiteSpace(Address.State) ? Address.State.ToTitleCase() : "";
                return string.Format("{0}, {1}, {2},{3}",
                    AddressLine2,
                    City,
                    State,
                    Address.Zipcode ?? ""
                                );
            }
        }

        public string TwoLineFullAddress
        {
            get
            {
                string AddressLine2 = !string.IsNullOrWhiteSpace(Address.AddressLine2) ? Address.AddressLine2.ToTitleCase() : "";
                string City = !string.IsNullOrWhiteSpace(Address.City) ? Address.City.ToTitleCase() : "";
                string State = !string.IsNullOrWhiteSpace(Address.State) ? Address.State.ToTitleCase() : "";
                // Same layout as FullAddress, except that a newline before the city starts a
                // second line after the AddressLine2 text and its comma.
                return string.Format("{0}, {1}, {2},{3}",
                    AddressLine2,
                    "\n" + City,
                    State,
                    Address.Zipcode ?? ""
                                );
            }
        }

        public bool IsOpening
        {
            get
            {
                if (String.IsNullOrWhiteSpace(StoreOpenDate.ToString()))
                {
                    return true;
                }
                DateTime date = StoreOpenDate;

                // Positive when the open date is ahead; for example, 10 days ahead gives false,
                // while 20 days ahead, a past date or an unset DateTime (far in the past) gives
                // true.
                double daysClosingdate = (date - DateTime.Now).TotalDays;
                if (daysClosingdate < 14 && daysClosingdate > 0)
                {
                    return false;
                }
                return true;
            }
        }
        /// <summary>
        /// False while the store opens within the next 14 days or when IsLiquorStore is true,
        /// otherwise true.
        /// </summary>
        public bool IsOpeningAndLiquor
        {
            get
            {
                DateTime date = StoreOpenDate;

                double daysClosingdate = (date - DateTime.Now).TotalDays;
                // Same 14-day window as IsOpening, combined with IsLiquorStore, so Location must
                // also be set.
                if ((daysClosingdate < 14 && daysClosingdate > 0) ||
                    IsLiquorStore)
                {
                    return false;
                }
                return true;
            }
        }

        public string OpensSoonText
        {
            get
            {
                if (String.IsNullOrWhiteSpace(StoreOpenDate.ToString()))
                {
                    return " ";
                }
                DateTime date = StoreOpenDate;

                double daysClosingdate = (date - DateTime.Now).TotalDays;
                // The localized "StoreOpensSoonText" is returned only inside the window; every
                // other case yields a single space, not an empty string.
                if (daysClosingdate < 14 && daysClosingdate > 0)
                {
                    return TranslateExtension.ProvideValue("StoreOpensSoonText");
                }
                return " ";
            }
        }
        public string BannerStoreType
        {
            get
            {
                // Requires Location, and puts a space between the theme's banner text and the
                // location type.
                return ElveMex.BannerTxt + " " + Location.LocationTypeDescription;
            }
        }
    }
}
