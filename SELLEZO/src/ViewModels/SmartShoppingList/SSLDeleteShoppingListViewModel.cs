/*
 * Backs the popup that confirms deleting a shopping list. It is built either from the list
 * organizer or from a list detail screen, and only the matching one of the two fields is set. On
 * "delete" it removes the list through ISSLListOrganizerService, refreshes the screen that opened
 * it, closes every open popup and reports the result in a toast. On "cancel" it closes just this
 * popup.
 */
using System;
using System.Windows.Input;

using Rg.Plugins.Popup.Services;

using Xamarin.Forms;

using SELLEZO.Constants;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Helpers.JALVIRIO;
using SELLEZO.Localization;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.ViewModels.SmartShoppingLIst;

namespace SELLEZO.ViewModels.SmartShoppingList
{
    public class SSLDeleteShoppingListViewModel : SSLViewModel
    {
        /// <summary>
        /// Parent VM that holds the shopping lists
        /// </summary>
        private SSLListOrganizerViewModel parentViewModel;

        /// <summary>
        /// Set only by the list-detail constructor. When non-null, it handles the refresh after a
        /// delete; otherwise parentViewModel, set by the organizer constructor, does.
        /// </summary>
        private SSLListDetailViewModel listDetailVM;

        /// <summary>
        /// The selected shopping list
        /// </summary>
        public ShoppingListDisplay SelectedShoppingList { get; set; }

        /// <summary>
        /// The popup's command
        /// </summary>
        private ICommand genericCommand;

        public ICommand GenericCommand
        {
            get
            {
                if (genericCommand is null)
                {
                    // Created on first read and reused after that.
                    genericCommand = new Command(GenericActionMethodAsync);
                }

                return genericCommand;
            }
        }

        public SSLDeleteShoppingListViewModel(SSLListOrganizerViewModel parentVM, ShoppingListDisplay selectedShoppingList)
        {
            parentViewModel = parentVM;
            SelectedShoppingList = selectedShoppingList;
        }

        public SSLDeleteShoppingListViewModel(SSLListDetailViewModel listDetailVM, ShoppingListDisplay selectedShoppingList)
        {
            this.listDetailVM = listDetailVM;
            SelectedShoppingList = selectedShoppingList;
        }

        /// <summary>
        /// Generic action method to handle cancelling and deleting the list
        /// </summary>
        /// <param name="commandParameter"></param>
        private async void GenericActionMethodAsync(object commandParameter)
        {
            // If SetClicked returns true for this key, the call ends at once; otherwise the
            // finally block always calls ClickDone with the same key.
            if (elm.SetClicked("GenericActionMethodAsync"))
            {
                return;
            }

            try
            {
                if (commandParameter is string command)
                {
                    switch (command)
                    {
                        case "cancel":
                            await PopupNavigation.Instance.PopAsync(false);
                            break;

                        case "delete":
                            var sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();

                            await ShowOrHideBusyIndicator(true);

                            // The list is identified by its Guid as a string, so
                            // SelectedShoppingList must be set before this runs.
                            var isDeleted = await sslOrganizerService.DeleteShoppingList(SelectedShoppingList.ShoppingList.Id.ToString());

                            if (isDeleted)
                            {
                                // From a list detail screen, the detail VM navigates to the lists
                                // and refreshes; from the organizer, the lists are reloaded.
                                if (listDetailVM != null)
                                {
                                    listDetailVM.NavigateToShoppingListAndRefresh();
                                }
                                else
                                {
                                    await parentViewModel.LoadShoppingList(true);
                                }
                            }

                            await ShowOrHideBusyIndicator(false);

                            if (PopupNavigation.Instance != null && PopupNavigation.Instance.PopupStack.Count > 0)
                            {
                                // PopAllAsync closes every open popup, not just this one, whether
                                // or not the delete worked.
                                await PopupNavigation.Instance.PopAllAsync(false);
                            }

                            if (isDeleted)
                            {
                                Toast.ShowToastAsync(ToastType.Success, Strings.SHOPPING_LIST_DELETED, ToastLength.Long);
                            }
                            else
                            {
                                Toast.ShowToastAsync(ToastType.Error, "There is an error when trying to delete list.", ToastLength.Long);
                            }

                            break;

                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, string.Empty, string.Empty, false, "GenericActionMethodAsync");
            }
            finally
            {
                // Hides the indicator even when a break or an exception ends the case early.
                await ShowOrHideBusyIndicator(false);
                elm.ClickDone("GenericActionMethodAsync");
            }
        }
    }
}
