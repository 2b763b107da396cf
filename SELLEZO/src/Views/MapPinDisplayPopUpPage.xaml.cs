/*
 * Fills a popup with one store's street line, an "opens soon" note and today's hours, all read
 * from the StoreRoot passed to the constructor. That same object then becomes the binding context
 * through MapPinDisplayPopupViewModel. Today's hours come from the comma-separated WorkingHours
 * string: the code picks the segment for the current weekday and strips its day-range prefix. When
 * the popup disappears it forces a garbage collection and reports any exception to App Center
 * Crashes.
 */
using Microsoft.AppCenter.Crashes;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SELLEZO.Constants;
using static SELLEZO.Constants.Themes;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Settings;
using SELLEZO.ViewModels;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views
{
    public partial class MapPinDisplayPopUpPage : PopupPage
    {
        /// <summary>
        /// Holds the store given to the constructor; assigned only after all labels are filled.
        /// </summary>
        private StoreRoot StoreLocatorResult;

        /// <summary>
        /// Leaves every label at its XAML default and sets no binding context.
        /// </summary>
        public MapPinDisplayPopUpPage()
        {
            InitializeComponent();
        }

        public MapPinDisplayPopUpPage(StoreRoot aStoreLocatorResult)
        {
            InitializeComponent();
            banner.TextColor = Color.FromHex(ElveMex.MainHeaderTextColor);
            // The address labels and the opening-date check run only when AddressLine2 is
            // non-null; otherwise those labels keep their XAML text.
            if (aStoreLocatorResult.Address.AddressLine2 != null)
            {
                heartIconImageButton.IsVisible = !aStoreLocatorResult.IsLiquorStore;
                Address.Text = aStoreLocatorResult.Address.AddressLine2.ToTitleCase() + ", ";
                city.Text = aStoreLocatorResult.Address.City.ToTitleCase() + ", ";
                state.Text = aStoreLocatorResult.Address.State.ToTitleCase() + ", " + aStoreLocatorResult.Address.Zipcode;
                if (string.IsNullOrWhiteSpace(aStoreLocatorResult.StoreOpenDate.ToString()))
                {
                    OpenLabelText.Text = "";
                }
                else
                {
                    DateTime lStoreOpenDate = aStoreLocatorResult.StoreOpenDate;
                    DateTime tTodaysDate = DateTime.Now;
                    // Fractional days count: an opening 10 days ahead gives 10, which shows the
                    // note and hides the heart; exactly 14, 20, or any past date (negative) clears
                    // the label.
                    double tTotalDays = (lStoreOpenDate - tTodaysDate).TotalDays;
                    if (tTotalDays < 14 && tTotalDays > 0)
                    {
                        OpenLabelText.Text = TranslateExtension.ProvideValue("StoreOpensSoonText");
                        heartIconImageButton.IsVisible = false;
                    }
                    else
                    {
                        OpenLabelText.Text = "";
                    }
                }
            }

            // Set whether or not AddressLine2 was present.
            heartIconImageButton.LiquorStoreHeartIconImage = aStoreLocatorResult.Location.LocationTypeDescription;
            string todaysDateOfWeek = DateTime.Now.DayOfWeek.ToString();

            // A hidden heart icon (liquor store, or opening within 14 days) or missing hours hides
            // the hours label entirely.
            if (aStoreLocatorResult.WorkingHours != null && heartIconImageButton.IsVisible)
            {
                // Segment positions depend on the first one: if it contains "MON - THU:", Friday
                // is index 1, Saturday 2 and Sunday 3; otherwise Saturday is 1 and Sunday 2.
                string[] tWorkingHours = aStoreLocatorResult.WorkingHours.Split(',');
                // DayOfWeek.ToString yields English names regardless of culture, so these
                // lowercase comparisons match on any device language.
                if (todaysDateOfWeek.ToLower() == "monday"|| todaysDateOfWeek.ToLower() == "tuesday"||
                     todaysDateOfWeek.ToLower() == "wednesday" || todaysDateOfWeek.ToLower() == "thursday"||
                     todaysDateOfWeek.ToLower() == "friday")
                {
                    if (tWorkingHours.Length >=1 && tWorkingHours[0] != null) 
                    {
                        if (tWorkingHours[0].Contains("MON - THU:"))
                        {
                            // Friday reads segment 1 and strips either "FRI - SAT:" or "FRI:";
                            // with fewer than two segments the label keeps its XAML text.
                            if (todaysDateOfWeek.ToLower() == "friday")
                            {
                                if (tWorkingHours.Length >= 2)
                                {
                                    storeHoursToday.Text = TranslateExtension.ProvideValue("MapPinDisplayStoreHoursTodayAID") + tWorkingHours[1].Replace("FRI - SAT:", string.Empty).Replace("FRI:", string.Empty);
                                }
                            }
                            else
                            {
                                storeHoursToday.Text = TranslateExtension.ProvideValue("MapPinDisplayStoreHoursTodayAID") + tWorkingHours[0].Replace("MON - THU:", string.Empty);
                            }
                        }
                        else
                        {
                            // Without a "MON - THU:" split, every weekday including Friday uses
                            // the first segment minus "MON - FRI:".
                            storeHoursToday.Text = TranslateExtension.ProvideValue("MapPinDisplayStoreHoursTodayAID") + tWorkingHours[0].Replace("MON - FRI:", string.Empty);
                        }
                    }
                }
                // The length required (3 or 2) follows the layout, so the index read below is in
                // range. For "MON - FRI: 9-5,SAT: 10-4" on Saturday, " 10-4" is appended with its
                // leading space, since Replace does not trim.
                if(todaysDateOfWeek.ToLower() == "saturday" && tWorkingHours.Length >= (tWorkingHours[0].Contains("MON - THU:") ? 3 : 2) && tWorkingHours[1] != null)
                {
                    if (tWorkingHours[0].Contains("MON - THU:"))
                    {
                        storeHoursToday.Text = TranslateExtension.ProvideValue("MapPinDisplayStoreHoursTodayAID") + tWorkingHours[2].Replace("SAT:", string.Empty);
                    }
                    else
                    {
                        storeHoursToday.Text = TranslateExtension.ProvideValue("MapPinDisplayStoreHoursTodayAID") + tWorkingHours[1].Replace("SAT:", string.Empty);
                    }
                }
                // Same pattern as Saturday, shifted one segment later: 4 segments are needed in
                // the split layout, 3 otherwise.
                if(todaysDateOfWeek.ToLower() == "sunday" && tWorkingHours.Length >= (tWorkingHours[0].Contains("MON - THU:") ? 4 : 3) && tWorkingHours[2] != null)
                {
                    if (tWorkingHours[0].Contains("MON - THU:"))
                    {
                        storeHoursToday.Text = TranslateExtension.ProvideValue("MapPinDisplayStoreHoursTodayAID") + tWorkingHours[3].Replace("SUN:", string.Empty);
                    }
                    else
                    {
                        storeHoursToday.Text = TranslateExtension.ProvideValue("MapPinDisplayStoreHoursTodayAID") + tWorkingHours[2].Replace("SUN:", string.Empty);
                    }
                }
            }
            else
            {
                storeHoursToday.IsVisible = false;
            }
            StoreLocatorResult = aStoreLocatorResult;
            // Built after the labels, so the view model receives the same StoreRoot the labels
            // were filled from.
            BindingContext = new MapPinDisplayPopupViewModel(aStoreLocatorResult);
        }

        protected override void OnDisappearing()
        {
            // A failure is sent to Crashes instead of propagating, and base.OnDisappearing still
            // runs afterwards.
            try
            {
                GC.Collect();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
            base.OnDisappearing();
        }

        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }
    }
}
