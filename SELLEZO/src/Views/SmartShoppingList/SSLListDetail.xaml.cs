/*
 * Code-behind for a shopping-list detail page. It builds an SSLListDetailViewModel from the
 * organizer view model and the chosen list, binds the page to it, and lets the view model drive
 * the page through three events: cancel search, start search and show FAB. Search-entry events
 * pass their work to the view model. The page itself moves the header between its product layout
 * and its search layout by rewriting grid row heights, column widths, paddings and margins.
 * Messaging subscriptions open in OnAppearing and close in OnDisappearing, so the two must stay
 * paired, and off the home page, list scrolling shows or hides the floating action button.
 */
using Acr.UserDialogs;
using SELLEZO.Controls;
using SELLEZO.Helpers;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.ViewModels.Home;
using SELLEZO.ViewModels.SmartShoppingList;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using static Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page;
using Xamarin.Forms.Xaml;
using SELLEZO.Localization;
using System.ComponentModel;

namespace SELLEZO.Views.SmartShoppingList
{
    /// <summary>
    /// This is the page that holds all of the SSL items, allows for searching and navigating to different pages
    /// </summary>
    public partial class SSLListDetail : SSLPopupPage
    {

        #region Variables

        /// <summary>
        /// Each field holds its Animation only until that animation's finished callback sets it
        /// back to null. Several commits below reuse the same expand and shrink fields one after
        /// another.
        /// </summary>
        private Animation hideTitleRowAnimation;
        private Animation hideLocationRowAnimaton;
        private Animation showTitleRowAnimation;
        private Animation showLocationRowAnimation;
        private Animation expandSearchBarAnimation;
        private Animation shrinkSearchBarAnimation;

        #endregion

        #region DataBinding

        /// <summary>
        /// Created in the constructor and set as BindingContext. Every handler below reads it, so
        /// it stays null only if construction failed before it was assigned.
        /// </summary>
        public SSLListDetailViewModel ViewModel { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// isShowCouponEnabled defaults to false and goes straight to the view model. Exceptions
        /// during setup are reported and swallowed, so the caller can still receive a partly built
        /// page.
        /// </summary>
        public SSLListDetail(SSLListOrganizerViewModel viewModel, ShoppingListDisplay shoppingList, bool isShowCouponEnabled=false)
        {
            try
            {
                InitializeComponent();

                // Create the view model
                ViewModel = new SSLListDetailViewModel(viewModel, shoppingList, isShowCouponEnabled)
                {
                    CurrentPage = this
                };

                BindingContext = ViewModel;

                // The view model raises these events to switch the header between its product and
                // search layouts.
                ViewModel.PerformCancelAnimation += AnimateToProductHeader;
                ViewModel.PerformSearchAnimation += ShowSearchScreen;
                // The list selector follows the static HomePageViewModel.IsHomePage flag as it
                // stands at construction time. Changing the flag later does not update this page.
                if (HomePageViewModel.IsHomePage)
                {
                    ViewModel.ShouldShowListSelector = true;
                }
                else
                {
                    ViewModel.ShouldShowListSelector = false;
                }
                ViewModel.ShowFabButton += ShowFabButton;
                NavigationPage.SetHasNavigationBar(this, false);

                // On iOS the page uses the view model's hex PageBackColor, and on other platforms
                // it is transparent.
                BackgroundColor = Device.RuntimePlatform == Device.iOS ? Color.FromHex(ViewModel.PageBackColor) : BackgroundColor = Color.Transparent;

                //We don't want the scroll events to modify the FAB in homepage.
                if (!HomePageViewModel.IsHomePage)
                {
                    productList.PropertyChanged += ProductList_PropertyChanged;
                }
             }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            // The empty-list text joins a localized prefix, the parent view model's FabIconColor,
            // a space and a second localized string.
            this.EmptyProductListLabel.Text = TranslateExtension.ProvideValue("SSLListTapthe") + viewModel.FabIconColor + " " + TranslateExtension.ProvideValue("EmptyProductListText");
        }

        #endregion

        #region Methods
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // On iOS the grid is pulled down by the total vertical safe-area inset. For example,
            // insets of 44 top and 34 bottom give a bottom margin of -78. When any inset exists,
            // the product list gets a bottom margin of twice that, 156, and the empty and
            // hide-checked layouts are shifted up by 78.
            if (Device.RuntimePlatform == Device.iOS)
            {
                var safeInsets = On<iOS>().SafeAreaInsets();
                grid.Margin = new Thickness(0, 0, 0, -(safeInsets.VerticalThickness));
                if (safeInsets.VerticalThickness > 0)
                {
                    emptyLayout.Margin = new Thickness(48, -(safeInsets.VerticalThickness), 48, 0);
                    productList.Margin = new Thickness(0, 0, 0, safeInsets.VerticalThickness + safeInsets.VerticalThickness);
                    HideCheckedItemsLayout.Margin = new Thickness(0, -(safeInsets.VerticalThickness), 0, 0);
                }
            }

            // Subscriptions opened here are closed in OnDisappearing. The recommended-products
            // view model is optional, hence the null check.
            this.ViewModel.SubscribeMessagingCenters();
            if (this.ViewModel.RecommendedProductsVM != null) { this.ViewModel.RecommendedProductsVM.SubscribeToShoppingListRefresh(); }
            
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Coupon visibility is reset each time the page leaves the screen, before the
            // subscriptions are dropped.
            this.ViewModel.ResetCouponVisibility();
            this.ViewModel.UnSubscribeMessagingCentres();
            if (this.ViewModel.RecommendedProductsVM != null) { this.ViewModel.RecommendedProductsVM.UnsubscribeFromShoppingListRefresh(); }
        }

        /// <summary>
        /// Back is consumed by the first open layer in this order: coupon details sheet, search
        /// mode, the parent view model's expanded wallet sheet, then store details. Only when none
        /// of these is open does the default back handling run.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (ViewModel.IsDetailsView_Visible)
            {
                // The sheet slides down by its own height over 500 ms, then it is hidden and its
                // offset is reset to 0 so it shows in place the next time it opens. The method
                // returns true straight away, so back is consumed before the slide finishes.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await viewCouponDeals.TranslateTo(0, viewCouponDeals.Height, 500, Easing.SinOut);
                    ViewModel.IsDetailsView_Visible = false;
                    viewCouponDeals.TranslationY = 0;
                });

                return true;
            }
            else
            {
                if (ViewModel.InSearchMode)
                {
                    // CancelSearch gets true on the back button and false from the Cancel tap.
                    ViewModel.CancelSearch(true);
                    return true;
                }
                else
                {
                    if (ViewModel.ParentVM.WalletSheet.IsExpanded)
                    {
                        ViewModel.ParentVM.OnBackButtonPressed();
                        return true;
                    }
                    else
                    {
                        if (ViewModel.ShowStoreDetails)
                        {
                            ViewModel.ShowStoreDetails = false;
                            return true;
                        }
                    }
                }
            }
            return base.OnBackButtonPressed();



        }

        /// <summary>The switch has set IsShowCouponEnabled through its binding; the view model saves it and loads the coupons.</summary>
        private void ShowCouponsToggled(object sender, ToggledEventArgs e)
        {
            ViewModel?.ShowCouponToggleCommand.Execute(null);
        }

        private void searchEntry_Completed(object sender, EventArgs e)
        {
            // While a search is still running, Enter only sets a flag for the view model to act on
            // when results arrive. Otherwise EnterPressed runs on a worker thread.
            if (ViewModel.IsSearching)
            {
                ViewModel.userPressedEnterOnSearch = true;
                return;
            }

            // When they hit Enter on the keyboard, if there are no search results, this will add the
            // text to the list, if there are search results, this will add the first one into
            // the shopping list - it re-calls the search so that the search results come out a little
            // sloppily since they weren't cleared during the initial search since we jump back into the
            // shopping list
            Task.Run(async () => await ViewModel.EnterPressed());
        }

        private void searchEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // When they type something, we want to refresh the shopping list with the text they've
            // typed - if nothing showed up, the list will be empty and they can add text themselves
            // otherwise they can click the results that are shown. SearchEvent starts here, not
            // on a worker, so IsSearching is set before a Completed that follows at once.
            _ = ViewModel.SearchEvent();

            
        }

		private void searchEntry_Unfocused(object sender, FocusEventArgs e)
        {
        }

		/// <summary>
		/// Focusing the entry is one way into search mode. The view model's search event is the
		/// other.
		/// </summary>
		private void searchEntry_Focused(object sender, FocusEventArgs e)
        {
            ShowSearchScreen();
        }


        /// <summary>
        /// The FAB is hidden and the search flags are reset before the header animates.
        /// GoingIntoSearchMode then runs on a worker thread, so the UI thread does not wait on it.
        /// </summary>
        public void ShowSearchScreen(object param = null)
        {
            frmFab.IsVisible = false;
            ViewModel.InSearchMode = true;
            ViewModel.userPressedEnterOnSearch = false;
            ViewModel.SearchResultsEmpty = false;
            AnimateToSearchHeader();
            Task.Run(() => ViewModel.GoingIntoSearchMode());
        }

        /// <summary>
        /// Each animation callback ignores the progress value d and writes the final layout value
        /// on every frame. The title and location rows collapse to 0, the search column goes to 0
        /// width, the cancel column grows to Auto, and the padding and frame margin tighten.
        /// </summary>
        private void AnimateToSearchHeader()
        {
            hideTitleRowAnimation = new Animation
            (
                d => this.TitleRowDefinition.Height = new GridLength(0, GridUnitType.Absolute),
                0,
                1,
                Easing.SpringIn,
                () => hideTitleRowAnimation = null
            );
            // Commit runs at a 16 ms frame rate for 250 ms, keyed by name on this page.
            hideTitleRowAnimation.Commit(this, "Hide Title", 16, 250);

            // Hide the location row
            hideLocationRowAnimaton = new Animation
            (
                d => this.LocationRowDefinition.Height = new GridLength(0, GridUnitType.Absolute),
                0,
                1,
                Easing.SpringIn,
                () => hideLocationRowAnimaton = null
            );
            hideLocationRowAnimaton.Commit(this, "Hide Location", 16, 250);

            // Increasing the search box size
            expandSearchBarAnimation = new Animation
            (
                d => this.searchColumnDefinition.Width = new GridLength(0, GridUnitType.Absolute),
                0,
                1,
                Easing.SpringIn,
                () => expandSearchBarAnimation = null
            );
            expandSearchBarAnimation.Commit(this, "Decrease Padding Search Row", 16, 250);


            // Decreasing outter padding
            expandSearchBarAnimation = new Animation
            (
                d => this.searchHeaderContainerGrid.Padding= new Thickness(0, 5, 24, 16),
                0,
                1,
                Easing.SpringIn,
                () => expandSearchBarAnimation = null
            );
            expandSearchBarAnimation.Commit(this, "Decrease Padding Search Row", 16, 250);

            // Increasing the cancel box size
            expandSearchBarAnimation = new Animation
            (
                d => this.cancelColumnDefinition.Width = new GridLength(1, GridUnitType.Auto),
                0,
                1,
                Easing.SpringIn,
                () => expandSearchBarAnimation = null
            );
            expandSearchBarAnimation.Commit(this, "Increase Cancel Column Size", 16, 250);

            // Decreasing the search bar margin
            expandSearchBarAnimation = new Animation
            (
                d => this.searchRowFrame.Margin = new Thickness(0, 0, 16, 0),
                0,
                1,
                Easing.SpringIn,
                () => expandSearchBarAnimation = null
            );
            expandSearchBarAnimation.Commit(this, "Decrease Frame Margin Search Row", 16, 250);
        }

        /// <summary>
        /// This reverses AnimateToSearchHeader. It shows the FAB, restores the title and location
        /// rows to Auto, sets the search and cancel columns to 24, and sets the padding back to
        /// 24,0,24,0 and the frame margin to 16,0,16,0.
        /// </summary>
        private void AnimateToProductHeader(object param = null)
        {
            frmFab.IsVisible = true;
            // Show the title row
            showTitleRowAnimation = new Animation
            (
                d => this.TitleRowDefinition.Height = new GridLength(1, GridUnitType.Auto),
                0,
                1,
                Easing.SpringIn,
                () => showTitleRowAnimation = null
            );
            showTitleRowAnimation.Commit(this, "Show Title", 16, 250);

            // Show the location row
            showLocationRowAnimation = new Animation
            (
                d => this.LocationRowDefinition.Height = new GridLength(1, GridUnitType.Auto),
                0,
                1,
                Easing.SpringIn,
                () => showLocationRowAnimation = null
            );
            showLocationRowAnimation.Commit(this, "Show Location", 16, 250);

            // Decreasing the search box size
            shrinkSearchBarAnimation = new Animation
            (
                d => this.searchColumnDefinition.Width = new GridLength(24, GridUnitType.Absolute),
                0,
                1,
                Easing.SpringIn,
                () => shrinkSearchBarAnimation = null
            );
            shrinkSearchBarAnimation.Commit(this, "Decrease Padding Search Row", 16, 250);

            // Decreasing outter padding
            shrinkSearchBarAnimation = new Animation
            (
                d => this.searchHeaderContainerGrid.Padding = new Thickness(24, 0, 24, 0 ),
                0,
                1,
                Easing.SpringIn,
                () => shrinkSearchBarAnimation = null
            );
            shrinkSearchBarAnimation.Commit(this, "Decrease Padding Search Row", 16, 250);

            // Decreasing the cancel box size
            shrinkSearchBarAnimation = new Animation
            (
                d => this.cancelColumnDefinition.Width = new GridLength(24, GridUnitType.Absolute),
                0,
                1,
                Easing.SpringIn,
                () => shrinkSearchBarAnimation = null
            );
            shrinkSearchBarAnimation.Commit(this, "Shrink Cancel Column", 16, 250);

            // Decreasing the search bar margin
            shrinkSearchBarAnimation = new Animation
            (
                d => this.searchRowFrame.Margin = new Thickness(16, 0, 16, 0),
                0,
                1,
                Easing.SpringIn,
                () => shrinkSearchBarAnimation = null
            );
            shrinkSearchBarAnimation.Commit(this, "Decrease Frame Margin Search Row", 16, 250);
        }

        /// <summary>
        /// On the home page only the view model cancels the search. Elsewhere the header is first
        /// animated back to the product layout.
        /// </summary>
        private void Cancel_Tapped(object sender, EventArgs e)
        {
            if (HomePageViewModel.IsHomePage)
            {
                ViewModel.CancelSearch(false);
            }
            else
            {
                AnimateToProductHeader();
                ViewModel.CancelSearch(false);
            }
        }

        #endregion

        #region FAB
        /// <summary>
        /// Subscribed only off the home page. It reacts only to the three scroll properties of the
        /// LazyLoadingListView.
        /// </summary>
        private void ProductList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
            if (e.PropertyName == "LastScrollDirection" || e.PropertyName == "AtStartOfList" || e.PropertyName == "AtEndOfList")
            {
                var listViewEntity = sender as LazyLoadingListView;
                HandleVisibilityOfFabButton(listViewEntity);
            }
        }

        /// <summary>
        /// Acts only when the grouped ItemsSource has at least one group. A list at both its start
        /// and end fits on screen, so the FAB is shown. Scrolling toward the end while away from
        /// the start hides it, and scrolling toward the start while away from the end shows it. Any
        /// other case leaves the FAB as it is.
        /// </summary>
        private async void HandleVisibilityOfFabButton(LazyLoadingListView listView)
        {
            if (listView.ItemsSource != null && (listView.ItemsSource as List<ObservableGroupCollection<string, ProductDisplay>>).Count > 0)
            {
                if (listView.AtStartOfList && listView.AtEndOfList)
                {
                    await ShowFABWithAnimation();
                }
                else if (listView.LastScrollDirection == "Towards end" && !listView.AtStartOfList)
                {
                    await HideFABWithAnimation();
                }
                else if (listView.LastScrollDirection == "Towards start" && !listView.AtEndOfList)
                {
                    await ShowFABWithAnimation();
                }
            }
        }
        /// <summary>
        /// Does nothing in search mode. Otherwise it waits one second, then makes the FAB visible
        /// and scales it to full size over 50 ms.
        /// </summary>
        private async void ShowFabButton(object param)
        {
            // When coming back from search we want to hide/show FAB based on the list
            if (ViewModel.InSearchMode)
            {
                return;
            }

            await Task.Delay(1000);

            frmFab.IsVisible = true;
            await frmFab.ScaleTo(1, 50, Easing.Linear);
        }

        /// <summary>
        /// Returns at once if the FAB is already visible, so repeated scroll events do not restart
        /// the animation. Otherwise it snaps to 5% in 50 ms, then grows to full size over 250 ms.
        /// </summary>
        private async Task ShowFABWithAnimation()
        {
            if (frmFab.IsVisible)
            {
                return;
            }

            frmFab.IsVisible = true;
            await frmFab.ScaleTo(0.05d, 50, Easing.Linear);
            await frmFab.ScaleTo(1, 250, Easing.Linear);
        }

        /// <summary>
        /// Shrinks to 5% over 250 ms before hiding. The scale stays at 0.05 until
        /// ShowFABWithAnimation or ShowFabButton scales it back to 1.
        /// </summary>
        private async Task HideFABWithAnimation()
        {
            if (!frmFab.IsVisible)
            {
                return;
            }

            await frmFab.ScaleTo(0.05d, 250, Easing.Linear);
            frmFab.IsVisible = false;
        }

        #endregion
    }
}
