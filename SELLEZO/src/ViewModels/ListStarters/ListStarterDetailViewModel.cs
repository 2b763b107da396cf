/*
 * Backs a popup that shows one list starter's images and products and lets the user add the
 * checked products to a shopping list. The constructor copies the starter's image URLs and starts
 * loading the most recently modified shopping list in the background. GetListStarterProducts must
 * then be called to fill ProductsList from the cache, with every product checked. Checkbox and
 * check-all actions keep CheckedCount, and through it the add button text, in step with the
 * selection. Adding sends new products and quantity bumps for existing ones to the organizer
 * service, then reloads the target list and broadcasts a refresh; SubscribeMessagingCenters and
 * UnSubscribeMessagingCenters are called in pairs so outside list and favorite changes reach this
 * instance.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using SELLEZO.Constants;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models;
using SELLEZO.Models.ListStarters;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.Views.SmartShoppingList;
using Translate = SELLEZO.Localization.TranslateExtension;

namespace SELLEZO.ViewModels.ListStarters
{
    public class ListStarterDetailViewModel : SSLViewModel
    {
        /// <summary>
        /// Both services are resolved from DependencyService once, when the instance is created.
        /// The caching service reads lists, favorites, price types and starter products, while the
        /// organizer service writes product changes.
        /// </summary>
        private ISSLCachingService sslCachingService = DependencyService.Get<ISSLCachingService>();
        private ISSLListOrganizerService sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();

        #region Properties

        private string selectedShoppingListName;
        public string SelectedShoppingListName
        {
            get => selectedShoppingListName;
            set => SetProperty(ref selectedShoppingListName, value);
        }

        private ShoppingList selectedShoppingList;
        public ShoppingList SelectedShoppingList
        {
            get => selectedShoppingList;
            set => SetProperty(ref selectedShoppingList, value);
        }

        /// <summary>
        /// Created on first read, so the getter never returns null even before
        /// GetListStarterProducts runs. Assigning a new collection recounts the selected items,
        /// which also rewrites the add button text.
        /// </summary>
        private ObservableCollection<ProductDisplay> productsList;
        public ObservableCollection<ProductDisplay> ProductsList
        {
            get
            {
                if (productsList == null)
                {
                    productsList = new ObservableCollection<ProductDisplay>();
                }
                return productsList;
            }
            set
            {
                SetProperty(ref productsList, value);
                CheckedCount = ProductsList.Count(x => x.IsSelected);
            }
        }

        /// <summary>
        /// Each assignment rebuilds AddToListButtonCopy: 1 picks the singular text, and any other
        /// count, 0 included, is formatted into the plural text; for example 3 gives the plural
        /// text with 3 filled in.
        /// </summary>
        private int checkedCount;
        public int CheckedCount
        {
            get => checkedCount;
            set
            {
                SetProperty(ref checkedCount, value);
                AddToListButtonCopy = checkedCount == 1 ? Translate.ProvideValue("ListStarterAddItemToList") : String.Format(Translate.ProvideValue("ListStarterAddXItemsToList"), checkedCount);
            }
        }

        private string addToListButtonCopy;
        public string AddToListButtonCopy
        {
            get => addToListButtonCopy;
            set => SetProperty(ref addToListButtonCopy, value);
        }

        private bool isCheckAll;
        public bool IsCheckAll
        {
            get => isCheckAll;
            set => SetProperty(ref isCheckAll, value);
        }

        private bool isImagesIndicatorVisible;
        public bool IsImagesIndicatorVisible
        {
            get => isImagesIndicatorVisible;
            set => SetProperty(ref isImagesIndicatorVisible, value);
        }

        private int index;
        public int Index
        {
            get => index;
            set => SetProperty(ref index, value);
        }

        private ListStarterDisplay listStarterItem;
        public ListStarterDisplay ListStarterItem
        {
            get => listStarterItem;
            set => SetProperty(ref listStarterItem, value);
        }

        /// <summary>
        /// Holds absolute image URLs copied from the list starter in the constructor; it starts as
        /// an empty list so the constructor can add to it directly.
        /// </summary>
        private List<string> listStarterImages = new List<string>();

        public List<string> ListStarterImages
        {
            get => listStarterImages;
            set => SetProperty(ref listStarterImages, value);
        }

        #region COMMANDS

        private ICommand genericCommand;
        /// <summary>
        /// Created on first read and cached, so every binding read gets the same Command instance.
        /// </summary>
        public ICommand GenericCommand => genericCommand ?? (genericCommand = new Command(GenericActionMethodAsync));

        private ICommand addItemsToListCommand;
        public ICommand AddItemsToListCommand => addItemsToListCommand ?? (addItemsToListCommand = new Command(AddItemsToListCommandMethod));

        private ICommand checkBoxCheckedCommand;
        public ICommand CheckBoxCheckedCommand => checkBoxCheckedCommand ?? (checkBoxCheckedCommand = new Command(CheckBoxCheckedCommandMethod));

        public ICommand ChangeShoppingListCommand => new Command(ChangeShoppingListCommandMethod);

        private ICommand showProductDetailsCommand;
        public ICommand ShowProductDetailsCommand => showProductDetailsCommand ?? (showProductDetailsCommand = new Command(ShowProductDetails));

        #endregion

        #endregion

        public ListStarterDetailViewModel(ListStarterDisplay listStarter) : base()
        {
            // Setting 0 first makes the add button text exist before any products are loaded.
            CheckedCount = 0;
            ListStarterItem = listStarter;
            if (listStarter.ListStarterImages != null && listStarter.ListStarterImages.Count > 0)
            {
                foreach (ListStarter.ListStarterImage image in listStarter.ListStarterImages)
                {
                    ListStarterImages.Add(image.ListStarterImageAbsoluteURL);
                }
            }
            // The indicator appears only for two or more images; with one image or none it stays
            // hidden.
            IsImagesIndicatorVisible = ListStarterImages.Count > 1;
            // The load is not awaited, so SelectedShoppingList may still be null when the user
            // first taps add; AddItemsToListCommandMethod retries the load in that case.
            Task.Run(async () =>
            {
                await UpdateLatestShoppingList();
            });
        }

        #region Prvate Methods

        /// <summary>
        /// Handles parameter-driven actions from the view: "back" closes the popup, "check" and
        /// "uncheck" set IsSelected on every product, and any other value does nothing. Like the
        /// other handlers, it returns at once while elm.SetClicked() reports true, and calls
        /// elm.ClickDone() in finally.
        /// </summary>
        async void GenericActionMethodAsync(object param)
        {
            if (elm.SetClicked()) return;

            try
            {
                // Convert.ToString turns a null parameter into an empty string, which falls
                // through to the default branch.
                string methodParameter = Convert.ToString(param);

                switch (methodParameter)
                {
                    case "back":
                        {
                            await PopupNavigation.Instance.PopAsync();
                            break;
                        }
                    case "check":
                        {
                            foreach (ProductDisplay product in ProductsList)
                            {
                                product.IsSelected = true;
                            }
                            break;
                        }
                    case "uncheck":
                        {
                            foreach (ProductDisplay product in ProductsList)
                            {
                                product.IsSelected = false;
                            }
                            break;
                        }
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false);
            }
            finally
            {
                elm.ClickDone();

                await ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// Sends the checked products to SelectedShoppingList: products whose ProductWDCode is
        /// already on the list are updated with one more unit, the rest are added with quantity 1.
        /// The update call is skipped when the add call fails, so a failure of either shows the
        /// error toast once.
        /// </summary>
        async void AddItemsToListCommandMethod()
        {
            if (elm.SetClicked()) return;

            bool addSuccess = true, updateSuccess = true;

            bool errorTriggered = false;

            try
            {
                await ShowOrHideBusyIndicator(true);

                List<ProductDisplay> toBeAddedOrUpgraded = ProductsList.Where(x => x.IsSelected).ToList();

                List<Product> toAdd = new List<Product>();

                List<Product> toUpdate = new List<Product>();

                // A missing list gets one fresh load; if it is still missing, the method stops
                // with the error toast and makes no service calls.
                if (SelectedShoppingList == null)
                {
                    await UpdateLatestShoppingList();
                }
                if (SelectedShoppingList == null)
                {
                    await ShowOrHideBusyIndicator(false);
                    DisplayErrorWithAddingMultiple();
                    return;
                }

                // These codes decide, product by product, between updating an existing entry and
                // adding a new one.
                List<int> existed = SelectedShoppingList.Products.Select(x => x.ProductWDCode).ToList();

                foreach (ProductDisplay product in toBeAddedOrUpgraded)
                {
                    // Edits are made on the result of Clone(), and ProductId, Quantity, the
                    // creation fields and IsChecked are all set on that object before it is sent.
                    Product tmp = product.Product.Clone();

                    if (existed.Contains(product.ProductWDCode))
                    {
                        // Keeps the stored ProductId so the service updates the existing entry; a
                        // stored quantity of 2, for example, is sent as 3.
                        Product oldProduct = SelectedShoppingList.Products.Where(o => o.ProductWDCode == product.ProductWDCode).First();
                        tmp.ProductId = oldProduct.ProductId;
                        tmp.Quantity = oldProduct.Quantity + 1;
                        toUpdate.Add(tmp);
                    }
                    else
                    {
                        // New entries get a fresh GUID string as their ProductId.
                        tmp.ProductId = Guid.NewGuid().ToString();
                        tmp.Quantity = 1;
                        toAdd.Add(tmp);
                    }

                    // These fields are set the same way for new and updated entries.
                    tmp.CreatedDate = DateTime.Now;
                    tmp.CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId();
                    tmp.IsChecked = false;
                }

                if (toAdd.Count > 0)
                {
                    addSuccess = await sslOrganizerService.AddMultipleProductsToShoppingList(selectedShoppingList, toAdd);

                    if (!addSuccess)
                    {
                        errorTriggered = true;

                        await ShowOrHideBusyIndicator(false);
                        DisplayErrorWithAddingMultiple();
                    }
                }
                if (toUpdate.Count > 0 && !errorTriggered)
                {
                    updateSuccess = await sslOrganizerService.UpdateMultipleProductsToShoppingList(selectedShoppingList, toUpdate);

                    if (!updateSuccess)
                    {
                        errorTriggered = true;

                        await ShowOrHideBusyIndicator(false);
                        DisplayErrorWithAddingMultiple();
                    }
                }
                // Refreshes when either call succeeded with work to do; a successful add followed
                // by a failed update still reloads. Both flags start true, so an empty batch never
                // counts as success, because its count check is false.
                if ((updateSuccess && toUpdate.Count > 0) || (addSuccess && toAdd.Count > 0))
                {
                    // Reloads the lists through the cache and swaps in the one with the same Id,
                    // so later adds compare against the stored quantities; if no match is found,
                    // the previous object stays.
                    List<ShoppingList> allLists = await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, 7, true, CustomerInfoHelper.Instance.GetCustomerMemberId()) as List<ShoppingList>;

                    ShoppingList updatedShoppingList = allLists?.FirstOrDefault(x => x.Id.Equals(SelectedShoppingList.Id));

                    if (updatedShoppingList != null)
                    {
                        SelectedShoppingList = updatedShoppingList;
                    }

                    // Tells subscribers of "UpdateShoppingLists" to refresh their shopping lists.
                    MessagingCenter.Send<string>("Refresh", "UpdateShoppingLists");
                }
                if (!errorTriggered)
                {
                    // A total of exactly one product uses the singular toast text, and any other
                    // total uses the plural text; the toast's VIEW action runs ToastCommandMethod.
                    if (toAdd.Count + toUpdate.Count == 1)
                    {
                        ShowActionToast(Translate.ProvideValue("RecipeIngredientsAddOnlyOneToListText"), ToastLength.Long, 100, Strings.VIEW);
                    }
                    else
                    {
                        ShowActionToast(Translate.ProvideValue("RecipeIngredientsAddToListText"), ToastLength.Long, 100, Strings.VIEW);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false);

                await ShowOrHideBusyIndicator(false);
            }
            finally
            {
                // Hides the indicator on every exit path, including the early return and the error
                // branches that already hid it.
                await ShowOrHideBusyIndicator(false);
                elm.ClickDone();
            }
        }

        void DisplayErrorWithAddingMultiple()
        {
            // The toast task is discarded, so callers continue without waiting for it.
            _ = Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, Translate.ProvideValue("ListStarterAddMultipleFailedText"), ToastLength.Short, 24);
        }

        async void ChangeShoppingListCommandMethod()
        {
            if (elm.SetClicked()) return;

            try
            {
                // The chooser receives this view model itself.
                await PopupNavigation.Instance.PushAsync(new SSLChooseListView(this));
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false);
            }
            finally
            {
                elm.ClickDone();
            }

        }

        /// <summary>
        /// Sets the list and its name together; when no list is found, the name becomes null.
        /// </summary>
        async Task UpdateLatestShoppingList()
        {
            SelectedShoppingList = await SSLHelperInstance.LoadLatestModifiedShoppingListAsync(sslCachingService);
            SelectedShoppingListName = selectedShoppingList?.Name;
        }

        /// <summary>
        /// Runs after a checkbox changes and recounts the selected products, which also refreshes
        /// the button text.
        /// </summary>
        void CheckBoxCheckedCommandMethod()
        {
            if (elm.SetClicked()) return;

            try
            {
                CheckedCount = ProductsList.Count(x => x.IsSelected);
                // IsCheckAll is true when at least one product is unchecked: 3 of 5 checked gives
                // true, 5 of 5 gives false, and an empty list gives false.
                IsCheckAll = CheckedCount != ProductsList.Count();
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false);
            }
            finally
            {
                elm.ClickDone();
            }
        }

        /// <summary>
        /// Expects a ProductDisplay as the parameter and ignores anything else. The popup gets a
        /// new ProductDisplay built from a clone with IsChecked cleared.
        /// </summary>
        async void ShowProductDetails(object param)
        {
            if (elm.SetClicked()) return;

            try
            {
                ProductDisplay productDisplay = param as ProductDisplay;

                if (productDisplay != null)
                {
                    Product tmp = productDisplay.Product.Clone();
                    tmp.IsChecked = false;
                    await PopupNavigation.Instance.PushAsync(new SSLListProductDetailsView(new ProductDisplay(tmp)));
                }

            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false);
            }
            finally
            {
                elm.ClickDone();
            }
        }

        /// <summary>
        /// Re-marks favorites by ProductWDCode, triggered by the "UpdateFavoriteProducts" message.
        /// Flags change only when both the favorites and the products are non-empty; otherwise
        /// every product keeps its current flags.
        /// </summary>
        private async Task UpdateFavoritesToProducts()
        {
            IList<Favorite> favorites = await sslCachingService.GetCollectionAsync<Favorite>("GetFavorites", null, 7, false, CustomerInfoHelper.Instance.GetCustomerMemberId()) as List<Favorite>;
            if (favorites?.Count > 0 && ProductsList?.Count > 0)
            {
                foreach (ProductDisplay product in ProductsList)
                {
                    Favorite fav = favorites.FirstOrDefault(favorite => favorite.ProductWDCode == product.ProductWDCode);
                    if (fav != null)
                    {
                        product.IsFavorite = true;
                        product.FavoriteID = fav.Id;
                    }
                    else
                    {
                        product.IsFavorite = false;
                    }
                }
            }
        }

        /// <summary>
        /// After the base toast handling, opens the details of the list the products were added to.
        /// </summary>
        protected override void ToastCommandMethod()
        {
            base.ToastCommandMethod();
            SSLHelperInstance.ShowSelectedShoppingListDetails(selectedShoppingList);
        }

        /// <summary>
        /// Fetches price types, the starter's products and the customer's favorites from the cache,
        /// then builds one checked ProductDisplay per product with images, pricing and favorite
        /// state. ProductsList is replaced only at the end, so 4 fetched products give a
        /// CheckedCount of 4. An empty or missing product list gives an empty collection and a
        /// count of 0, and an exception before the assignment leaves ProductsList as it was.
        /// </summary>
        public async Task GetListStarterProducts()
        {
            try
            {
                await ShowOrHideBusyIndicator(true);
                List<PriceType> priceTypes = await sslCachingService.GetCollectionAsync<PriceType>("GetSSLPriceTypes", null, 7, false) as List<PriceType>;
                List<Product> productList = await sslCachingService.GetCollectionAsync<Product>("GetListStarterDetails", null, 7, true, listStarterItem.ListStarterID) as List<Product>;
                List<Favorite> favList = await sslCachingService.GetCollectionAsync<Favorite>("GetFavorites", null, 7, false, CustomerInfoHelper.Instance.GetCustomerMemberId()) as List<Favorite>;

                ObservableCollection<ProductDisplay> prodList = new ObservableCollection<ProductDisplay>();
                ProductDisplay pd = null;

                if (productList?.Count > 0)
                {
                    // Read once and passed to every UpdatePricingProperties call in the loop.
                    bool showAlcoholPromo = CustomerInfoHelper.Instance.IsAlcoholPromoEligible();

                    foreach (Product p in productList)
                    {
                        MapImagesFromCollection(p);

                        // Any front image slot still blank after mapping falls back to the bundled
                        // generic icon.
                        if (string.IsNullOrWhiteSpace(p.FrontImage))
                        {
                            p.FrontImage = "genericitemicon.png";
                        }
                        if (string.IsNullOrWhiteSpace(p.FrontThumbImage))
                        {
                            p.FrontThumbImage = "genericitemicon.png";
                        }

                        pd = new ProductDisplay(p);

                        pd.IsSelected = true;

                        UpdatePricingProperties(pd.Product.PriceType, pd, priceTypes, showAlcoholPromo);

                        if (favList?.Count > 0)
                        {
                            // Favorites are matched to products by ProductWDCode, taking the first
                            // match.
                            Favorite fav = favList.FirstOrDefault(x => x.ProductWDCode == pd.ProductWDCode);
                            if (fav != null)
                            {
                                pd.IsFavorite = true;
                                pd.FavoriteID = fav.Id;
                            }
                        }
                        prodList.Add(pd);
                    }
                }

                ProductsList = prodList;
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, false);
            }
            finally
            {
                await ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// Fills the image URL properties of the given product in place and returns the same
        /// instance. A named set from Images is copied to its property only when the key exists;
        /// otherwise any value already on the product stays in use. Entries with SpecId 6 fill the
        /// Thumb properties and SpecId 1 the full-size ones, taking the first match, and no match
        /// yields an empty string.
        /// </summary>
        Product MapImagesFromCollection(Product pd)
        {
            List<ProductImages> fromPlano = null, fromEcom = null;

            if (pd.Images?.Count > 0)
            {
                if (pd.Images.ContainsKey("nutritionFactsLabelImage"))
                {
                    pd.NutriFactsLblImgs = pd.Images["nutritionFactsLabelImage"];
                }
                if (pd.Images.ContainsKey("frontCenterElevated"))
                {
                    pd.FrntCntrElevImgs = pd.Images["frontCenterElevated"];
                }
                if (pd.Images.ContainsKey("frontLeftElevated"))
                {
                    pd.FrntLftElevImgs = pd.Images["frontLeftElevated"];
                }
                if (pd.Images.ContainsKey("frontRightElevated"))
                {
                    pd.FrntRghtElevImgs = pd.Images["frontRightElevated"];
                }
                if (pd.Images.ContainsKey("planogramFront"))
                {
                    fromPlano = pd.Images["planogramFront"];
                }
                if (pd.Images.ContainsKey("ecommerce"))
                {
                    fromEcom = pd.Images["ecommerce"];
                }
            }

            if (pd.NutriFactsLblImgs?.Count > 0)
            {
                pd.NutritionalThumbImage = pd.NutriFactsLblImgs.Where(image => image.SpecId == 6).FirstOrDefault()?.URL ?? string.Empty;

                pd.NutritionalImage = pd.NutriFactsLblImgs.Where(image => image.SpecId == 1).FirstOrDefault()?.URL ?? string.Empty;
            }

            if (pd.FrntCntrElevImgs?.Count > 0)
            {
                pd.FrontThumbImage = pd.FrntCntrElevImgs.Where(image => image.SpecId == 6).FirstOrDefault()?.URL ?? string.Empty;

                pd.FrontImage = pd.FrntCntrElevImgs.Where(image => image.SpecId == 1).FirstOrDefault()?.URL ?? string.Empty;
            }

            // Front images come first from the front center set, then the planogram set, then the
            // ecommerce set, each filling only slots that are still blank. Because an unmatched
            // SpecId leaves an empty string, a center set without a SpecId 6 entry still lets the
            // planogram set supply the thumbnail.
            if (fromPlano?.Count > 0)
            {
                if (string.IsNullOrWhiteSpace(pd.FrontThumbImage))
                {
                    pd.FrontThumbImage = fromPlano.Where(image => image.SpecId == 6).FirstOrDefault()?.URL ?? string.Empty;
                }
                if (string.IsNullOrWhiteSpace(pd.FrontImage))
                {
                    pd.FrontImage = fromPlano.Where(image => image.SpecId == 1).FirstOrDefault()?.URL ?? string.Empty;
                }
            }
            if (fromEcom?.Count > 0)
            {
                if (string.IsNullOrWhiteSpace(pd.FrontThumbImage))
                {
                    pd.FrontThumbImage = fromEcom.Where(image => image.SpecId == 6).FirstOrDefault()?.URL ?? string.Empty;
                }
                if (string.IsNullOrWhiteSpace(pd.FrontImage))
                {
                    pd.FrontImage = fromEcom.Where(image => image.SpecId == 1).FirstOrDefault()?.URL ?? string.Empty;
                }
            }
            // Left and right views have a single source each and no fallback.
            if (pd.FrntLftElevImgs?.Count > 0)
            {
                pd.LeftThumbImage = pd.FrntLftElevImgs.Where(image => image.SpecId == 6).FirstOrDefault()?.URL ?? string.Empty;

                pd.LeftImage = pd.FrntLftElevImgs.Where(image => image.SpecId == 1).FirstOrDefault()?.URL ?? string.Empty;
            }

            if (pd.FrntRghtElevImgs?.Count > 0)
            {
                pd.RightThumbImage = pd.FrntRghtElevImgs.Where(image => image.SpecId == 6).FirstOrDefault()?.URL ?? string.Empty;

                pd.RightImage = pd.FrntRghtElevImgs.Where(image => image.SpecId == 1).FirstOrDefault()?.URL ?? string.Empty;
            }

            return pd;
        }
        #endregion

        #region MESSAGING CENTER

        /// <summary>
        /// Both list messages reload the most recently modified list into SelectedShoppingList; the
        /// favorites message re-marks favorites on the products already loaded.
        /// </summary>
        public void SubscribeMessagingCenters()
        {
            MessagingCenter.Subscribe<string>(this, "UpdatedLastModifyShoppingList", async (sender) =>
            {
                await UpdateLatestShoppingList();
            });

            MessagingCenter.Subscribe<string>(this, "RefreshSelectedShoppingList", async (sender) =>
            {
                await UpdateLatestShoppingList();
            });

            MessagingCenter.Subscribe<string>(this, "UpdateFavoriteProducts", async (sender) =>
            {
                await UpdateFavoritesToProducts();
            });
        }

        /// <summary>
        /// Removes the same three subscriptions by message name, so the names must match those used
        /// in SubscribeMessagingCenters.
        /// </summary>
        public void UnSubscribeMessagingCenters()
        {
            MessagingCenter.Unsubscribe<string>(this, "UpdatedLastModifyShoppingList");
            MessagingCenter.Unsubscribe<string>(this, "RefreshSelectedShoppingList");
            MessagingCenter.Unsubscribe<string>(this, "UpdateFavoriteProducts");
        }
        #endregion
    }
}
