/*
 * Backs a popup where the user types a free-text item name and adds it to the shopping list held
 * by the parent list-detail view model. Typing into ItemName drives IsCreateEnabled and the
 * floating label state. Every button goes through GenericCommand with a string parameter of
 * "Cancel", "Add" or "clear". Adding builds an ad hoc Product, sends an analytics event and calls
 * the list organizer service with the parent list's id, then asks the parent to refresh on
 * success. CurrentPage must be set before "Cancel" runs, since that branch removes exactly that
 * popup page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using SELLEZO.Constants;
using SELLEZO.Controls;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Helpers.JALVIRIO;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.ViewModels.SmartShoppingList;
using Xamarin.Forms;

namespace SELLEZO.ViewModels.SmartShoppingLIst
{
    public class SSLAddGenericItemViewModel : SSLViewModel
    {
        /// <summary>
        /// Supplies the target shopping list id for adds, and is refreshed after a successful add.
        /// </summary>
        SSLListDetailViewModel parentViewModel;

        private string itemName = string.Empty;
        public string ItemName
        {
            get
            {
                return itemName;
            }
            set
            {
                SetProperty(ref itemName, value);
                // Whitespace-only input such as "  " gives false, so the create button stays off
                // until a visible character is typed.
                IsCreateEnabled = !string.IsNullOrWhiteSpace(value);
                // IsLabelVisible has no setter, so its change must be raised by hand wherever one
                // of its inputs changes.
                NotifyPropertyChanged(nameof(IsLabelVisible));
            }
        }

        bool isCreateEnabled;
        public bool IsCreateEnabled
        {
            get
            {
                return isCreateEnabled;
            }
            set
            {
                SetProperty(ref isCreateEnabled, value);
            }
        }

        /// <summary>
        /// Set to true after a successful add and never reset in this class, so it stays true for
        /// the life of this view model.
        /// </summary>
        bool isOneItemCreated;
        public bool IsOneItemCreated
        {
            get
            {
                return isOneItemCreated;
            }
            set
            {
                SetProperty(ref isOneItemCreated, value);
            }
        }

        bool isEntryFocused;
        public bool IsEntryFocused
        {
            get
            {
                return isEntryFocused;
            }
            set
            {
                SetProperty(ref isEntryFocused, value);
                NotifyPropertyChanged(nameof(IsLabelVisible));
            }
        }

        public bool IsLabelVisible
        {
            get
            {
                // The label shows while the entry has focus, or after focus is lost if text
                // remains: unfocused with "milk" gives true, unfocused and empty gives false.
                return (isEntryFocused) || (!isEntryFocused && ItemName?.Length > 0);
            }
        }

        public SSLPopupPage CurrentPage { get; set; }

        public ICommand GenericCommand
        {
            get
            {
                // Each read wraps GenericActionMethod in a new Command instance.
                return new Command(GenericActionMethod);
            }
        }

        public SSLAddGenericItemViewModel(SSLListDetailViewModel parentVM)
        {
            parentViewModel = parentVM;
        }

        private async void GenericActionMethod(object commandParameter)
        {
            // When SetClicked returns true the tap is dropped; the ClickDone call in the finally
            // block runs even for the early returns below.
            if (elm.SetClicked(nameof(GenericActionMethod)))
            {
                return;
            }

            bool result = false;
            var command = Convert.ToString(commandParameter);
            try
            {
                switch (command)
                {
                    case "Cancel":
                        // This return still passes through finally, which hides the busy
                        // indicator; no toast follows because the command is not "Add".
                        await Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(CurrentPage, false);
                        return;
                    case "Add":
                        ISSLListOrganizerService sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();
                        await ShowOrHideBusyIndicator(true);
                        // The new item gets a fresh GUID, quantity 1, the IsAdhoc flag,
                        // ProductWDCode 0 and fixed image names.
                        var productData = new Product() 
                        { 
                            ProductId = Guid.NewGuid().ToString(), 
                            TagLine1 = itemName, 
                            CatDesc = Strings.GENERIC_ITEMS,
                            CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId(),
                            CreatedDate = DateTime.Now,
                            ProductWDCode = 0,
                            IsAdhoc = true,
                            Quantity = 1,
                            FrontImage = "genericitemicon.png",
                            FrontThumbImage = "adhocproduct.png"
                        };//product data

                        FirebaseEvent e = FirebaseEvent.AddGenericItemSucceed;

                        Dictionary<string, string> parameters = new Dictionary<string, string>
                            {
                                {"ProductWDCode",productData.ProductWDCode.ToString() ?? string.Empty},
                                {"ProductId",productData.ProductId??string.Empty },
                                { "crc_ID",CustomerInfoHelper.Instance.GetCustomerCRCNumber()},
                                { "member_ID",CustomerInfoHelper.Instance.GetCustomerMemberId()},
                                { "store_ID",CustomerInfoHelper.Instance.GetCustomerStoreId()}
                            };

                             // The analytics event is sent before AddProduct is awaited, so it
                             // goes out whatever the service returns.
                             FirebaseEventHelper.SendAnalytics(e,parameters);

                        result = await sslOrganizerService.AddProduct(productData, parentViewModel.ShoppingList.ShoppingList.Id.ToString());
                        if (result)
                        {
                            IsOneItemCreated = true;
                            await parentViewModel.RefreshCurrentShoppingListAsync(true);
                        }
                        // The entry is cleared after every Add call that returns, whether or not
                        // the service reported success.
                        ItemName = string.Empty;
                        break;
                    case "clear":
                        ItemName = string.Empty;
                        break;
                    default:
                        return;
                }

                
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, false, "", "", false, nameof(GenericActionMethod));
            }
            finally
            {
                elm.ClickDone(nameof(GenericActionMethod));
                await ShowOrHideBusyIndicator(false);
                // An exception thrown in the Add branch leaves result false, so that case also
                // ends in the error toast.
                if (command.Equals("Add"))
                {
                    if (result)
                        _ = Toast.ShowToastAsync(ToastType.Success, Strings.ITEM_ADDED, ToastLength.Long);
                    else
                        _ = Toast.ShowToastAsync(ToastType.Error, "There is an error when trying to add item to shopping list.", ToastLength.Long);
                }
            }
        }
    }
}
