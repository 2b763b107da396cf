/*
 * Shows a sort popup for recipe categories and applies the chosen sort only when the popup
 * disappears.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Models.Recipes.DomainModels;
using SELLEZO.ViewModels.Recipes;
using SELLEZO.Controls;
using SELLEZO.Localization;
using SELLEZO.Enums;

namespace SELLEZO.Views.Recipes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecipeCategorySortView : SSLPopupPage
    {
        RecipeCategorySortViewModel recipeCategorySortViewModel;
        public RecipeCategorySortView( RecipeCategoryViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = recipeCategorySortViewModel = new RecipeCategorySortViewModel(viewModel);
        }

        protected override async void OnDisappearing()
        {
            base.OnDisappearing();
            // OnDisappearing is async void, so the framework carries on at this await and the sort
            // may finish after the page has gone.
            await recipeCategorySortViewModel.ApplySortToCategories();
        }
    }
}
