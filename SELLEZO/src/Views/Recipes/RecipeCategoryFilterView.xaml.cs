/*
 * Shows a recipe category filter popup over a RecipeCategoryFilterViewModel built from the
 * caller's category view model and its list of category types.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Controls;
using SELLEZO.Models.Recipes.DomainModels;
using SELLEZO.ViewModels.Recipes;

namespace SELLEZO.Views.Recipes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecipeCategoryFilterView : SSLPopupPage
    {
        public RecipeCategoryFilterViewModel ViewModel { get; set; }

        public RecipeCategoryFilterView(RecipeCategoryViewModel model, List<CategoryTypeDisplay> categoryTypeDisplays)
        {
            InitializeComponent();
            // The grid is handed over in the initializer, before UpdateCategoriesAndTypesToUI
            // runs, so the view model already has it when it fills the UI.
            RecipeCategoryFilterViewModel viewmodel = new RecipeCategoryFilterViewModel(model, categoryTypeDisplays) { FilterGrid = gridFilters };
            ViewModel = viewmodel;
            BindingContext = viewmodel;
            ViewModel.UpdateCategoriesAndTypesToUI();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Set on every disappearance, however the popup was closed.
            ViewModel.IsResetting = true;
        }
    }
}
