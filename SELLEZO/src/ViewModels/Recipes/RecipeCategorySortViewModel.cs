/*
 * Holds the sort choice for a recipe category sort popup as a radio index, starting from the
 * parent view model's SortType. ApplySortToCategories casts the index back to
 * RecipeCategorySortType and reloads the parent's recipes only when the choice differs, so each
 * radio position must match the enum value of the same number. GenericCommand only closes the
 * popup.
 */
#region Using Directives

using System;
using System.Threading.Tasks;
using System.Windows.Input;

using Newtonsoft.Json;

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
using SELLEZO.Services.Recipes;
using SELLEZO.Models.Recipes;
using SELLEZO.Models.Recipes.DomainModels;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingList;

#endregion Using Directives

namespace SELLEZO.ViewModels.Recipes
{
    public class RecipeCategorySortViewModel : SSLViewModel
    {
        #region Commands

        ICommand genericCommand;
        public ICommand GenericCommand => genericCommand ?? (genericCommand = new Command(GenericActionMethodAsync));

        #endregion Commands

        #region Public Properties

        /// <summary>
        /// Bound radio index; index n is read as the RecipeCategorySortType with value n.
        /// </summary>
        public int SelectedRadioIndex
        {
            get => selectedRadioIndex;
            set => SetProperty(ref selectedRadioIndex, value);
        }

        #endregion Public Properties

        #region Constructors

        RecipeCategoryViewModel viewModel;
        int selectedRadioIndex;

        public RecipeCategorySortViewModel(RecipeCategoryViewModel viewModel)
        {
            this.viewModel = viewModel;
            // Writes the field directly, so no change notification is raised during construction.
            selectedRadioIndex = (int)viewModel.SortType;
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Duplicate taps are ignored until ClickDone runs in the finally block.
        /// </summary>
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
        #endregion Private Methods
        
        #region Public Methods

        public async Task ApplySortToCategories()
        {
            // An unchanged index skips the reload and its request.
            if ((int)viewModel.SortType != selectedRadioIndex)
            {
                // SortType is set before the reload so that LoadSpecificCategoryRecipes sees the
                // new order.
                viewModel.SortType = (RecipeCategorySortType)selectedRadioIndex;

                await viewModel.LoadSpecificCategoryRecipes();
            }
        }

        #endregion Public Methods
    }
}
