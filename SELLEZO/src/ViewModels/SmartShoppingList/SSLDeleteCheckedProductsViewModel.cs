/*
 * Backs a confirmation popup for removing the checked products held by the parent list-detail view
 * model. The constructor picks a singular or plural prompt from the current checked count, and
 * GenericCommand handles the "cancel" and "delete" button parameters. Deleting calls the parent's
 * RemoveSelectedProducts. It then closes the popup and shows a toast, and on success broadcasts a
 * refresh message.
 */
using System;
using System.Windows.Input;
using SELLEZO.Constants;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Helpers.JALVIRIO;
using SELLEZO.Localization;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingList;
using Xamarin.Forms;

namespace SELLEZO.ViewModels.SmartShoppingLIst
{
    public class SSLDeleteCheckedProductsViewModel : SSLViewModel
    {
        private SSLListDetailViewModel listDetailVM;
        private string _SSLSureCheckedItems;
        public string SSLSureCheckedItems
        {
            get { return _SSLSureCheckedItems; }
            set
            {
                _SSLSureCheckedItems = value;
                NotifyPropertyChanged("SSLSureCheckedItems");
            }
        }

        private ICommand genericCommand;
        public ICommand GenericCommand
        {
            get
            {
                // The command is created on first read and the same instance is returned
                // afterwards.
                return genericCommand ?? (genericCommand = new Command(GenericActionMethodAsync));
            }
        }

        public SSLDeleteCheckedProductsViewModel(SSLListDetailViewModel parentVM)
        {
            listDetailVM = parentVM;
            var countOfCheckedItem = listDetailVM.CheckedProductList.Count;
            // Only a count of exactly 1 uses the singular text; 0, 2 or more all get the plural
            // key.
            if (countOfCheckedItem == 1)
            {
                SSLSureCheckedItems = TranslateExtension.ProvideValue("SSLPage45SureCheckedItem");
                return;
            }

            SSLSureCheckedItems = TranslateExtension.ProvideValue("SSLPage45SureCheckedItems");
        }

        private async void GenericActionMethodAsync(object commandParameter)
        {
            if (elm.SetClicked(nameof(GenericActionMethodAsync)))
            {
                return;
            }

            bool success = false;
            var command = Convert.ToString(commandParameter);
            // Counted before RemoveSelectedProducts runs, so the toast wording matches the number
            // of items the user confirmed.
            var deletedItemCount = listDetailVM.CheckedProductList.Count;
            try
            {
                if (command == "cancel")
                {
                    // After this return the finally block still hides the busy indicator and calls
                    // ClickDone, but skips its delete branch.
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(false);
                    return;
                }

                if (command == "delete")
                {

                    await ShowOrHideBusyIndicator(true);

                    success = await listDetailVM.RemoveSelectedProducts();

                }
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, false, "", "", false, nameof(GenericActionMethodAsync));
            }
            finally
            {
                await ShowOrHideBusyIndicator(false);

                if (command == "delete")
                {
                    // The popup is closed here after success, after failure, and also when the
                    // removal threw.
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(false);

                    if (success)
                    {
                        if(deletedItemCount == 1)
                            _ = Toast.ShowToastAsync(ToastType.Success, Strings.ITEM_REMOVED, ToastLength.Long);
                        else
                            _ = Toast.ShowToastAsync(ToastType.Success, Strings.ITEMS_REMOVED, ToastLength.Long);

                        // Sender and message name are the same string, so subscribers must
                        // register for this message with a string sender type.
                        MessagingCenter.Send("RefreshSelectedShoppingList", "RefreshSelectedShoppingList");
                    }
                    else
                        _ = Toast.ShowToastAsync(ToastType.Error, "There is an error when trying to remove items from shopping list.", ToastLength.Long);
                }

                // Placed last, so the click guard stays set until the popup has closed and the
                // toast has been started.
                elm.ClickDone(nameof(GenericActionMethodAsync));
            }
        }
    }
}
