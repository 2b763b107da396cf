/*
 * Asks before deleting a list. The two constructors differ only in the parent view model,
 * organizer or list detail, and each passes it with the selected list to the matching
 * SSLDeleteShoppingListViewModel overload.
 */
using SELLEZO.Controls;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingList;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList
{
    /// <summary>
    /// Asks before a shopping list is deleted, from the organizer or from the list itself.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLDeleteShoppingListView : SSLPopupPage
    {
        public SSLDeleteShoppingListView(SSLListOrganizerViewModel parentVM, ShoppingListDisplay selectedShoppingList)
        {
            InitializeComponent();
            BindingContext = new SSLDeleteShoppingListViewModel(parentVM, selectedShoppingList);
        }

        /// <summary>
        /// Opened from a list's own detail view, so that view model is told about the deletion
        /// instead of the organizer.
        /// </summary>
        public SSLDeleteShoppingListView(SSLListDetailViewModel listDetailVM, ShoppingListDisplay selectedShoppingList)
        {
            InitializeComponent();
            BindingContext = new SSLDeleteShoppingListViewModel(listDetailVM, selectedShoppingList);
        }
    }
}
