/*
 * Shows one recipe's detail popup, backed by a SingleRecipeDetailViewModel made from the passed
 * RecipeDisplay. The caller supplies categories and starts loading through
 * SetCategoriesAndFetchRecipeAPIData. Expansion events from the coordinator layout fade header
 * parts, and each appearance sets bottom margins per platform and subscribes the view model to
 * messages, which OnDisappearing undoes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms.Xaml;
using SELLEZO.Models.Recipes.DomainModels;
using SELLEZO.ViewModels.Recipes;
using SELLEZO.Controls;
using Xamarin.Forms;
using PanCardView;
using SELLEZO.Enums;
using SELLEZO.Models.Recipes;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace SELLEZO.Views.Recipes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SingleRecipeDetailView : SSLPopupPage
    {
        SingleRecipeDetailViewModel viewModel;
        public SingleRecipeDetailView(RecipeDisplay recipe)
        {
            InitializeComponent();
            BindingContext = viewModel = new SingleRecipeDetailViewModel(recipe);
        }

        public async Task<bool> SetCategoriesAndFetchRecipeAPIData(List<RecipeCategory> recipesCategories)
        {
            // Categories are assigned before Init so they are in place when it runs; Init's bool
            // is returned unchanged.
            viewModel.RecipesCategories = recipesCategories;
            return await viewModel.Init();
        }

        void OnCoordinatorLayoutOnScrollEventHandler(object sender, ScrollEventArgs args)
        {
        }

        private void OnCoordinatorLayoutOnExpansionEventHandler(object sender, ExpansionEventArgs e)
        {
            // Progress drives opposite fades: at 0.25 the carousel and indicator sit at 0.25
            // opacity while the header line sits at 0.75.
            RecipeCarouselViewControl.Opacity = e.Progress;
            RecipeIndicatorView.Opacity = e.Progress;
            HeaderBottomLine.Opacity = 1 - e.Progress; //Add or remove bottomLine according to the currentpadge and statusBar position
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (Device.RuntimePlatform == Device.iOS)
            {
                var safeInsets = this.On<iOS>().SafeAreaInsets(); //works on and after iPhone X only
                // Only insets summing above 24 count; with 20 and 0 nothing here changes and the
                // XAML margins stay.
                if (safeInsets.VerticalThickness > 24)
                {
                    // The container runs under the insets; with insets 44 and 34 the
                    // similar-recipe view also gets a bottom margin of 156, twice the combined
                    // inset.
                    parentContainer.Margin = new Thickness(0, 0, 0, -safeInsets.VerticalThickness);
                    //Similarrecepie component margin fixing for the Iphone X with Use margin form safearia
                    similarRecipeView.Margin = new Thickness(24, 24, 0, safeInsets.VerticalThickness + safeInsets.VerticalThickness);
                    //Fix margin of rateContainer in case simalarRecepie not found
                    if (!similarRecipeView.IsVisible)
                    {
                        // IsVisible is read when the page appears, so a later visibility change
                        // keeps the old margin until it appears again; hidden with insets
                        // totalling 78 gives a bottom margin of 88.
                        rateRecipeContainer.Margin = new Thickness(24, 24, 24, safeInsets.VerticalThickness + 10);
                    }
                    else
                    {
                        rateRecipeContainer.Margin = new Thickness(24, 24, 24, 0);
                    }
                }
            }
            else
            {
                //Similarrecepie component margin fixing for Android
                if (!similarRecipeView.IsVisible)
                {
                    rateRecipeContainer.Margin = new Thickness(24, 24, 24, 24);
                }
                else
                {
                    rateRecipeContainer.Margin = new Thickness(24, 24, 24, 0);
                }
            }
            viewModel.SubscribeMessagingCentres();
                 
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            viewModel.UnSubscribeMessagingCentres();
        }

       
    }

}
