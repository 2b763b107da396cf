using System;
using System.Linq;
using SELLEZO.Controls;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingLIst;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList
{
    /// <summary>
    /// Filter and sort popup of a shopping list (or, with isShoppingListFilter false, of its
    /// coupons). Settings go back to the list only on Apply.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLListFilterSortView : SSLPopupPage
    {
        SSLListFilterSortViewModel viewModel;

        public SSLListFilterSortView(SSLListDetailViewModel parentVM, bool isShoppingListFilter)
        {
            InitializeComponent();
            BindingContext = viewModel = new SSLListFilterSortViewModel(parentVM, isShoppingListFilter);
            // The picker starts on the option of the list's current sort.
            sortPicker.SelectedItem = viewModel.SortOptions.FirstOrDefault(x => (int)x.sortType == viewModel.SelectedRadioIndex);
        }

        /// <summary>
        /// The chosen option's sort type becomes the view model's radio index.
        /// </summary>
        void SortPickerSelectedIndexChanged(object sender, EventArgs e)
        {
            if (sortPicker.SelectedItem is SortOption option)
            {
                viewModel.SelectedSortOption = option;
                viewModel.SelectedRadioIndex = (int)option.sortType;
            }
        }
    }
}
