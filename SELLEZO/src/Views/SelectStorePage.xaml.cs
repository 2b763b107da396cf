/*
 * Runs a store search page in which typing goes to an AutoSuggestBox. Each typed change is
 * forwarded to an in-code PlacesBar, whose PlacesRetrieved event refills the suggestion list. A
 * chosen suggestion or a submitted query is written to SelectStoreViewModel.CityStateZipText
 * before the view model's search runs, but numeric queries shorter than five characters get a
 * toast instead. While visible, the page listens for "Zipcode" and "Navi" messages from the view
 * model, and "Navi" opens SeeStoreDetailsPage modally. Leaving removes the first open popup and
 * clears the location-service flag, and several handlers zero the static promo-tile counter.
 */
using Rg.Plugins.Popup.Services;
using DurianCode.PlacesSearchBar;
using SELLEZO.Constants;
using SELLEZO.Helpers;
using SELLEZO.Settings;
using SELLEZO.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter.Crashes;
using dotMorten.Xamarin.Forms;
using SELLEZO.Views.Store;
using SELLEZO.Localization;
using SELLEZO.Controls;

namespace SELLEZO.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectStorePage : ContentPage
    {
        private string GooglePlacesApiKey;
        /// <summary>
        /// Null when BindingContext is not a SelectStoreViewModel; each handler checks this before
        /// using it.
        /// </summary>
        private SelectStoreViewModel ViewModel => BindingContext as SelectStoreViewModel;
        /// <summary>
        /// Same instance as the binding context, kept so OnAppearing can reset its navigation flag.
        /// </summary>
        private SelectStoreViewModel selectStoreViewModel;
        /// <summary>
        /// Reused across lookups; ItemsSource is set to null before refilling so the AutoSuggestBox
        /// picks up the changed contents.
        /// </summary>
        private List<string> filteredLocations = new List<string>();
        /// <summary>
        /// Used only as a lookup engine: its Text is fed from the AutoSuggestBox and its results
        /// come back through PlacesRetrieved.
        /// </summary>
        private PlacesBar search_bar = new PlacesBar();

        /// <summary>
        /// Checked in Navi and reset in OnDisappearing.
        /// </summary>
        bool IsStoreDetailsPageAlreadyNavigated = false;

        /// <summary>
        /// isFromGuestUser goes to the view model, which then opens on the map first.
        /// </summary>
        public SelectStorePage(bool isFromGuestUser)
        {
            InitializeComponent();
            BindingContext = selectStoreViewModel = new SelectStoreViewModel(isFromGuestUser);
            GooglePlacesApiKey = Variables.GOOGLE_MAPS_ANDROID_API_KEY;
            search_bar.ApiKey = GooglePlacesApiKey;
            // The handler is attached after the key is set, so lookups triggered from typing carry
            // the key.
            search_bar.PlacesRetrieved += Search_Bar_PlacesRetrieved;
        }

        private void StoreLocatorLV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // Clears the selection so the tapped row does not stay selected.
                StoreLocatorLV.SelectedItem = null;
            }
            catch (Exception ex)
            {
                ex.LoggingError("", "", "", "StoreLocatorLV_ItemTapped");
            }

        }

        private void Search_Bar_PlacesRetrieved(object sender, AutoCompleteResult result)
        {
            try
            {
                // Place descriptions replace the whole list; earlier suggestions are discarded.
                if (result.AutoCompletePlaces != null && result.AutoCompletePlaces.Count > 0)
                {
                    Autosug.ItemsSource = null;
                    filteredLocations.Clear();
                    foreach (var item in result.AutoCompletePlaces)
                    {
                        filteredLocations.Add(item.Description);
                    }

                    Autosug.ItemsSource = filteredLocations;
                }
                else if (Regex.IsMatch(Autosug.Text, "^\\d+$"))
                {
                    Autosug.ItemsSource = null;
                    filteredLocations.Clear();
                    filteredLocations.Add(Autosug.Text);
                    Autosug.ItemsSource = filteredLocations;
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        private void AutoSuggestBox_TextChanged(AutoSuggestBox sender, AutoSuggestBoxTextChangedEventArgs args)
        {
            try
            {
                // Only user typing is forwarded, so the programmatic Text set in SuggestionChosen
                // does not start another lookup; the text is lowercased first.
                if (args.Reason == AutoSuggestionBoxTextChangeReason.UserInput && !string.IsNullOrWhiteSpace(sender.Text))
                {
                    string lstring = sender.Text.ToLower();
                    search_bar.Text = lstring;
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        private void AutoSuggestBox_SuggestionChosen(AutoSuggestBox sender, AutoSuggestBoxSuggestionChosenEventArgs args)
        {
            try
            {
                sender.Text = args.SelectedItem.ToString();

                if (ViewModel != null)
                {
                    // "606" shows the error toast and skips the search, "60601" is searched, and
                    // "Chicago" is not numeric so it is searched too.
                    if (IsNumeric(sender.Text) && sender.Text.Length < 5)
                    {
                        ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("ProfilePageErrorMessage5"));
                        return;
                    }
                    ViewModel.CityStateZipText = sender.Text;
                    ViewModel.ExecuteSearchCommand();
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Accepts digits and '.' only, so "12.5" is true and "12a" false; an empty string returns
        /// true because the loop never runs.
        /// </summary>
        public bool IsNumeric(string s)
        {
            foreach (char c in s)
            {
                if (!char.IsDigit(c) && c != '.')
                {
                    return false;
                }
            }
            return true;
        }

        private void AutoSuggestBox_QuerySubmitted(AutoSuggestBox sender, AutoSuggestBoxQuerySubmittedEventArgs args)
        {
            try
            {
                // Handles Enter without a picked suggestion; picked ones go through
                // SuggestionChosen instead.
                if (args.ChosenSuggestion == null && ViewModel != null && !string.IsNullOrEmpty(args.QueryText))
                {
                    if (IsNumeric(args.QueryText) && args.QueryText.Length < 5)
                    {
                        ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("ProfilePageErrorMessage5"));
                        return;
                    }

                    ViewModel.CityStateZipText = args.QueryText;
                    ViewModel.ExecuteSearchCommand();
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Each subscription is removed before being added, so repeated appearances do not
            // stack duplicate handlers.
            MessagingCenter.Unsubscribe<SelectStoreViewModel, string>(this, "Zipcode");
            MessagingCenter.Subscribe<SelectStoreViewModel, string>(this, "Zipcode", (sender, arg) =>
            {
                LocatorZip(arg);
            });
            MessagingCenter.Unsubscribe<SelectStoreViewModel, StoreRoot>(this, "Navi");
            MessagingCenter.Subscribe<SelectStoreViewModel, StoreRoot>(this, "Navi", (sender, arg) =>
            {
                Navi(arg);
            });
            if (selectStoreViewModel != null)
            {
                // Resets the view model's own navigation guard every time the page shows.
                selectStoreViewModel.IsDetailsPageAlreadyNavigated = false;
            }

            // Stays true while the page is visible; OnDisappearing sets it back to false.
            ApplicationSettings.IsLocationServicePageOpen = true;
        }
        public void LocatorZip(string data)
        {
        }

        protected override bool OnBackButtonPressed()
        {
            // When this page sits on the modal stack, back closes it through ClosePopup and
            // returns true to consume the press.
            if (Application.Current.MainPage.Navigation.ModalStack.Any(p => p is SelectStorePage))
            {
                HTTPStrings.PromoTileSelectStoreCount = 0;
                ClosePopup();
                return true;
            }
            return base.OnBackButtonPressed();
        }
        public async void ClosePopup()
        {
            try
            {
                // Pops the topmost modal page; nothing happens when no modal is open.
                if (Application.Current.MainPage.Navigation.ModalStack.Count > 0)
                {
                    HTTPStrings.PromoTileSelectStoreCount = 0;
                    await Application.Current.MainPage.Navigation.PopModalAsync();
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }
        public async void Navi(StoreRoot aItem)
        {
            // Unsubscribes before doing anything else, so only the first "Navi" message opens a
            // details page until OnAppearing subscribes again.
            MessagingCenter.Unsubscribe<SelectStoreViewModel, StoreRoot>(this, "Navi");
            HTTPStrings.PromoTileSelectStoreCount = 0;
            if (IsStoreDetailsPageAlreadyNavigated == true)
            {
                return;
            }
            IsStoreDetailsPageAlreadyNavigated = false;
            await Navigation.PushModalAsync(new SeeStoreDetailsPage(aItem, false));
        }

        protected override async void OnDisappearing()
        {
            try
            {
                // Removes only the first popup in the stack, with animation.
                var popStack = PopupNavigation.Instance.PopupStack;
                if (popStack.Count > 0)
                {
                    HTTPStrings.PromoTileSelectStoreCount = 0;
                    await PopupNavigation.Instance.RemovePageAsync(popStack[0], true);
                }
                IsStoreDetailsPageAlreadyNavigated = false;
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
            // Outside the try block, so these run after the awaited removal or after the catch if
            // it throws.
            ApplicationSettings.IsLocationServicePageOpen = false;
            base.OnDisappearing();
            GC.Collect();
        }
        /// <summary>
        /// Searches with whatever CityStateZipText currently holds, without the short-number check
        /// the suggestion box applies.
        /// </summary>
        private void CityZipState_Completed(object sender, EventArgs e)
        {
            try
            {
                HTTPStrings.PromoTileSelectStoreCount = 0;
                if (ViewModel != null)
                {
                    ViewModel.ExecuteSearchCommand();
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }
    }
}
