/*
 * A recipe category page that builds its RecipeCategoryViewModel from an optional category and a
 * similar-recipes flag. It hides the navigation bar and, on iOS, turns off safe-area padding and
 * sets its own margins instead. While shown, it listens for three RecipeDisplay messages to scroll
 * the list back to the start, reload favourite recipes and update one recipe's display, and it
 * drops all three when it disappears. It shows an offline toast when the recipe list exists but is
 * empty and there is no connection.
 */
using System;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.Recipes;
using SELLEZO.Models.Recipes.DomainModels;
using SELLEZO.ViewModels.Recipes;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace SELLEZO.Views.Recipes
{
    public partial class RecipeCategoryView
    {
        #region Public Properties
        public RecipeCategoryViewModel ViewModel { get; set; }
        #endregion

        #region Constructor
        public RecipeCategoryView(RecipeCategory category = null, bool isSimilarRecipes = false)
        {
            // Any exception during setup is reported with reportToAppCenter false and not
            // rethrown, so ViewModel may stay unset afterwards.
            try
            {
                InitializeComponent();

                ViewModel = new RecipeCategoryViewModel(category, isSimilarRecipes);

                BindingContext = ViewModel;
                On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(false);
                Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
                // On iOS the background is parsed from the view model's PageBackColor hex string;
                // on other platforms it is transparent.
                BackgroundColor = Device.RuntimePlatform == Device.iOS ? Color.FromHex(ViewModel.PageBackColor) : BackgroundColor = Color.Transparent;
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, reportToAppCenter: false);
            }
        }
        #endregion

        #region Event & Subscription Methods
        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (Device.RuntimePlatform == Device.iOS)
            {
                var iosSafeArea = On<Xamarin.Forms.PlatformConfiguration.iOS>().SafeAreaInsets();
                // VerticalThickness is the top plus bottom inset, so insets of 44 and 34 give a
                // bottom margin of -78, pulling the grid down by that amount.
                grid.Margin = new Thickness(0, 0, 0, -iosSafeArea.VerticalThickness);

                // Only when the combined inset is more than 24 does the recipe list get a uniform
                // margin of 24; otherwise its margin is left as it is.
                if (iosSafeArea.VerticalThickness > 24)
                {
                    recipesCollection.Margin = new Thickness(24, 24, 24, 24);
                }
            }
            //When Invokde from favorite screen, message is subscribed to reset scrolled position to the initial position
            MessagingCenter.Subscribe<RecipeDisplay>(this, "ResetScrollToStart", (sender) =>
            {
                recipesCollection.ScrollTo(0, 0);
            });

            //When Invokde from favorite screen, message is subscribed to reload the favorite recipes
            MessagingCenter.Subscribe<RecipeDisplay>(this, "RefreshFavoriteList", async (sender) =>
            {
                // The reload runs only for favourite-recipe listings; a null ViewModel counts as
                // false.
                if (ViewModel?.IsFavoriteRecipes ?? false)
                   await ViewModel.LoadSpecificCategoryRecipes();
            });

            MessagingCenter.Subscribe<RecipeDisplay>(this, "RefreshListForLikeDislike", (sender) =>
            {
                if (sender != null)
                    ViewModel.UpdateRecipeDisplay(sender);
            });

            // A null RecipeItems makes the comparison false, so the toast appears only for an
            // empty, non-null list while the device is offline.
            if (ViewModel.RecipeItems?.Count < 1 && !Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                 Helpers.JALVIRIO.Toast.ShowToastAsync(Enums.ToastType.Error, TranslateExtension.ProvideValue("InternetOfflineMessage"));
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            MessagingCenter.Unsubscribe<RecipeDisplay>(this, "ResetScrollToStart");
            MessagingCenter.Unsubscribe<RecipeDisplay>(this, "RefreshFavoriteList");
            MessagingCenter.Unsubscribe<RecipeDisplay>(this, "RefreshListForLikeDislike");
        }
        #endregion

    }
}
