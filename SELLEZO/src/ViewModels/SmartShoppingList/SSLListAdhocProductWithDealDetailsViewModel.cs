/*
 * Drives a popup that adds an ad-hoc deal product to a shopping list, changes its quantity, or
 * removes it. Products are matched to list entries by DealId, not by product id: a match sets
 * IsUpdate and copies the list's quantity, while no match means a fresh add. The selected list
 * starts as the most recently modified list, loaded in the background through the caching service,
 * and can be replaced through SSLChooseListView or messaging-center messages. After a successful
 * change the view model re-reads the cached lists and broadcasts refresh messages so other screens
 * resync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using SELLEZO.Constants;
using SELLEZO.Controls;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Helpers.JALVIRIO;
using SELLEZO.Localization;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.WeeklyAd;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.Views.SmartShoppingList;

namespace SELLEZO.ViewModels.SmartShoppingLIst
{
    public class SSLListAdhocProductWithDealDetailsViewModel : SSLViewModel
    {
        #region Private Fields

        /// <summary>
        /// Fetched in the constructor after the background load has been started; RemoveProduct
        /// uses it, while AddtoListMethod resolves its own instance.
        /// </summary>
        readonly ISSLListOrganizerService sslOrganizerService;

        readonly ISSLCachingService sslCachingService;

        /// <summary>
        /// Assigned together with SelectedShoppingList whenever the latest list is loaded or the
        /// list is re-read after an add.
        /// </summary>
        ShoppingListDisplay currentShoppingList;

        /// <summary>
        /// True when the selected product already exists in the selected list, matched by DealId;
        /// it turns a save into a quantity update and allows removal.
        /// </summary>
        bool isUpdate = false;

        bool isExpand = true;

        ProductDisplay selectedProduct;

        /// <summary>
        /// Quantity edited in the popup; it is copied into the product only when the user saves.
        /// </summary>
        int productQuantity = 1;

        string storeAddress;

        ShoppingListDisplay selectedShoppingList;

        bool showChangeListSection;

        /// <summary>
        /// Recorded by ShowItemAddedActionToast with the id of the list the item was added to.
        /// </summary>
        string shoppingListIDToShowFromToast;

        bool displayDealDetail;

        WeeklyAdFlyerItem weeklyAdFlyerItem;
        #endregion

        #region Public Properties

        public bool IsExpand
        {
            get => isExpand;
            set
            {
                isExpand = value;
                NotifyPropertyChanged(nameof(IsExpand));
            }
        }

        public bool IsUpdate
        {
            get => isUpdate;
            set
            {
                isUpdate = value;
                NotifyPropertyChanged(nameof(IsUpdate));
            }
        }

        /// <summary>
        /// Setting this also overwrites ProductQuantity with the product's Quantity, so the value
        /// must not be null.
        /// </summary>
        public ProductDisplay SelectedProduct
        {
            get => selectedProduct;
            set
            {
                selectedProduct = value;
                ProductQuantity = selectedProduct.Quantity;
                NotifyPropertyChanged(nameof(SelectedProduct));
            }
        }

        public int ProductQuantity
        {
            get => productQuantity;
            set
            {
                productQuantity = value;
                NotifyPropertyChanged(nameof(ProductQuantity));
            }
        }

        public string StoreAddress
        {
            get => storeAddress;
            set => SetProperty(ref storeAddress, value);
        }

        public SSLPopupPage CurrentPage { get; set; }

        public ShoppingListDisplay SelectedShoppingList
        {
            get => selectedShoppingList;
            set
            {
                SetProperty(ref selectedShoppingList, value);
                NotifyPropertyChanged(nameof(SelectedShoppingListName));
            }
        }

        /// <summary>
        /// Without a list the raw "AddToText" string is returned unformatted; with one, the list
        /// name fills its placeholder.
        /// </summary>
        public string SelectedShoppingListName => SelectedShoppingList == null ? TranslateExtension.ProvideValue("AddToText") : string.Format(TranslateExtension.ProvideValue("AddToText"), SelectedShoppingList.Name);

        public bool ShowChangeListSection
        {
            get => showChangeListSection;
            set => SetProperty(ref showChangeListSection, value);
        }

        public bool DisplayDealDetail
        {
            get => displayDealDetail;
            set => SetProperty(ref displayDealDetail, value);
        }

        public WeeklyAdFlyerItem WeeklyAdFlyerItem => weeklyAdFlyerItem;

        public string WeeklyAdFlyerItemDealValidityEdit
        {
            get
            {
                // Both dates are required; each is printed as month/day/two-digit year without
                // leading zeros, otherwise an empty string is returned.
                if (WeeklyAdFlyerItem?.ValidTo != null && WeeklyAdFlyerItem?.ValidFrom != null)
                    return string.Format(TranslateExtension.ProvideValue("DealDetailValidThru"),
                        WeeklyAdFlyerItem?.ValidFrom?.ToString("M/d/yy"), WeeklyAdFlyerItem?.ValidTo?.ToString("M/d/yy"));

                return "";
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each read of these command properties builds a new Command instance rather than caching
        /// one.
        /// </summary>
        public ICommand BackCommand
        {
            get
            {
                return new Command(BackComandMethod);
            }
        }

        public ICommand ChangeListCommand
        {
            get
            {
                return new Command(ChangeListMethod);
            }
        }

        public ICommand AddToListCommand
        {
            get
            {
                return new Command(AddtoListMethod);
            }
        }

        public ICommand TrashCommand
        {
            get
            {
                return new Command(RemoveProduct);
            }
        }



        #endregion

        #region Constructor

        public SSLListAdhocProductWithDealDetailsViewModel(ProductDisplay product)
        {
            // Assigned first so ProductQuantity starts from the product's quantity; the caching
            // service is fetched before the background load that reads it.
            SelectedProduct = product;
            sslCachingService = DependencyService.Get<ISSLCachingService>();
            // Not awaited, so the load can finish after the constructor returns and then overwrite
            // SelectedProduct, ProductQuantity and IsUpdate.
            Task.Run(async () =>
            {
                await LoadLatestModifiedShoppingListAsync(product);
            });            

            ShowChangeListSection = true;
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();

            // Initial value from the product's own flag; the background load replaces it once the
            // latest list is known.
            IsUpdate = product.IsAddedInCurrentShoppingList;

            // Deal details are looked up only for ad-hoc products that carry a DealId;
            // DisplayDealDetail stays false when no flyer item is found.
            if (product.IsAdhoc && !string.IsNullOrEmpty(product.DealId))
            {
                weeklyAdFlyerItem = DealAndCouponHelper.WeeklyAdFlyerItemFromID(SelectedProduct.DealId);
                DisplayDealDetail = weeklyAdFlyerItem != null;
            }
        }
        #endregion

        /// <summary>
        /// Applies a chosen list: the product is searched by DealId in a copy of that list's ad-hoc
        /// products, and on a match the product and quantity come from the list. Unlike the
        /// background load, a miss leaves the current quantity unchanged and only clears IsUpdate.
        /// </summary>
        public void UpdateSelectedShoppingList(ShoppingList shoppingList)
        {
            this.SelectedShoppingList = new ShoppingListDisplay(shoppingList);
            List<Product> lstProducts = new List<Product>(SelectedShoppingList.ShoppingList.AdhocProducts);
            var prod = lstProducts.FirstOrDefault(x => x.DealId == SelectedProduct.DealId);
            if (prod != null)
            {
                SelectedProduct = new SELLEZO.Models.SmartShoppingList.ProductDisplay(prod);
                SelectedProduct.Quantity = ProductQuantity = prod.Quantity;
            }
            IsUpdate = prod != null;
        }

        /// <summary>
        /// Shows a long "item added" toast with a View action; the list id is stored first so it is
        /// available when the action is tapped.
        /// </summary>
        public void ShowItemAddedActionToast(string shoppingListID)
        {
            shoppingListIDToShowFromToast = shoppingListID;
            ShowActionToast(Strings.ITEM_ADDED, ToastLength.Long, 24, Strings.VIEW);
        }

        /// <summary>
        /// Message names must match the senders exactly, including their spelling. Both string
        /// messages reload the latest modified list for the current product,
        /// "UpdateSelectedShopppingList" switches to the given list, and "UpdateProduct" replaces
        /// the product and quantity and forwards it as "UpdateRecommendedProduct".
        /// </summary>
        public void SubscribeMessagingCenters()
        {
            MessagingCenter.Subscribe<string>(this, "RefreshSelectedShoppingList", async (sender) =>
            {
                await LoadLatestModifiedShoppingListAsync(SelectedProduct);
            });
            MessagingCenter.Subscribe<string>(this, "UpdateCurrentShopppingList", async (sender) =>
            {
                await LoadLatestModifiedShoppingListAsync(SelectedProduct);
            });

            MessagingCenter.Subscribe<ShoppingList>(this, "UpdateSelectedShopppingList", (sender) =>
            {
                if (sender != null)
                {
                    var shoppingList = sender as ShoppingList;
                    UpdateSelectedShoppingList(shoppingList);
                }
            });

            MessagingCenter.Subscribe<ProductDisplay>(this, "UpdateProduct", (sender) =>
            {
                if (sender != null)
                {
                    var productDisply = sender as ProductDisplay;
                    SelectedProduct = productDisply;
                    ProductQuantity = productDisply.Quantity;
                    MessagingCenter.Send(productDisply, "UpdateRecommendedProduct");
                }
            });
        }

        public void UnSubscribeMessagingCentres()
        {
            MessagingCenter.Unsubscribe<string>(this, "UpdateCurrentShopppingList");
            MessagingCenter.Unsubscribe<ProductDisplay>(this, "UpdateProduct");
            MessagingCenter.Unsubscribe<string>(this, "RefreshSelectedShoppingList");
        }
        #region Private Methods

        #region Load Data

        /// <summary>
        ///  This function find latest modified shopping list and load them mostly on binding.
        /// </summary>
        private async Task LoadLatestModifiedShoppingListAsync(ProductDisplay productDisplay)
        {
            // A null result leaves the list, product and IsUpdate unchanged.
            var latestModifiedShoppingList = await SSLHelperInstance.LoadLatestModifiedShoppingListAsync(sslCachingService);

            if (latestModifiedShoppingList != null)
            {
                currentShoppingList = this.SelectedShoppingList = new ShoppingListDisplay(latestModifiedShoppingList);

                // Matched by the passed product's DealId; a hit adopts the list's copy of the
                // product and its quantity, a miss resets the quantity to 1 for a new add.
                var prod = SelectedShoppingList.AdhocProducts.FirstOrDefault(p => p.DealId == productDisplay.Product.DealId);
                if (prod != null)
                {
                    SelectedProduct = new SELLEZO.Models.SmartShoppingList.ProductDisplay(prod);
                    SelectedProduct.Quantity = ProductQuantity = prod.Quantity;
                    IsUpdate = true;
                }
                else
                {
                    SelectedProduct.Quantity = ProductQuantity = 1;
                    IsUpdate = false;
                }
            }
        }

        /// <summary>
        /// Removes CurrentPage itself rather than whichever popup is on top, so the page has to set
        /// CurrentPage before this runs.
        /// </summary>
        private async void BackComandMethod()
        {
            if (elm.SetClicked(nameof(BackComandMethod)))
                return;

            try
            {
                await PopupNavigation.Instance.RemovePageAsync(CurrentPage);
            }
            catch (System.Exception ex)
            {
                ex.ReportError(false);
            }
            finally
            {
                elm.ClickDone(nameof(BackComandMethod));
            }
        }

        private async void ChangeListMethod()
        {
            if (elm.SetClicked(nameof(ChangeListMethod)))
                return;

            try
            {
                // The chooser popup is pushed on top of this one and is given this view model
                // instance.
                await PopupNavigation.Instance.PushAsync(new SSLChooseListView(this));
            }
            catch (System.Exception ex)
            {
                ex.ReportError(false);
            }
            finally
            {
                elm.ClickDone(nameof(ChangeListMethod));
            }
        }

        private async void AddtoListMethod()
        {
            if (elm.SetClicked(nameof(AddtoListMethod)))
                return;

            // Set only on the new-product path; the inner finally checks it to refresh the cache
            // and show the added toast.
            bool success = false;
            try
            {
                bool isNewProductAdded = false;

                // Snapshot of the list's ad-hoc products taken before any change, used for the
                // DealId checks and to restore the list when a duplicate is rejected.
                var existingProducts = new List<Product>(SelectedShoppingList.ShoppingList.AdhocProducts);
                bool productsLimitReached = false;
                try
                {
                    
                    await ShowOrHideBusyIndicator(true);

                    int maxProductsCount = await GetMaxProductsCount();
                    // A limit of zero or less disables the check, and products already in the list
                    // never hit it. Example: limit 10 and 10 ad-hoc products with no matching
                    // DealId gives 11 > 10, so the warning popup opens and nothing is saved.
                    if (maxProductsCount > 0 && SelectedShoppingList.AdhocProducts.Count + 1 > maxProductsCount
                        && !existingProducts.Any(x => x.DealId == SelectedProduct.DealId))
                    {
                        productsLimitReached = true;
                        await PopupNavigation.Instance.PushAsync(new SSLSettingsWarningView("MaxProductsInSSL", maxProductsCount), false);
                        return;
                    }

                    var _sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();

                    List<SELLEZO.Models.SmartShoppingList.Product> lstProducts = new List<Product>();

                    if (!existingProducts.Any(x => x.DealId == SelectedProduct.DealId))
                        isNewProductAdded = true;

                    if (isNewProductAdded)
                    {
                        // A new product gets a fresh GUID as its id, the member id as creator, the
                        // current time and the edited quantity before it is sent.
                        SelectedProduct.Product.ProductId = Guid.NewGuid().ToString();
                        SelectedProduct.Product.CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId();
                        SelectedProduct.CreatedDate = DateTime.Now;
                        SelectedProduct.Quantity = productQuantity;
                        success = await _sslOrganizerService.AddProduct(SelectedProduct.Product, SelectedShoppingList.ShoppingList.Id.ToString());
                        // Returning here still runs the inner finally, which does the post-add
                        // refresh because success is true.
                        return;
                    }
                    else
                    {
                        // The product is already in this list but the popup is not in update mode,
                        // so an error toast reports the duplicate and nothing is saved.
                        if (!IsUpdate)
                        {
                            await ShowOrHideBusyIndicator(false);

                            Toast.ShowToastAsync(ToastType.Error, string.Format(Strings.PRODUCT_EXIST, SelectedShoppingList.Name));
                            SelectedShoppingList.ShoppingList.AdhocProducts = existingProducts;
                            return;
                        }

                        // The old quantity is kept as text because UpdateProduct takes it as a
                        // string, and it is parsed back to restore the product if the update
                        // fails.
                        string oldQuantity = SelectedProduct.Quantity.ToString();
                        SelectedProduct.Quantity = productQuantity;
                        var isUpdated = await _sslOrganizerService.UpdateProduct(SelectedShoppingList.ShoppingList.Id.ToString(), SelectedProduct.Product, oldQuantity, ProductUpdateType.Quantity);
                        // On success the cached lists are re-read and three refresh messages go
                        // out; success stays false on this path, so the finally block does not
                        // repeat the add refresh.
                        if (isUpdated)
                        {
                            //Updating Object in Cache
                            List<ShoppingList> listSSL = await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, 7, true, CustomerInfoHelper.Instance.GetCustomerMemberId());

                            //Send to messaging centre to sync it in Shopping List Tab
                            MessagingCenter.Send("Refresh", "UpdateShoppingLists");

                            // Refresh my List section and details popup.
                            MessagingCenter.Send("Refresh", "RefreshSelectedShoppingList");
                            //Send to messaging centre to sync it in Smart Shopping List queue count
                            MessagingCenter.Send("Refresh", "UpdateCurrentShoppingListFromCache");

                            ShowActionToast(Strings.ITEM_UPDATED, ToastLength.Long, 100, Strings.VIEW);
                        }
                        else
                        {
                            IsActionToastVisible = false;
                            ///Reverting the quantity in Product Display date back to OldQuantity
                            SelectedProduct.Quantity = Convert.ToInt32(oldQuantity);
                            await ShowOrHideBusyIndicator(false);
                            Toast.ShowToastAsync(ToastType.Error, "There is an error when trying to update item from shopping list.", ToastLength.Long, 100);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ex.ReportError(false);
                }
                finally
                {
                    // Skipped when the limit warning was shown, and does nothing unless a new
                    // product was added.
                    if (!productsLimitReached)
                    {
                        if (success)
                        {
                            //Updating Object in Cache
                            List<ShoppingList> listSSL = await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, 7, true, CustomerInfoHelper.Instance.GetCustomerMemberId());

                            // Refresh Cross List Badge inside My List popup.
                            MessagingCenter.Send("Refresh", "UpdateCurrentShoppingListFromCache");
                            //Send to messaging centre to sync it in Shopping List Tab
                            MessagingCenter.Send("Refresh", "UpdateShoppingLists");
                            // Refresh my List section and details popup.
                            MessagingCenter.Send("Refresh", "RefreshSelectedShoppingList");
                            // Re-wraps the selected list from the freshly read cache, matched by
                            // list id; FirstOrDefault yields null when that id is absent.
                            currentShoppingList = this.SelectedShoppingList = new ShoppingListDisplay(listSSL.FirstOrDefault(Single => Single.Id == SelectedShoppingList.ShoppingList.Id));
                            
                            ShowItemAddedActionToast(SelectedShoppingList.ShoppingList.Id.ToString());
                            // The product now exists in the list, so a further save becomes a
                            // quantity update.
                            IsUpdate = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches what the inner try does not, such as a failure in the post-add refresh
                // inside the inner finally, and reports it with a user-facing message.
                ex.ReportError(false, "", "An error has occured.", true);
            }
            finally
            {
                // Runs after the early returns too, so ClickDone and hiding the busy indicator
                // happen on every path.
                elm.ClickDone(nameof(AddtoListMethod));
                await ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// Removes the product.
        /// </summary>
        private async void RemoveProduct()
        {
            // Removal applies only when the product already exists in the selected list.
            if (!IsUpdate)
                return;

            if (elm.SetClicked(nameof(RemoveProduct)))
                return;

            bool isDelete = false;
            try
            {
                await ShowOrHideBusyIndicator(true);
                // Deletes by the product's id, not by its DealId.
                isDelete = await sslOrganizerService.DeleteProduct(SelectedProduct.ProductId, SelectedShoppingList.ShoppingList.Id.ToString());
            }
            catch (Exception ex)
            {
                ex.ReportError(false);
            }
            finally
            {
                // ClickDone and hiding the indicator happen before the result is acted on; a
                // success sends the refresh messages, closes the top popup and shows the removed
                // toast.
                elm.ClickDone(nameof(RemoveProduct));
                await ShowOrHideBusyIndicator(false);
                if (isDelete)
                {
                    //Send to messaging centre to sync it in Shopping List Tab
                    MessagingCenter.Send("Update", "UpdateCurrentShopppingList");
                    MessagingCenter.Send("Refresh", "RefreshSelectedShoppingList");
                    await PopupNavigation.Instance.PopAsync();
                    Toast.ShowToastAsync(ToastType.Success, Strings.ITEM_REMOVED);
                }
                else
                {
                    Toast.ShowToastAsync(ToastType.Error, "There is an error when trying to remove item from shopping list.");
                }
            }
        }
        #endregion

        /// <summary>
        /// The toast's View action also opens the details of the currently selected shopping list.
        /// </summary>
        protected override void ToastCommandMethod()
        {
            base.ToastCommandMethod();
            SSLHelperInstance.ShowSelectedShoppingListDetails(selectedShoppingList.ShoppingList);
        }
        #endregion
    }
}
