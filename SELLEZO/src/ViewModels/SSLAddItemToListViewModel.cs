/*
 * Routes button taps from the add-item popup to the parent list-detail view model. It closes the
 * popup, then opens search, favorites, a UPC scanner (once camera permission is granted) or a
 * generic-item form, unless the list has already reached its product limit. A click guard on elm
 * surrounds the work and is released in the finally block. Exceptions are logged or reported
 * rather than rethrown.
 */
using System;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using SELLEZO.Helpers;
using SELLEZO.Views.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingList;

namespace SELLEZO.ViewModels
{
    public class SSLAddItemToListViewModel : SSLViewModel
    {
        /// <summary>
        /// Supplies the search and favorites views and the ShoppingList handed to the scanner and
        /// the generic-item form.
        /// </summary>
        SSLListDetailViewModel parentViewModel;

        /// <summary>
        /// Called from clicking on the buttons on the SSLAddItemToListView: "Favorites", "Search", "Scan"
        /// </summary>
        public ICommand GenericCommand
        {
            get
            {
                // A new Command is built on every read, and the button's parameter arrives as the
                // action string.
                return new Command(GenericActionMethod);
            }
        }

        public SSLAddItemToListViewModel(SSLListDetailViewModel parentVM) : base()
        {
            parentViewModel = parentVM;
        }

		async void GenericActionMethod(object param)
        {
            // When SetClicked returns true the method exits before the try, so ClickDone does not
            // run for that call.
            if (elm.SetClicked("GenericActionMethod", false))
                return;

            try
            {
                var command = param as string;
                // A null or non-string parameter does nothing except release the click in finally.
                if (command != null)
                {
                    // Hide pop-up box
                    await PopupNavigation.Instance.PopAsync(true);

                    // Act depending on user action
                    switch (command)
                    {
                        // Browse Products
                        case "Search":
                            parentViewModel.ShowSearchView();
                            break;
                        // Scan
                        case "Scan":
                            try 
                            {
                                // Permission is requested only when it is not already granted. If
                                // the request is refused too, the method returns without pushing
                                // the scanner.
                                var status = await Xamarin.Essentials.Permissions.CheckStatusAsync<Xamarin.Essentials.Permissions.Camera>();
                                if (status != Xamarin.Essentials.PermissionStatus.Granted) 
                                {
                                    var newStatus = await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.Camera>();
                                    if (newStatus != Xamarin.Essentials.PermissionStatus.Granted) 
                                    {
                                        // Deny camera access
                                        return;
                                    }
                                }

                                await PopupNavigation.Instance.PushAsync(new SSLUPCScannerView(parentViewModel.ShoppingList, "List"), false);
                            }
                            catch (Exception ex)
                            {
                                // Permission or scanner failures are logged here and the switch
                                // breaks, so the outer catch never sees them.
                                ErrorHelper.LoggingError(ex, "", "", "", "GenericActionMethod", false);
                            }
                            break;
                        // Favorites
                        case "AddFromFav":
                            parentViewModel.ShowFavoriteView();
                            break;
                        // Add Generic
                        case "AddGeneric":
                            // A limit of 0 or less skips the check. With a limit of 50, a list of
                            // 50 products shows the warning and 49 opens the form.
                            int maxProducts = await GetMaxProductsCount();
                            if (maxProducts > 0 && parentViewModel.ShoppingList.ProductList.Count >= maxProducts)
                                await PopupNavigation.Instance.PushAsync(new SSLSettingsWarningView("MaxProductsInSSL", maxProducts), false);
                            else
                                await PopupNavigation.Instance.PushAsync(new SSLAddGenericItemView(parentViewModel), true);
                            break;
                    }
                }
                return;
            }
            catch (Exception ex)
            {
                // Catches everything else, including a failure while closing the popup, and
                // reports it without an alert.
                ErrorHelper.ReportError(ex, useCustomMsg: false, categoryId: "", promoId: "", showAlert: false, locationmethod: "GenericActionMethod");
            }
            finally
            {
                elm.ClickDone("GenericActionMethod");
            }
        }
    }
}
