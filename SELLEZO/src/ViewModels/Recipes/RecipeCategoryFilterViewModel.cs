/*
 * Backs a recipe category filter popup. It takes the parent RecipeCategoryViewModel's recipes and
 * a clone of each given category display, builds one expander per named category into FilterGrid,
 * and runs the parent's GetRecipesData from offset 0 on each selection change or reset so the
 * "show" button text can give the live match count. The results are held in filteredRecipesResult
 * and filteredRecipes. They reach the parent only when ShowRecipesCommandMethod runs after at
 * least one query, and that method also closes the popup. IsResetting keeps the selection handler
 * from querying while Reset clears every selection.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Newtonsoft.Json;

using Plugin.Connectivity;

using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

using SELLEZO.Helpers;
using SELLEZO.Models;
using SELLEZO.Enums;
using SELLEZO.Controls;
using SELLEZO.Constants;
using SELLEZO.Localization;
using SELLEZO.Models.Recipes;
using SELLEZO.Services.Recipes;
using SELLEZO.Models.Recipes.DomainModels;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingList;

#endregion Using Directives

namespace SELLEZO.ViewModels.Recipes
{
    public class RecipeCategoryFilterViewModel : SSLViewModel
    {

        #region Members

        /// <summary>
        /// Parent view model: it supplies the starting recipes and total, runs every recipe query
        /// and receives the filtered results, count and categories on confirm.
        /// </summary>
        RecipeCategoryViewModel recipeCatVM;
        /// <summary>
        /// Container that UpdateCategoriesAndTypesToUI clears and refills; it is dereferenced
        /// without a null check, so it must be assigned before that call.
        /// </summary>
        public Grid FilterGrid { get; set; }
        /// <summary>
        /// While true, CategorySelectionChanged returns without querying; Reset sets it only around
        /// the loop that clears selections and then runs one query itself.
        /// </summary>
        public bool IsResetting { get; set; }
        IRecipeService recipeService = DependencyService.Get<IRecipeService>();

        bool blurButton;
        string showRecipesText;
        int filteredRecipesCount;
        List<CategoryTypeDisplay> filterCategories = new List<CategoryTypeDisplay>();

        List<RecipeDisplay> remainingRecipes;
        List<RecipeDisplay> filteredRecipes = new List<RecipeDisplay>();
        /// <summary>
        /// Stays null until a selection change or reset has queried; ShowRecipesCommandMethod
        /// treats null as nothing to apply and just closes.
        /// </summary>
        RecipeListResult filteredRecipesResult;

        #endregion Members

        #region Commands

        ICommand genericCommand;
        /// <summary>
        /// Created once and cached, unlike the commands below, which build a new Command on every
        /// get.
        /// </summary>
        public ICommand GenericCommand => genericCommand ?? (genericCommand = new Command(GenericActionMethodAsync));

        public ICommand ResetCommand => new Command(ResetCommandMethod);

        public ICommand ShowRecipesCommand => new Command(ShowRecipesCommandMethod);

        public ICommand CategorySelectionChangedCommand => new Command(CategorySelectionChanged);

        public ICommand CheckBoxStateChangedCommand => new Command(CheckBoxStateChanged);

        #endregion Commands


        #region Properties

        public bool BlurButton
        {
            get => blurButton;
            set => SetProperty(ref blurButton, value);
        }

        public string Reset => TranslateExtension.ProvideValue("RecipeCategoryFilterReset");

        public string ShowRecipesText {
            get => showRecipesText;
            set => SetProperty(ref showRecipesText, value);
        }

        public List<CategoryTypeDisplay> FilterCategories
        {
            get => filterCategories;
            set => SetProperty(ref filterCategories, value);
        }

        public int FilteredRecipesCount
        {
            get => filteredRecipesCount;
            set => SetProperty(ref filteredRecipesCount, value);
        }

        #endregion Properties

        #region Constructors

        public RecipeCategoryFilterViewModel(RecipeCategoryViewModel viewModel, List<CategoryTypeDisplay> categoryTypeDisplays)
        {
            recipeCatVM = viewModel;
            remainingRecipes = new List<RecipeDisplay>(viewModel.RecipeItems);
            
            foreach (CategoryTypeDisplay item in categoryTypeDisplays)
            {
                FilterCategories.Add(item.Clone());
            }
            // Starts from the parent's total before any filter runs. The text joins Show1, the
            // number and Show3 when the count is exactly 1, else Show2 (also for 0); for example 5
            // gives Show1 + "5" + Show2.
            FilteredRecipesCount = recipeCatVM.TotalItems;
            ShowRecipesText = $"{TranslateExtension.ProvideValue("RecipeCategoryFilterShow1")}{FilteredRecipesCount}{(FilteredRecipesCount != 1 ? TranslateExtension.ProvideValue("RecipeCategoryFilterShow2") : TranslateExtension.ProvideValue("RecipeCategoryFilterShow3"))}";
        }

        #endregion Constructors

        #region Public Methods

        public void UpdateCategoriesAndTypesToUI()

        {
            // A null or empty list leaves FilterGrid untouched.
            if (FilterCategories?.Count > 0)
            {
                Grid grid = new Grid();

                FilterGrid.Children.Clear();

                Xamarin.Forms.ScrollView scrollView = new Xamarin.Forms.ScrollView()
                {
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                grid.RowDefinitions = new RowDefinitionCollection();

                // One auto-height row per category that has a name; categories with a null name
                // get neither a row nor a control.
                for (int i = 0; i < FilterCategories.Count; i++)
                {
                    if (FilterCategories[i].CategoryTypeName != null)
                    {
                        grid.RowDefinitions.Add(new RowDefinition()
                        {
                            Height = GridLength.Auto
                        });
                    }
                }

                for (int i = 0; i < FilterCategories.Count; i++)
                {
                    if (FilterCategories[i].CategoryTypeName != null)
                    {
                        // Each control is bound to the clone at index i and placed in column 0,
                        // row i, i being its index in the full list.
                        grid.Children.Add(new ExpanderWithListViewControl()
                        {
                            BindingContext = filterCategories[i],
                            VerticalOptions = LayoutOptions.FillAndExpand
                        }, 0, i);
                    }
                }

                scrollView.Content = grid;
                // FilterGrid was cleared above, so the scroll view becomes its only child.
                FilterGrid.Children.AddVertical(scrollView);
            }
        }

        #endregion Public Methods

        #region Private Methods
        void CheckBoxStateChanged(object param)
        {
            // Flips the item's own Selected flag; querying is left to CategorySelectionChanged.
            if (param is RecipeCategoryFilterDisplay recipe)
            {
                recipe.Selected = !recipe.Selected;
            }
        }

        async void ResetCommandMethod()
        {
            // Returns when this command is already marked as running, so repeated taps are
            // ignored; the finally block clears the mark even after an error.
            if (elm.SetClicked(nameof(ResetCommandMethod))) { return; }

            try
            {
                // Runs only if some unlocked category is selected; if the only selections are
                // locked, nothing is cleared and no query runs. The loop below then deselects and
                // enables every item, locked ones included.
                if (FilterCategories.Any(x => x.RecipeCategoryDMs.Any(y => y.Selected && !y.Locked)))
                {
                    IsResetting = true;
                    FilterCategories.ForEach(x => x.RecipeCategoryDMs.ForEach(y => { y.Selected = false; y.IsEnabled = true; }));
                    IsResetting = false;

                    // With every selection cleared, this queries from offset 0 for the unfiltered
                    // set.
                    filteredRecipesResult = await recipeCatVM.GetRecipesData(0, filterCategories);
                    filteredRecipes = ConvertRecipesToRecipesDisplays(filteredRecipesResult?.Recipes);
                    // Reports 0 when the result or its Recipes list is null, otherwise the
                    // server's TotalCount.
                    FilteredRecipesCount = filteredRecipesResult?.Recipes == null ? 0 : filteredRecipesResult.TotalCount;
                    ShowRecipesText = $"{TranslateExtension.ProvideValue("RecipeCategoryFilterShow1")}{FilteredRecipesCount}{(FilteredRecipesCount != 1 ? TranslateExtension.ProvideValue("RecipeCategoryFilterShow2") : TranslateExtension.ProvideValue("RecipeCategoryFilterShow3"))}";
                }
            }
            catch (Exception ex)
            {
                await ShowOrHideBusyIndicator(false);
                ErrorHelper.ReportError(ex, false, "", "", false, "ResetCommandMethod");
            }
            finally
            {
                elm.ClickDone(nameof(ResetCommandMethod));
            }
        }

        async void ShowRecipesCommandMethod()
        {
            if (elm.SetClicked(nameof(ShowRecipesCommandMethod))) { return; }

            try
            {
                // Applies nothing unless a query has run since the popup opened; the popup is
                // closed either way.
                if (filteredRecipesResult != null)
                {
                    int result = 0;
                    // Adds up selections only from categories that were not preselected; for
                    // example counts 2 and 1 plus a preselected category with 1 give 3.
                    foreach (CategoryTypeDisplay item in filterCategories)
                    {
                        if (!item.IsCategoryPreSelected)
                        {
                            result += item.SelectedCategoriesCount;
                        }
                    }
                    recipeCatVM.SelectedCategoriesCount = result;
                    recipeCatVM.UpdateCategoryTypeDisplays(filterCategories);

                    // Replaces the parent's list with a new collection, or an empty one when no
                    // recipes were converted.
                    recipeCatVM.RecipeItems = new System.Collections.ObjectModel.ObservableCollection<RecipeDisplay>(filteredRecipes ?? new List<RecipeDisplay>());

                    // Takes the total from the server result rather than the converted list's
                    // length.
                    recipeCatVM.TotalItems = filteredRecipesResult.TotalCount;
                    recipeCatVM.ItemThreshold = 1;

                    if (filteredRecipes?.Count > 0)
                    {
                        // Sends the first filtered recipe with "ResetScrollToStart"; skipped when
                        // the list is empty.
                        MessagingCenter.Send(filteredRecipes.FirstOrDefault(), "ResetScrollToStart");
                    }
                }

                await PopupNavigation.Instance.PopAsync();
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, "", "", false, "ShowRecipesCommandMethod");
            }
            finally
            {
                elm.ClickDone(nameof(ShowRecipesCommandMethod));
            }
        }

        async void GenericActionMethodAsync(object param)
        {
            // Bail early to prevent IsClicked clash
            if (elm.SetClicked(nameof(GenericActionMethodAsync))) { return; }

            try
            {
                /// Take the param as a string
                string action = Convert.ToString(param);

                /// If the action is to close, close the popup
                if (action == "close")
                {
                    await PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, "", "", false, "GenericActionMethodAsync");
            }
            finally
            {
                elm.ClickDone(nameof(GenericActionMethodAsync));
            }
        }

        async void CategorySelectionChanged(object param)
        {
            if (IsResetting)
            {
                return;
            }

            if (param is RecipeCategoryFilterDisplay recipe)
            {
                // When offline, a toast is shown and no query runs, so the count and text keep
                // their previous values.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, $"{TranslateExtension.ProvideValue("InternetOfflineMessage")}", ToastLength.Short);
                    return;
                }

                // Each selection change queries from offset 0 with the full current category
                // state, not just the changed item.
                filteredRecipesResult = await recipeCatVM.GetRecipesData(0, filterCategories);
                filteredRecipes = ConvertRecipesToRecipesDisplays(filteredRecipesResult?.Recipes);
                // Unlike Reset, this takes TotalCount whenever a result came back, even if its
                // Recipes list is null.
                FilteredRecipesCount = filteredRecipesResult == null ? 0 : filteredRecipesResult.TotalCount;
                ShowRecipesText = $"{TranslateExtension.ProvideValue("RecipeCategoryFilterShow1")}{FilteredRecipesCount}{(FilteredRecipesCount != 1 ? TranslateExtension.ProvideValue("RecipeCategoryFilterShow2") : TranslateExtension.ProvideValue("RecipeCategoryFilterShow3"))}";
            }
        }
        #endregion Private Methods
    }
}
