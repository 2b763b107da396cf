/*
 * Popup for adding a free-text item to a list. The view model holds a reference to this page, and
 * the entry's focus events and the Add button are forwarded to it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Controls;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingLIst;

namespace SELLEZO.Views.SmartShoppingList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLAddGenericItemView : SSLPopupPage
    {
        /// <summary>
        /// Kept in a field so the event handlers reach the same instance that is bound.
        /// </summary>
        SSLAddGenericItemViewModel viewModel;

        public SSLAddGenericItemView(SSLListDetailViewModel parentVM)
        {
            InitializeComponent();
            this.BindingContext = viewModel = new SSLAddGenericItemViewModel(parentVM) { CurrentPage = this };
        }

        void ItemNameFocused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            viewModel.IsEntryFocused = true;
        }

        void ItemNameUnfocused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            viewModel.IsEntryFocused = false;
        }

        void OnAddClicked(System.Object sender, System.EventArgs e)
        {
            // The null-conditional call means nothing runs if the command is unset.
            viewModel.GenericCommand?.Execute("Add");
        }
    }
}
