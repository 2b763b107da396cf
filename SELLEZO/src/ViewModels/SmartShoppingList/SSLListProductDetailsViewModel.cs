/*
 * Backs a shopping-list product details popup. It shows the product's images, coupons, deal and up
 * to five complementary products, and lets the user add the product to a list or change its
 * quantity, remove it, toggle it as a favorite and clip coupons. Four constructors serve different
 * entry points and set the parent view model and source flags that later steer AddtoListMethod,
 * RemoveProduct and ToastCommandMethod. SelectedProduct, SelectedShoppingList,
 * currentShoppingList, ProductQuantity and IsUpdate are shared by every command and message
 * handler. After each successful service call the shopping-list or favorites cache is reloaded and
 * MessagingCenter messages go out so other screens refresh. SubscribeMessagingCenters keeps this
 * instance in step with changes made elsewhere, and UnSubscribeMessagingCentres detaches it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using SELLEZO.Constants;
using SELLEZO.Enums;
using SELLEZO.Controls;
using SELLEZO.Models;
using SELLEZO.Models.EagleEye;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Views;
using SELLEZO.Views.SmartShoppingList;
using SELLEZO.Helpers;
using SELLEZO.Settings;
using SELLEZO.Data;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.ViewModels.Home;
using SELLEZO.ViewModels.SmartShoppingList;

namespace SELLEZO.ViewModels.SmartShoppingLIst
{
    /// <summary>
    /// Derives from SSLViewModel and overrides its ToastCommandMethod at the end. The helpers used
    /// throughout this class, such as SSLHelperInstance, elm, ShowOrHideBusyIndicator,
    /// ShowActionToast and IsActionToastVisible, are not declared in this class.
    /// </summary>
    public class SSLListProductDetailsViewModel : SSLViewModel
    {
        #region Properties

        /// <summary>
        /// Starts true and is flipped by ExpandCommandMethod.
        /// </summary>
        public bool IsExpand
        {
            get { return isExpand; }
            set
            {
                isExpand = value;
                NotifyPropertyChanged(nameof(IsExpand));
            }
        }

        /// <summary>
        /// True while the product is on the selected list. AddtoListMethod uses it to choose
        /// between changing the quantity and adding the product. RemoveProduct does nothing while
        /// it is false.
        /// </summary>
        public bool IsUpdate
        {
            get { return isUpdate; }
            set
            {
                isUpdate = value;
                NotifyPropertyChanged(nameof(IsUpdate));
            }
        }

        /// <summary>
        /// The search and product-details constructors show the deal link only when the product has
        /// a Deal and is already on the list. The two favorites constructors need only the Deal.
        /// </summary>
        public bool ShowDealLink
        {
            get { return showDealLink; }
            set
            {
                showDealLink = value;
                NotifyPropertyChanged(nameof(ShowDealLink));
            }
        }

        /// <summary>
        /// Replaced with a new collection by each LoadImages call.
        /// </summary>
        public ObservableCollection<ImageModel> Images
        {
            get => images;
            set => SetProperty(ref images, value);
        }

        /// <summary>
        /// Starts at 0. Nothing in this class writes it except through this setter.
        /// </summary>
        public int CarouselIndex
        {
            get
            {
                return carouselIndex;
            }
            set
            {
                carouselIndex = value;
                NotifyPropertyChanged(nameof(CarouselIndex));
            }
        }

        /// <summary>
        /// Several paths replace this object with the matching entry from a refreshed list: the
        /// "UpdateProduct" message, LoadLatestModifiedShoppingListAsync and the end of an add. Code
        /// holding the old reference does not see later changes.
        /// </summary>
        public ProductDisplay SelectedProduct
        {
            get { return selectedProduct; }
            set
            {
                selectedProduct = value;
                NotifyPropertyChanged(nameof(SelectedProduct));
            }
        }

        /// <summary>
        /// The counter value on screen. It is copied into SelectedProduct.Quantity only when an add
        /// or update is sent. Paths that find the product missing from the list reset it to 1.
        /// </summary>
        public int ProductQuantity
        {
            get
            {
                return productQuantity;
            }
            set
            {
                productQuantity = value;
                NotifyPropertyChanged(nameof(ProductQuantity));
            }
        }

        /// <summary>
        /// Cached price types. LoadComplements and LoadLatestModifiedShoppingListAsync fill it, and
        /// UpdateSelectedShoppingList reuses it to reprice complements. It stays empty until one of
        /// those loaders has run.
        /// </summary>
        private List<PriceType> priceTypes = new List<PriceType>();

        /// <summary>
        /// Filled in one of two ways. The first constructor clones the product's own coupons into
        /// it. Otherwise LoadCouponDisplay adds items on the main thread. Items are appended, never
        /// cleared.
        /// </summary>
        public ObservableCollection<CouponDealDisplay> CouponDealDisplays
        {
            get => couponDealDisplays;
            set => SetProperty(ref couponDealDisplays, value);
        }

        /// <summary>
        /// Set in LoadImages from ApplicationSettings.WD_Address in title case.
        /// </summary>
        public string StoreAddress
        {
            get => storeAddress;
            set => SetProperty(ref storeAddress, value);
        }

        /// <summary>
        /// The popup that BackComandMethod removes. It has to be assigned before the back command
        /// runs.
        /// </summary>
        public SSLPopupPage CurrentPage { get; set; }

        /// <summary>
        /// The setter also raises a change for SelectedShoppingListName, because that text is
        /// derived from this list.
        /// </summary>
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
        /// With no list, this returns the "AddToText" translation as it is. Otherwise it uses that
        /// translation as a format string with the list name. For example, a translation of "Add to
        /// {0}" and a list named Weekly give "Add to Weekly".
        /// </summary>
        public string SelectedShoppingListName =>
            SelectedShoppingList == null ? Localization.TranslateExtension.ProvideValue("AddToText") : string.Format(Localization.TranslateExtension.ProvideValue("AddToText"), SelectedShoppingList.Name);

        /// <summary>
        /// True for the favorites and product-details launches. For the search or scan launch it is
        /// true only when scanFrom is "Savings". AddtoListMethod picks its first branch when this
        /// is true and its second when it is false.
        /// </summary>
        public bool ShowChangeListSection
        {
            get => showChangeListSection;
            set => SetProperty(ref showChangeListSection, value);
        }

        /// <summary>
        /// Assigning a non-null collection recomputes IsComplementsAvailable. Assigning null leaves
        /// the previous flag. UpdateSelectedShoppingList writes the backing field directly, so it
        /// bypasses this setter and raises the change itself.
        /// </summary>
        public ObservableCollection<ProductDisplay> ComplementsProductList
        {
            get => complementsProductList;
            set
            {
                complementsProductList = value;
                if (complementsProductList != null)
                {
                    IsComplementsAvailable = complementsProductList.Any();
                }
                NotifyPropertyChanged(nameof(ComplementsProductList));
            }
        }

        /// <summary>
        /// Set by the ComplementsProductList setter from whether the list has any items.
        /// </summary>
        public bool IsComplementsAvailable
        {
            get => isComplementsAvailable;
            set
            {
                isComplementsAvailable = value;
                NotifyPropertyChanged(nameof(IsComplementsAvailable));
            }
        }

        #endregion

        #region Variables

        /// <summary>
        /// Resolved through DependencyService in every constructor. AddtoListMethod also resolves a
        /// local of the same name that hides this field inside its try block.
        /// </summary>
        private ISSLListOrganizerService sslOrganizerService;
        /// <summary>
        /// Resolved in every constructor. Reads here pass false as the fourth argument, and the
        /// reads that follow a change pass true.
        /// </summary>
        private ISSLCachingService sslCachingService;
        /// <summary>
        /// Set together with SelectedShoppingList when a list is loaded, added to or removed from.
        /// UpdateSelectedShoppingList and AddOrRemoveProduct change only SelectedShoppingList, so
        /// after the user switches lists this still holds the earlier one. ShoppingListExist and
        /// the complement toast action read it.
        /// </summary>
        private ShoppingListDisplay currentShoppingList;
        /// <summary>
        /// Set only by the favorites constructor. It makes AddtoListMethod copy the quantity onto
        /// the favorite and sends the toast action to the selected list.
        /// </summary>
        private bool isFromFavorites = false;
        private FavoriteDisplay selectedFavorite = null;
        /// <summary>
        /// Set by the first constructor. It changes IsUpdate, the add toast, post-add list syncing,
        /// popups after removal and the toast action.
        /// </summary>
        private bool isFromUPC = false;
        /// <summary>
        /// Set only by the product-details constructor. RemoveProduct then leaves the popup open,
        /// and the toast action opens the selected list.
        /// </summary>
        private bool isFromLaunchProducts = false;
        /// <summary>
        /// Set after a complement is added in AddOrRemoveProduct. The success paths of
        /// AddtoListMethod clear it, and ToastCommandMethod clears it after use, so only a
        /// complement add routes the toast action to currentShoppingList.
        /// </summary>
        private bool isFromComplements = false;
        /// <summary>
        /// Set only by the first constructor. It is compared with "Savings" in the UPC paths of
        /// AddtoListMethod and ToastCommandMethod.
        /// </summary>
        private string scanFrom = null;
        private List<ProductCoupon> productsCoupons;
        /// <summary>
        /// The coupon most recently opened through ExecuteDetailsCommand. The "UpdateCouponState"
        /// handler marks this coupon as added.
        /// </summary>
        private CouponDealDisplay selectedCoupon;
        /// <summary>
        /// Each constructor sets at most one of these parent view models, apart from
        /// organizerViewModel, which the two favorites constructors set alongside their own.
        /// </summary>
        private SSLProductSearchResultsViewModel parentVM = null;
        private SSLListOrganizerViewModel organizerViewModel = null;
        private SSLFavoritesListViewModel favoritesListViewModel = null;
        private SSLAddFromFavoritesViewModel addFromfavoritesListViewModel = null;
        private bool isUpdate = false;
        private bool showDealLink = false;
        private bool isExpand = true;
        private int productQuantity = 1;
        private ObservableCollection<CouponDealDisplay> couponDealDisplays = new ObservableCollection<CouponDealDisplay>();
        private ObservableCollection<ImageModel> images;
        private int carouselIndex = 0;
        private ProductDisplay selectedProduct;
        private string storeAddress;
        private ShoppingListDisplay selectedShoppingList;
        private bool showChangeListSection;
        private ObservableCollection<ProductDisplay> complementsProductList = new ObservableCollection<ProductDisplay>();
        private bool isComplementsAvailable;
        /// <summary>
        /// Written by ShowItemAddedActionToast. ShowShoppingListDetails reads it and then clears it
        /// when no parentVM exists.
        /// </summary>
        private string shoppingListIDToShowFromToast;

        #endregion

        #region Commands

        /// <summary>
        /// Each of these getters builds a new Command on every read.
        /// </summary>
        public ICommand BackCommand => new Command(BackComandMethod);
        public ICommand ChangeListCommand => new Command(ChangeListMethod);
        public ICommand AddToListCommand => new Command(AddtoListMethod);
        public ICommand ExpandCommand => new Command(ExpandCommandMethod);
        public ICommand FavoriteCommand => new Command(UpdateFavorite);
        public ICommand TrashCommand => new Command(RemoveProduct);
        public ICommand AddCouponOrDealCommand => new Command(AddCouponOrDeal);
        public ICommand CouponDetailsCommand => new Command(ExecuteDetailsCommand);
        public ICommand AddOrRemoveProductCommand => new Command(AddOrRemoveProduct);
        public ICommand ResetCountersAndSwipeCommand => new Command(ResetExpandedCounter);
        public ICommand UpdateProductQuantityCommand => new Command(UpdateProductQuantity);
        public ICommand PerformCounterClickCommand => new Command(PerformCounterClick);
        public ICommand ViewProductDetailsCommand => new Command(ViewProductDetails);
        public ICommand ActionCommand => new Command(HideCounterControl);
        public ICommand ViewDealDetailCommand => new Command(ViewDealDetails);

        #endregion

        #region Constructor

        /// <summary>
        /// Used when the popup opens from search results or a scan, with parentVM possibly null.
        /// The coupons come from the product's own list when it has any. Otherwise the
        /// productsCoupons passed in are loaded in the background.
        /// </summary>
        public SSLListProductDetailsViewModel(ProductDisplay product, SSLProductSearchResultsViewModel parentVM, ShoppingListDisplay shoppingList, List<ProductCoupon> productsCoupons, bool isFromUPC, string scanFrom)
        {
            this.parentVM = parentVM;
            SelectedProduct = product;
            currentShoppingList = SelectedShoppingList = shoppingList;
            // scanFrom "Savings" lets the user pick the target list, which routes AddtoListMethod
            // through its change-list branch.
            ShowChangeListSection = scanFrom != null && scanFrom.Equals("Savings");
            sslCachingService = DependencyService.Get<ISSLCachingService>();
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();
            ProductQuantity = product.Quantity;
            this.scanFrom = scanFrom;
            this.isFromUPC = isFromUPC;
            // IsUpdate is also true when there is no parent view model and this is not a UPC scan.
            // For example, parentVM null, isFromUPC false and a product not on the list still give
            // IsUpdate true.
            IsUpdate = product.IsAddedInCurrentShoppingList || (parentVM == null && !isFromUPC);
            ShowDealLink = product.Deal != null && IsUpdate;
            LoadImages(product);
            // Each coupon is cloned so that later edits to the title or added state do not touch
            // the product's own coupon objects.
            if (product is { HasCoupon: true } && product.Coupons?.Count > 0)
            {
                foreach (var item in SelectedProduct.Coupons)
                {
                    CouponDealDisplay display = item.Clone();
                    display.Title = FormatTitle(display.CouponDetails);
                    CouponDealDisplays.Add(display);
                }
            }
            else if (productsCoupons != null)
            {
                this.productsCoupons = productsCoupons;
                // Started without awaiting, so the constructor returns first. LoadCouponDisplay
                // posts each item to the main thread as it is built.
                Task.Run(async () => { await LoadCouponDisplay(productsCoupons); });
            }
        }

        /// <summary>
        /// Launch from favorites
        /// </summary>
        /// <param name="product"></param>
        /// <param name="parentViewModel"></param>
        public SSLListProductDetailsViewModel(ProductDisplay product, SSLListOrganizerViewModel parentViewModel, SSLFavoritesListViewModel favoritesListViewModel, FavoriteDisplay favoriteDisplay, ShoppingListDisplay shoppingList = null)
        {
            SelectedProduct = product;
            isFromFavorites = true;
            sslCachingService = DependencyService.Get<ISSLCachingService>();
            // With no list supplied, the latest modified list loads in the background. That load
            // may later overwrite SelectedProduct, ProductQuantity and IsUpdate.
            if(shoppingList == null)
            {
                Task.Run(async () => { await LoadLatestModifiedShoppingListAsync(product); });
            }
            else
            {
                currentShoppingList = SelectedShoppingList = shoppingList;
            }
            ShowChangeListSection = true;
            selectedFavorite = favoriteDisplay;
            organizerViewModel = parentViewModel;
            this.favoritesListViewModel = favoritesListViewModel;
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();
            // ProductQuantity is not taken from the product in this constructor. It stays 1 unless
            // the background list load finds the product.
            IsUpdate = product.IsAddedInCurrentShoppingList;
            ShowDealLink = product.Deal != null;
            LoadImages(product);
        }

        /// <summary>
        /// Launch from add products from favorites
        /// </summary>
        /// <param name="product"></param>
        /// <param name="parentViewModel"></param>
        /// <param name="favoriteDisplay"></param>
        /// <param name="shoppingList"></param>
        public SSLListProductDetailsViewModel(ProductDisplay product, SSLListOrganizerViewModel parentViewModel, SSLAddFromFavoritesViewModel addFromfavoritesListViewModel, FavoriteDisplay favoriteDisplay, ShoppingListDisplay shoppingList)
        {
            // ShowChangeListSection is false here, so AddtoListMethod always works on the
            // shoppingList passed in.
            SelectedProduct = product;
            currentShoppingList = SelectedShoppingList = shoppingList;
            ShowChangeListSection = false;
            selectedFavorite = favoriteDisplay;
            organizerViewModel = parentViewModel;
            this.addFromfavoritesListViewModel = addFromfavoritesListViewModel;
            sslCachingService = DependencyService.Get<ISSLCachingService>();
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();
            ProductQuantity = product.Quantity;
            IsUpdate = product.IsAddedInCurrentShoppingList;
            ShowDealLink = product.Deal != null;
            LoadImages(product);
        }


        /// <summary>
        /// Launch product from product details
        /// </summary>
        /// <param name="product"></param>
        public SSLListProductDetailsViewModel(ProductDisplay product)
        {
            // The target list is not known on entry. It is taken from the latest modified list
            // loaded in the background, and the user can change it.
            SelectedProduct = product;
            sslCachingService = DependencyService.Get<ISSLCachingService>();
            Task.Run(async () => { await LoadLatestModifiedShoppingListAsync(product); });
            isFromLaunchProducts = true;
            ShowChangeListSection = true;
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();
            IsUpdate = product.IsAddedInCurrentShoppingList;
            ShowDealLink = product.Deal != null && IsUpdate;
            LoadImages(product);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Handles the "UpdateSelectedShopppingList" message. It rebuilds the display for the
        /// chosen list and sets IsUpdate by looking for the product's WD code on that list. It then
        /// reprices the complements against the new list with the cached priceTypes and reapplies
        /// favorite flags. currentShoppingList is left unchanged.
        /// </summary>
        public async void UpdateSelectedShoppingList(ShoppingList shoppingList)
        {
            SelectedShoppingList = new ShoppingListDisplay(shoppingList);
            // The List constructor needs a non-null Products collection.
            List<Product> products = new List<Product>(SelectedShoppingList.ShoppingList.Products);
            IsUpdate = products.Any(x => x.ProductWDCode == SelectedProduct.ProductWDCode);
            complementsProductList = new ObservableCollection<ProductDisplay>(SSLHelperInstance.UpdateSelectedShoppingListProductsAndPricing(SelectedShoppingList.ShoppingList, ComplementsProductList.ToList(), this.priceTypes));
            await UpdateFavoritesToComplements();
            // Raised by hand because the line above wrote the field and skipped the setter.
            NotifyPropertyChanged(nameof(ComplementsProductList));
        }

        /// <summary>
        /// Stores the list id first, so that when the toast's VIEW action ends in
        /// ShowShoppingListDetails it can open that list.
        /// </summary>
        public void ShowItemAddedActionToast(string shoppingListID)
        {
            shoppingListIDToShowFromToast = shoppingListID;
            ShowActionToast(Constants.Strings.ITEM_ADDED, ToastLength.Long, 100, Constants.Strings.VIEW);
        }

        /// <summary>
        /// Each subscription is keyed to this instance, so the view has to call
        /// UnSubscribeMessagingCentres to detach them.
        /// </summary>
        public void SubscribeMessagingCenters()
        {
            // Marks the coupon last opened through ExecuteDetailsCommand as both active and added.
            // It does nothing if no coupon has been opened.
            MessagingCenter.Subscribe<string>(this, "UpdateCouponState", (sender) =>
            {
                if (selectedCoupon != null)
                {
                    selectedCoupon.IsCouponDealActive = selectedCoupon.IsAdded = true;
                }
            });

            // Reloads the latest modified list and the product's state in it. RemoveProduct sends
            // this message too, so this instance also reacts to its own removals.
            MessagingCenter.Subscribe<string>(this, "UpdateCurrentShopppingList", async (sender) =>
            {
                await LoadLatestModifiedShoppingListAsync(SelectedProduct);
            });

            // A null list is ignored. Otherwise the change goes through
            // UpdateSelectedShoppingList.
            MessagingCenter.Subscribe<ShoppingList>(this, "UpdateSelectedShopppingList", (sender) =>
            {
                if(sender != null)
                {
                    this.UpdateSelectedShoppingList(sender);
                }
            });

            // AddtoListMethod sends "UpdateProduct" with selectedProduct, so this handler also
            // runs for this instance's own sends. Those runs forward "UpdateRecommendedProduct"
            // and "RefreshSelectedShoppingList" again.
            MessagingCenter.Subscribe<ProductDisplay>(this, "UpdateProduct", (sender) =>
            {
                if (sender != null)
                {
                    ProductDisplay updateProduct = sender;
                    // Only a non-adhoc product with the same WD code counts as this product.
                    // SelectedProduct must already be set.
                    if (!updateProduct.IsAdhoc && SelectedProduct.ProductWDCode == updateProduct.ProductWDCode)
                    {
                        SelectedProduct = updateProduct;
                        ProductQuantity = updateProduct.Quantity;
                        MessagingCenter.Send(updateProduct, "UpdateRecommendedProduct");
                        MessagingCenter.Send("Refresh", "RefreshSelectedShoppingList");
                        // This reads the field, which now holds updateProduct. A product that is
                        // no longer on the list puts the screen back into add mode with quantity
                        // 1.
                        if (!selectedProduct.IsAddedInCurrentShoppingList)
                        {
                            ProductQuantity = 1;
                            IsUpdate = false;
                        }
                    }
                    else if (complementsProductList?.Count > 0 && complementsProductList.Any(x => x.ProductWDCode == updateProduct.ProductWDCode))
                    {
                        ProductDisplay complement = complementsProductList.FirstOrDefault(x => x.ProductWDCode == updateProduct.ProductWDCode);
                        if (updateProduct.IsAddedInCurrentShoppingList)
                        {
                            complement.Quantity = updateProduct.Quantity;
                        }
                        else
                        {
                            complement.IsAddedInCurrentShoppingList = false;
                            complement.Quantity = 1;
                        }
                        complement.IsFavorite = updateProduct.IsFavorite;
                        complement.FavoriteID = updateProduct.FavoriteID;
                    }
                }
            });

            // Skipped until SelectedProduct is set. Otherwise it reloads the latest modified list
            // for this product.
            MessagingCenter.Subscribe<string>(this, "UpdatedLastModifyShoppingList", async (sender) =>
            {
                if(this.SelectedProduct != null)
                {
                    await LoadLatestModifiedShoppingListAsync(this.SelectedProduct);
                }
            });
        }

        /// <summary>
        /// The message names here must match the subscribe calls exactly, including the spelling
        /// "UpdateCurrentShopppingList".
        /// </summary>
        public void UnSubscribeMessagingCentres()
        {
            MessagingCenter.Unsubscribe<string>(this, "UpdateCouponState");
            MessagingCenter.Unsubscribe<string>(this, "UpdateCurrentShopppingList");
            MessagingCenter.Unsubscribe<ProductDisplay>(this, "UpdateProduct");
            MessagingCenter.Unsubscribe<string>(this, "UpdatedLastModifyShoppingList");
        }

        /// <summary>
        /// Fetches coupons for this product's single WD code. The result is a dictionary keyed by
        /// WD code, and a missing key means no coupons, so nothing is added. The busy indicator is
        /// hidden in finally even after an error.
        /// </summary>
        public async Task LoadCoupons()
        {
            try
            {
                await ShowOrHideBusyIndicator(true);

                var coupons = await sslOrganizerService.GetCouponsByWDCodes(new List<int> { selectedProduct.ProductWDCode });

                if (coupons.ContainsKey(selectedProduct.ProductWDCode))
                {
                    List<ProductCoupon> productCoupons = coupons[selectedProduct.ProductWDCode];
                    await LoadCouponDisplay(productCoupons);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                await ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// Fetches complements for the product. Only the first five results are mapped, with the
        /// cached price types, against the selected list, which may be null. Favorite flags are
        /// applied after mapping. With no results, the current list and IsComplementsAvailable stay
        /// as they were.
        /// </summary>
        public async Task LoadComplements()
        {
            List<Models.SmartShoppingList.ProductSearch.ProductResult> ComplementsProductResult = await sslOrganizerService.GetProductComplements(selectedProduct.ProductWDCode);
            if (ComplementsProductResult?.Count > 0)
            {
                priceTypes = await sslCachingService.GetCollectionAsync<PriceType>("GetSSLPriceTypes", null, 7, false);
                ComplementsProductList = SSLHelperInstance.MapProductResultToProductDisplayForSelectedShoppingList(ComplementsProductResult.Take(5).ToList(), priceTypes, SelectedShoppingList?.ShoppingList);
                await UpdateFavoritesToComplements();
            }
        }

        /// <summary>
        /// Only sets flags. A complement whose WD code matches a cached favorite gets IsFavorite
        /// true and that favorite's Id. A complement with no match keeps whatever flag it had.
        /// Nothing happens when the cache returns no favorites or there are no complements.
        /// </summary>
        private async Task UpdateFavoritesToComplements()
        {
            List<Favorite> favorites = await sslCachingService.GetCollectionAsync<Favorite>("GetFavorites", null, 7, false, CustomerInfoHelper.Instance.GetCustomerMemberId());
            if (favorites?.Count > 0)
            {
                if (ComplementsProductList?.Count > 0)
                {
                    foreach (var product in ComplementsProductList)
                    {
                        Favorite favorite = favorites.FirstOrDefault(favorite => favorite.ProductWDCode == product.ProductWDCode);
                        if (favorite != null)
                        {
                            product.IsFavorite = true;
                            product.FavoriteID = favorite.Id;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the detail popup for the product's Deal. It builds a CouponDealDisplay of Type
        /// "Deal" from the deal's fields, marked as a weekly-ad deal and not active. With no Deal,
        /// an error toast is shown.
        /// </summary>
        private async void ViewDealDetails(object obj)
        {
            if (SelectedProduct.Deal != null)
            {
                CouponDealDisplay couponDeal = new CouponDealDisplay()
                {
                    Id = SelectedProduct.Deal.Id,
                    ImageUrl = SelectedProduct.Deal.XLargeImageUrl,
                    PrePriceText = SelectedProduct.Deal.PrePriceText,
                    SaleStory = SelectedProduct.Deal.SaleStory,
                    Name = SelectedProduct.Deal.Name,
                    Validity = SelectedProduct.Deal.DealValidity,
                    Type = "Deal",
                    Description = Convert.ToString(SelectedProduct.Deal.Description),
                    Disclaimer = Convert.ToString(SelectedProduct.Deal.Disclaimer).ToString(),
                    IsFromWeeklyAD = true,//-Normal Weekly Ad Deal
                    IsCouponDealActive = false,
                };

                CouponAndDealsDetailsView detailsView = new CouponAndDealsDetailsView(couponDeal);
                await PopupNavigation.Instance.PushAsync(detailsView, true);
            }
            else
            {
                Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, Localization.TranslateExtension.ProvideValue("CouldNotFindDeal"), ToastLength.Long);
            }
        }

        /// <summary>
        /// Loads the latest modified list and makes it both the selected and the current list. If
        /// the product's WD code is on it, SelectedProduct becomes that list entry in update mode,
        /// with the list's quantity and repriced values. If not, the screen goes to add mode with
        /// quantity 1. A null list changes nothing.
        /// </summary>
        private async Task LoadLatestModifiedShoppingListAsync(ProductDisplay productDisplay)
        {
            ShoppingList shoppingList = await SSLHelperInstance.LoadLatestModifiedShoppingListAsync(sslCachingService);
            if (shoppingList != null)
            {
                currentShoppingList = SelectedShoppingList = new ShoppingListDisplay(shoppingList);
                // Matched by WD code, because the display passed in and the list entry are
                // different objects.
                ProductDisplay product = SelectedShoppingList.ProductList.FirstOrDefault(p => p.ProductWDCode == productDisplay.ProductWDCode);

                if (product != null)
                {
                    this.SelectedProduct = product;

                    SelectedProduct.IsAddedInCurrentShoppingList = true;
                    SelectedProduct.Quantity = ProductQuantity = product.Quantity;
                    // The favorite flags are copied from the product passed in.
                    SelectedProduct.IsFavorite = productDisplay.IsFavorite;
                    SelectedProduct.FavoriteID = productDisplay.FavoriteID;

                    IsUpdate = true;

                    // Passed on to UpdateProductPricingProperties together with the entry's price
                    // type and the cached priceTypes.
                    bool showCouponFlag = CustomerInfoHelper.Instance.IsAlcoholPromoEligible();
                    this.priceTypes = await sslCachingService.GetCollectionAsync<PriceType>("GetSSLPriceTypes", null, 7, false);
                    SSLHelperInstance.UpdateProductPricingProperties(product.Product.PriceType, SelectedProduct, this.priceTypes, showCouponFlag);
                }
                else
                {
                    // Here SelectedProduct is still the object that was on screen before the load.
                    SelectedProduct.IsAddedInCurrentShoppingList = false;
                    ProductQuantity = 1;
                    IsUpdate = false;
                }

                // A favorite with the same WD code can only turn IsFavorite on. Its absence never
                // clears the flag.
                List<Favorite> favorites = await sslCachingService.GetCollectionAsync<Favorite>("GetFavorites", null, 7, false, CustomerInfoHelper.Instance.GetCustomerMemberId());
                if (favorites != null)
                {
                    Favorite favorite = favorites.FirstOrDefault(favorite => favorite.ProductWDCode == selectedProduct.ProductWDCode);
                    if (favorite != null)
                    {
                        SelectedProduct.IsFavorite = true;
                        SelectedProduct.FavoriteID = favorite.Id;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the coupon's active state from its added state, remembers it for
        /// "UpdateCouponState" and opens its detail popup. The push is not awaited, so the method
        /// returns as soon as navigation starts.
        /// </summary>
        private void ExecuteDetailsCommand(object param)
        {
            try
            {
                CouponDealDisplay deal = param as CouponDealDisplay;
                if (deal != null)
                {
                    deal.IsCouponDealActive = deal.IsAdded;
                    selectedCoupon = deal;
                    PopupNavigation.Instance.PushAsync(new CouponAndDealsDetailsView(deal), true);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
        }

        /// <summary>
        /// Clips a coupon to the wallet. A null parameter or an already-added coupon is ignored.
        /// The coupon's details are found again in CouponDealDisplays by CouponID, converted to an
        /// EE coupon and then to an offers item marked IsForYou, and activated.
        /// </summary>
        private async void AddCouponOrDeal(object obj)
        {
            // A true result from SetClicked ends the call at once. ClickDone in finally releases
            // the same name.
            if (elm.SetClicked(nameof(AddCouponOrDeal))) { return; }

            try
            {
                CouponDealDisplay couponDealDisplay = obj as CouponDealDisplay;
                if (couponDealDisplay != null && !couponDealDisplay.IsAdded)
                {
                    await ShowOrHideBusyIndicator(true);
                    ProductCoupon coupon = CouponDealDisplays.FirstOrDefault(x => x.CouponID.Equals(couponDealDisplay.CouponID)).CouponDetails;
                    EECoupon eeCoupon = SSLHelperInstance.ConvertProductCouponToEECoupon(coupon);
                    Models.Coupons.OffersItem item = SavingsHelper.GetCouponItem(new Models.Coupons.OffersItem(), eeCoupon);

                    item.IsForYou = true;
                    EEWalletCoupon response = await SavingsHelper.ActivateOffer(item);
                    // The busy indicator is hidden before the result is checked, and hidden again
                    // in catch.
                    await ShowOrHideBusyIndicator(false);
                    // Any non-null wallet response counts as success. The method then tracks the
                    // activation, marks the coupon added, broadcasts refresh messages and, when
                    // the main page is a MainPage, updates its wallet sheet.
                    if (response != null)
                    {
                        DeepLinkHelper.TrackBranchEvent(BranchEventTypes.CouponActivation, item.Coupon.CouponID);
                        couponDealDisplay.IsAdded = true;
                        Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Success, Strings.COUPON_HAS_ADDED_WALLET, ToastLength.Long);
                        MessagingCenter.Send("RefreshCouponsDeals", "RefreshCouponsDeals");
                        MessagingCenter.Send("RefreshOverviewCouponsAndDeals", "RefreshOverviewCouponsAndDeals");
                        if (Xamarin.Forms.Application.Current.MainPage != null && Xamarin.Forms.Application.Current.MainPage is MainPage)
                        {
                            ((MainPage)Xamarin.Forms.Application.Current.MainPage).UpdateWalletSheetClippedSavings(false);
                        }
                        MessagingCenter.Send(couponDealDisplay, "RefreshOverviewCoupons");
                    }
                    else
                    {
                        Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, "An error has occured.", ToastLength.Long);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
                await ShowOrHideBusyIndicator(false);
                Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, "An error has occured.", ToastLength.Long);
            }
            finally
            {
                elm.ClickDone(nameof(AddCouponOrDeal));
            }
        }

        /// <summary>
        /// Filter and Multiple Image
        /// </summary>
        /// <param name="product"></param>
        private void LoadImages(ProductDisplay product)
        {
            // Each call replaces the collection.
            Images = new ObservableCollection<ImageModel>();
            StoreAddress = ApplicationSettings.WD_Address.ToTitleCase();
            // Real images are added in the order right, front, left. Null values and the
            // "genericitemicon.png" placeholder are skipped.
            if (product.RightImage != null && product.RightImage != "genericitemicon.png")
            {
                Images.Add(new ImageModel() { ImageUrl = product.RightImage });
            }

            if (product.FrontImage != null && product.FrontImage != "genericitemicon.png")
            {
                Images.Add(new ImageModel() { ImageUrl = product.FrontImage });
            }

            if (product.LeftImage != null && product.LeftImage != "genericitemicon.png")
            {
                Images.Add(new ImageModel() { ImageUrl = product.LeftImage });
            }

            // A placeholder front image is appended even when other images exist. For example,
            // right "a.png", front placeholder and left null give [a.png, placeholder]. All three
            // null give an empty collection.
            if (product.FrontImage != null && product.FrontImage == "genericitemicon.png")
            {
                Images.Add(new ImageModel() { ImageUrl = product.FrontImage });
            }
        }

        /// <summary>
        /// Builds a coupon display for each product coupon. The clipped-savings database is read
        /// once, and a coupon counts as added and active when a loaded clipped record has a
        /// CampaignID equal to its CouponID. Each add is posted to the main thread, so items can
        /// appear after this method returns.
        /// </summary>
        private async Task LoadCouponDisplay(List<ProductCoupon> productCoupons)
        {
            if (productCoupons != null)
            {
                this.productsCoupons = productCoupons;
                List<ClippedSavingsModel> clippedCoupons = await ClippedSavingsModelDatabase.GetAllClippedSavingsAsync();
                productCoupons.ForEach(x =>
                {
                    EECoupon coupon = SSLHelperInstance.ConvertProductCouponToEECoupon(x);
                    Models.Coupons.OffersItem item = SavingsHelper.GetCouponItem(new Models.Coupons.OffersItem(), coupon);

                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        CouponDealDisplays.Add(new CouponDealDisplay
                        {
                            CouponID = x.CouponID,
                            ImageUrl = x.CouponImageApp,
                            Description = x.CouponDescription?.Trim(),
                            Disclaimer = x.CouponDisclaimer?.Trim(),
                            ExpiryDate = x.CouponFixedExpiryDate ?? x.CouponEndDate ?? DateTime.MinValue,
                            Title = FormatTitle(x),
                            IsAdded = clippedCoupons?.Count > 0 && clippedCoupons.Any(y => y.CampaignID == x.CouponID && y.IsLoaded),
                            Coupon = item,
                            ItemUPCInc = item.Coupon.ItemUPCInc,
                            CouponMinimumProductSpend = item.Coupon.CouponMinimumProductSpend,
                            CouponMinimumQuantity = item.Coupon.CouponMinimumQuantity,
                            IsCouponDealActive = clippedCoupons?.Count > 0 && clippedCoupons.Any(y => y.CampaignID == x.CouponID && y.IsLoaded),
                            Type = "Coupon",
                            CouponDetails = x
                        });
                    });
                });
            }
        }

        /// <summary>
        /// Pads a coupon title to at least 35 characters. A null value gives 35 spaces. "$1 off" (6
        /// chars) becomes 6 chars plus 29 spaces. A 40-character value comes back unchanged.
        /// </summary>
        private string FormatTitle(ProductCoupon coupon)
        {
            string title = string.Empty;

            if (coupon.DigitalSavingsValue == null)
            {
                return title.PadRight(35, ' ');
            }
            else if (coupon.DigitalSavingsValue.Trim().Length <= 35)
            {
                return coupon.DigitalSavingsValue.PadRight(35, ' ');
            }
            else
            {
                return coupon.DigitalSavingsValue;
            }
        }

        /// <summary>
        /// Removes the popup held in CurrentPage from the popup stack.
        /// </summary>
        private async void BackComandMethod()
        {
            if (elm.SetClicked(nameof(BackComandMethod))) { return; }

            try
            {
                await PopupNavigation.Instance.RemovePageAsync(CurrentPage);
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(BackComandMethod));
            }
        }

        /// <summary>
        /// Flips IsExpand under the same click guard as the other commands.
        /// </summary>
        private void ExpandCommandMethod()
        {
            if (elm.SetClicked(nameof(ExpandCommandMethod))) { return; }

            try
            {
                IsExpand = !isExpand;
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(ExpandCommandMethod));
            }
        }

        /// <summary>
        /// Opens the list chooser and passes it this instance.
        /// </summary>
        private async void ChangeListMethod()
        {
            if (elm.SetClicked(nameof(ChangeListMethod))) { return; }

            try
            {
                await PopupNavigation.Instance.PushAsync(new Views.SmartShoppingList.SSLChooseListView(this), true);
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(ChangeListMethod));
            }
        }

        /// <summary>
        /// Adds the product to a list or changes its quantity. With ShowChangeListSection true, the
        /// first branch works on the list the user picked and does its post-add refresh in a
        /// finally block. Otherwise the second branch updates or adds on the fixed list and then
        /// syncs the selected list from the parent view model, the cache or the add-from-favorites
        /// view model.
        /// </summary>
        private async void AddtoListMethod()
        {
            if (elm.SetClicked(nameof(AddtoListMethod))) { return; }

            // Only the add paths set isUpdated. A quantity update uses its own completed flag, so
            // the change-list branch's finally block refreshes only after a new add.
            bool isUpdated = false;
            // Holds the quantity before an update as a string. It is sent with the update and
            // parsed back to restore the product if the update fails.
            string selectedQuantity = null;
            try
            {
                if (ShowChangeListSection)
                {
                    // Favorites launches also store the chosen quantity on the favorite.
                    if (isFromFavorites)
                    {
                        selectedFavorite.Quantity = productQuantity;
                    }

                    bool updateProducts = false;
                    // A null SelectedShoppingList makes the List constructor throw, and the outer
                    // catch reports it. This can happen while the background list load has not
                    // finished.
                    List<Product> products = new List<Product>(SelectedShoppingList?.ShoppingList.Products);
                    bool isLimitReached = false;
                    try
                    {
                        try
                        {
                            await ShowOrHideBusyIndicator(true);

                            // A limit of 0 or less means no limit. With a limit of 100 and 100
                            // products, 101 > 100, so the warning opens and the method returns.
                            // Both finally blocks still run: the inner one skips the refresh, and
                            // the outer one releases the click and hides the busy indicator.
                            int maxSSLProductLimit = await GetMaxProductsCount();
                            if (maxSSLProductLimit > 0 && SelectedShoppingList.ProductList.Count + 1 > maxSSLProductLimit)
                            {
                                isLimitReached = true;
                                await PopupNavigation.Instance.PushAsync(new SSLSettingsWarningView("MaxProductsInSSL", maxSSLProductLimit), false);
                                return;
                            }

                            ISSLListOrganizerService sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();
                            // The add path is taken only when no product on the list has the same
                            // WD code.
                            if (!products.Any(this.ProductExist))
                            {
                                updateProducts = true;
                            }

                            if (updateProducts)
                            {
                                // A new product gets a fresh GUID id, the member as creator, the
                                // current time and the chosen quantity before it is sent.
                                SelectedProduct.Product.ProductId = Guid.NewGuid().ToString();
                                SelectedProduct.Product.CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId();
                                SelectedProduct.CreatedDate = DateTime.Now;
                                SelectedProduct.Quantity = productQuantity;

                                isUpdated = await sslOrganizerService.AddProduct(SelectedProduct.Product, SelectedShoppingList.ShoppingList.Id.ToString());
                            }
                            else if (!IsUpdate)
                            {
                                await ShowOrHideBusyIndicator(false);
                                Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, string.Format(Strings.PRODUCT_EXIST, SelectedShoppingList.Name), ToastLength.Long);
                                SelectedShoppingList.ShoppingList.Products = products;
                            }
                            else
                            {
                                selectedQuantity = SelectedProduct.Quantity.ToString();
                                SelectedProduct.Quantity = productQuantity;
                                var completed = await sslOrganizerService.UpdateProduct(SelectedShoppingList.ShoppingList.Id.ToString(), SelectedProduct.Product, selectedQuantity, ProductUpdateType.Quantity);
                                if (completed)
                                {
                                    if (addFromfavoritesListViewModel != null)
                                    {
                                        await addFromfavoritesListViewModel.UpdateShoppingList();
                                    }
                                    // Reloads the lists with true as the fourth argument before
                                    // the refresh messages go out.
                                    List<ShoppingList> shoppingLists = await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, 7, true, CustomerInfoHelper.Instance.GetCustomerMemberId());
                                    MessagingCenter.Send("Refresh", "UpdateShoppingLists");
                                    selectedProduct.IsAddedInCurrentShoppingList = true;
                                    MessagingCenter.Send(selectedProduct, "UpdateProduct");
                                    isFromComplements = false;
                                    ShowActionToast(Strings.ITEM_UPDATED, ToastLength.Long, 100, Strings.VIEW);
                                }
                                else
                                {
                                    IsActionToastVisible = false;
                                    // A failed update puts back the quantity saved in
                                    // selectedQuantity.
                                    SelectedProduct.Quantity = Convert.ToInt32(selectedQuantity);
                                    await ShowOrHideBusyIndicator(false);
                                    Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, "There is an error when trying to update item from shopping list.", ToastLength.Long, 100);
                                }

                                selectedQuantity = null;
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorHelper.ReportError(ex);
                        }
                    }
                    finally
                    {
                        // Runs only after a successful new add in this branch. It reloads the
                        // lists, broadcasts refreshes, rebuilds the selected and current list from
                        // the reloaded one with the same Id, shows the added toast for that list
                        // and switches to update mode.
                        if (!isLimitReached && isUpdated)
                        {
                            List<ShoppingList> shoppingLists = await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, 7, true, CustomerInfoHelper.Instance.GetCustomerMemberId());
                            MessagingCenter.Send("Refresh", "UpdateCurrentShoppingListFromCache");
                            MessagingCenter.Send("Refresh", "UpdateShoppingLists");
                            selectedProduct.IsAddedInCurrentShoppingList = true;
                            MessagingCenter.Send(selectedProduct, "UpdateProduct");
                            MessagingCenter.Send("RefreshHomeRecommendations", "RefreshHomeRecommendations");

                            this.currentShoppingList = this.SelectedShoppingList = new ShoppingListDisplay(shoppingLists.FirstOrDefault(Single => Single.Id == SelectedShoppingList.ShoppingList.Id));

                            this.ShowItemAddedActionToast(this.SelectedShoppingList.ShoppingList.Id.ToString());

                            this.IsUpdate = true;
                            this.ShowDealLink = this.selectedProduct.Deal != null;
                        }
                    }
                }
                else
                {
                    await ShowOrHideBusyIndicator(true);
                    // An update when the product is already on the list or the screen is in update
                    // mode. Otherwise the product is added after a limit check.
                    if (SelectedProduct.IsAddedInCurrentShoppingList || IsUpdate)
                    {
                        selectedQuantity = SelectedProduct.Quantity.ToString();
                        SelectedProduct.Quantity = productQuantity;
                        var completed = await sslOrganizerService.UpdateProduct(selectedShoppingList.ShoppingList.Id.ToString(), SelectedProduct.Product, selectedQuantity, ProductUpdateType.Quantity);
                        if (completed)
                        {
                            if (addFromfavoritesListViewModel != null)
                            {
                                await addFromfavoritesListViewModel.UpdateShoppingList();
                            }

                            MessagingCenter.Send("RefreshHomeRecommendations", "RefreshHomeRecommendations");
                            isFromComplements = false;

                            List<ShoppingList> shoppingLists = await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, 7, true, CustomerInfoHelper.Instance.GetCustomerMemberId());
                            MessagingCenter.Send("Refresh", "RefreshSelectedShoppingList");
                            MessagingCenter.Send("Refresh", "UpdateCurrentShoppingListFromCache");
                            SelectedProduct.IsAddedInCurrentShoppingList = true;
                            MessagingCenter.Send(selectedProduct, "UpdateProduct");
                            // A search launch also refreshes the parent's latest list before the
                            // quantity messages go out.
                            if (parentVM != null)
                            {
                                await parentVM.UpdateLatestShoppingList();
                            }
                            MessagingCenter.Send(selectedProduct, "UpdateProductQuantity");
                            MessagingCenter.Send("Refresh", "UpdateShoppingLists");
                            await ShowOrHideBusyIndicator(false);
                            ShowActionToast(Strings.ITEM_UPDATED, ToastLength.Long, 100, Strings.VIEW);
                        }
                        else
                        {
                            IsActionToastVisible = false;
                            SelectedProduct.Quantity = Convert.ToInt32(selectedQuantity);
                            await ShowOrHideBusyIndicator(false);
                            Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, "There is an error when trying to update item from shopping list.", ToastLength.Long, 100);
                        }

                        selectedQuantity = null;
                    }
                    else
                    {
                        // Returning here still runs the outer finally, which releases the click
                        // and hides the busy indicator.
                        bool isLimitReached = await IsProductsLimitReached(selectedShoppingList.ShoppingList);
                        if (isLimitReached)
                        {
                            return;
                        }

                        SelectedProduct.Quantity = this.productQuantity;
                        isUpdated = await this.SSLHelperInstance.AddProduct(SelectedProduct.Product, selectedShoppingList.ShoppingList, sslOrganizerService);
                        if (isUpdated)
                        {
                            isFromComplements = false;
                            // UPC launches show their added toast later, after the list has been
                            // reloaded.
                            if (!isFromUPC)
                            {
                                ShowActionToast(productQuantity > 1 ? Strings.ITEMS_ADDED : Strings.ITEM_ADDED, ToastLength.Long, 100, Strings.VIEW);
                            }
                        }
                        else
                        {
                            IsActionToastVisible = false;
                            await ShowOrHideBusyIndicator(false);
                            Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, productQuantity > 1 ? "There is an error when trying to add items to shopping list." : "There is an error when trying to add item to shopping list.", ToastLength.Long, 100);
                        }
                    }

                    // After an add, the refreshed list comes from one of three places: the parent
                    // view model, the cache (found by currentShoppingList's Id) for UPC scans, or
                    // the add-from-favorites view model when organizerViewModel is set. The home
                    // page or main page shopping list is refreshed where needed.
                    if (isUpdated)
                    {
                        ShoppingListDisplay updatedShoppingList = null;
                        MessagingCenter.Send("RefreshHomeRecommendations", "RefreshHomeRecommendations");

                        if (parentVM != null)
                        {
                            parentVM.SelectedResult.IsAddedInCurrentShoppingList = true;
                            updatedShoppingList = SelectedShoppingList = await parentVM.UpdateShoppingList(false);
                            if (HomePageViewModel.IsHomePage && Xamarin.Forms.Application.Current.MainPage != null && Xamarin.Forms.Application.Current.MainPage is MainPage)
                            {
                                await ((MainPage)Xamarin.Forms.Application.Current.MainPage).UpdateShoppingList();
                            }
                        }
                        else if (isFromUPC)
                        {
                            List<ShoppingList> upcShoppingLists = await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, 7, true, CustomerInfoHelper.Instance.GetCustomerMemberId());
                            ShoppingList selectedShoppingList = upcShoppingLists?.FirstOrDefault(this.ShoppingListExist);
                            updatedShoppingList = this.SelectedShoppingList = selectedShoppingList != null ? new ShoppingListDisplay(selectedShoppingList) : null;

                            MessagingCenter.Send("Refresh", "UpdateCurrentShoppingListFromCache");

                            if (scanFrom.Equals("Savings"))
                            {
                                if (Xamarin.Forms.Application.Current.MainPage != null && Xamarin.Forms.Application.Current.MainPage is MainPage)
                                {
                                    await ((MainPage)Xamarin.Forms.Application.Current.MainPage).UpdateShoppingList();
                                }
                            }
                            this.ShowActionToast(productQuantity > 1 ? Strings.ITEMS_ADDED : Strings.ITEM_ADDED, ToastLength.Long, 100, Strings.VIEW);
                        }

                        if (!isFromFavorites && !isFromUPC && organizerViewModel != null)
                        {
                            await addFromfavoritesListViewModel.UpdateShoppingList();
                            updatedShoppingList = SelectedShoppingList = addFromfavoritesListViewModel.GetCurrentShoppingList();
                        }

                        // SelectedProduct is pointed at the matching WD code entry in the
                        // refreshed list and marked as added, in update mode and tied to that
                        // list's Id.
                        if (updatedShoppingList != null)
                        {
                            SelectedProduct = updatedShoppingList.ProductList?.FirstOrDefault(this.ProductDisplayExist);
                            this.SelectedProduct.IsAddedInCurrentShoppingList = this.IsUpdate = true;
                            this.SelectedProduct.ShoppingListId = updatedShoppingList.ShoppingList.Id;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, "", "An error has occured.", true);
            }
            finally
            {
                elm.ClickDone(nameof(AddtoListMethod));

                // Runs on every exit, including the early returns, so the busy indicator never
                // stays visible.
                await ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// Reached from the toast action. It first pops the details popup. With a parent view
        /// model, it hands over to the parent. Otherwise, if a list id came from the added toast,
        /// it sets that id globally, asks for the list detail page through "ShowShoppingListDetail"
        /// and clears the id. Without an id, it pops one more popup.
        /// </summary>
        private async void ShowShoppingListDetails()
        {
            if (elm.SetClicked(nameof(ShowShoppingListDetails))) { return; }

            try
            {
                // Remove SSLProduct detail POP up
                await PopupNavigation.Instance.PopAsync(true);

                if (parentVM != null)
                {
                    parentVM.ShowShoppingListDetails();
                }
                else
                {
                    if (shoppingListIDToShowFromToast != null)
                    {
                        // New page is launching using MessagingCenter
                        Constants.HTTPStrings.Global.SelectedShoppingListId = shoppingListIDToShowFromToast;
                        MessagingCenter.Send("ForceLoad", "ShowShoppingListDetail");

                        this.shoppingListIDToShowFromToast = null;
                    }
                    else
                    {
                        await PopupNavigation.Instance.PopAsync(true);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(ShowShoppingListDetails));
            }
        }

        /// <summary>
        /// Deletes the product, by its ProductId, from the selected list. Only runs in update mode.
        /// What happens after a successful delete depends on the entry point: the parent search is
        /// refreshed, the add-from-favorites popup is closed, or a UPC popup stays open in add
        /// mode. Other launches close the popup unless they came from product details.
        /// </summary>
        private async void RemoveProduct()
        {
            if (!IsUpdate) { return; }
            if (elm.SetClicked(nameof(RemoveProduct))) { return; }

            bool isDelete = false;
            try
            {
                await ShowOrHideBusyIndicator(true);
                isDelete = await sslOrganizerService.DeleteProduct(this.SelectedProduct.ProductId, this.SelectedShoppingList.ShoppingList.Id.ToString());
                if (isDelete)
                {
                    // Reloads the cached lists after the delete succeeds.
                    List<ShoppingList> shoppingLists = await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, 7, true, CustomerInfoHelper.Instance.GetCustomerMemberId());
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(RemoveProduct));
                await ShowOrHideBusyIndicator(false);
                if (isDelete)
                {
                    // Search launches mark the product as not added, then refresh the parent's
                    // list and search results.
                    if (parentVM != null)
                    {
                        if (this.SelectedProduct != null)
                        {
                            this.SelectedProduct.IsAddedInCurrentShoppingList = false;
                        }
                        await this.parentVM.UpdateShoppingList(false);
                        // Refreshing the View
                        this.parentVM.DoRefreshSearch();
                    }
                    else
                    {
                        if (addFromfavoritesListViewModel != null)
                        {
                            await addFromfavoritesListViewModel.UpdateShoppingList();
                            // Remove pop up page
                            await PopupNavigation.Instance.PopAsync(true);
                        }
                        else
                        {
                            // This instance also handles this message, so it reloads the latest
                            // list for this product.
                            MessagingCenter.Send("Update", "UpdateCurrentShopppingList");
                            if (!isFromUPC)
                            {
                                if (!isFromLaunchProducts)
                                {
                                    if (PopupNavigation.Instance.PopupStack.Any())
                                    {
                                        await PopupNavigation.Instance.PopAsync(true);
                                    }
                                }
                            }
                            else
                            {
                                // A UPC popup stays open, reset to add mode with quantity 1.
                                this.SelectedProduct.IsAddedInCurrentShoppingList = false;
                                this.SelectedProduct.Quantity = 1;
                                this.IsUpdate = false;
                            }
                        }
                    }

                    // When a popup is still open, a busy indicator on top is popped first, then
                    // one more popup is popped.
                    if (addFromfavoritesListViewModel == null && !isFromUPC)
                    {
                        // Remove SSLChangelist pop up
                        if (PopupNavigation.Instance.PopupStack.Any())
                        {
                            // To remove busy indicator
                            if (PopupNavigation.Instance.PopupStack.LastOrDefault() is SSLBusyIndicator)
                            {
                                await PopupNavigation.Instance.PopAsync(true);
                            }
                            // To remove SSLChangelist pop up
                            await PopupNavigation.Instance.PopAsync(true);
                        }
                    }

                    // Success toast and list refresh broadcasts. A failed delete shows only an
                    // error toast.
                    Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Success, Strings.ITEM_REMOVED, ToastLength.Long);
                    MessagingCenter.Send("Refresh", "RefreshSelectedShoppingList");
                    MessagingCenter.Send("Refresh", "UpdateCurrentShoppingListFromCache");
                    MessagingCenter.Send("Refresh", "UpdateShoppingLists");
                    MessagingCenter.Send("RefreshHomeRecommendations", "RefreshHomeRecommendations");
                }
                else
                {
                    Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, "There is an error when trying to remove item from shopping list.", ToastLength.Long);
                }
            }
        }

        /// <summary>
        /// Toggles the product as a favorite. Removal deletes by FavoriteID. Adding sends a new
        /// favorite record: the product itself when it is on no list, otherwise a clone so the list
        /// entry keeps its own ProductId.
        /// </summary>
        private async void UpdateFavorite()
        {
            if (elm.SetClicked(nameof(UpdateFavorite))) { return; }

            bool success = false;
            List<Product> favorites = new List<Product>();
            try
            {
                await ShowOrHideBusyIndicator(true);
                if (SelectedProduct.IsFavorite)
                {
                    success = await sslOrganizerService.RemoveFavorite(SelectedProduct.FavoriteID);
                }
                else
                {
                    if (!SelectedProduct.IsAddedInCurrentShoppingList)
                    {
                        // Adding to Favorite, when the product is not added to any shopping list.
                        SelectedProduct.Product.ProductId = Guid.NewGuid().ToString();
                        SelectedProduct.Product.CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId();
                        SelectedProduct.Product.CreatedDate = DateTime.Now;
                        favorites.Add(SelectedProduct.Product);
                    }
                    else
                    {
                        // Clone the Product object and create a new favorites object
                        Product favorite = SelectedProduct.Product.Clone();
                        favorite.ProductId = Guid.NewGuid().ToString();
                        favorite.CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId();
                        favorite.CreatedDate = DateTime.Now;
                        favorites.Add(favorite);
                    }

                    success = await sslOrganizerService.AddFavorite(favorites);
                }

                if (success)
                {
                    // After an add, this is the new record's GUID. After a removal the local list
                    // is empty, so FavoriteID becomes null.
                    SelectedProduct.FavoriteID = favorites.FirstOrDefault()?.ProductId;
                    // Update cached value
                    List<Favorite> cachedFavorites = await sslCachingService.GetCollectionAsync<Favorite>("GetFavorites", null, 7, true, CustomerInfoHelper.Instance.GetCustomerMemberId());
                    MessagingCenter.Send("Refresh", "RefreshShoppingList");
                    MessagingCenter.Send("Refresh", "RefreshSelectedShoppingList");
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(UpdateFavorite));

                await ShowOrHideBusyIndicator(false);
                if (success)
                {
                    IsActionToastVisible = false;
                    // The message is picked before IsFavorite is flipped. A product that was a
                    // favorite gets the "removed" text. The failure toast below uses the same
                    // pre-toggle state.
                    Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Success, SelectedProduct.IsFavorite ? Strings.FAVITEM_REMOVED : Strings.FAVITEM_ADDED, ToastLength.Long, 100);
                    SelectedProduct.IsFavorite = !SelectedProduct.IsFavorite;
                    if (this.parentVM != null)
                    {
                        this.parentVM.UpdateSearchResultAsync(this.SelectedProduct);
                    }

                    // Only one favorites view model is refreshed: the favorites list if set,
                    // otherwise the add-from-favorites one.
                    if (this.favoritesListViewModel != null)
                    {
                        await this.favoritesListViewModel.GetFavoritesAndPriceTypesAsync(true);
                    }
                    else if (this.addFromfavoritesListViewModel != null)
                    {
                        await this.addFromfavoritesListViewModel.GetFavoritesAsync(true);
                    }
                    MessagingCenter.Send("UpdateFavoriteProducts", "UpdateFavoriteProducts");
                }
                else
                {
                    IsActionToastVisible = false;
                    Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, SelectedProduct.IsFavorite ? Strings.FAVITEM_REMOVED_FAILED : Strings.FAVITEM_ADD_FAILED, ToastLength.Long, 100);
                }
            }
        }

        /// <summary>
        /// Adds or removes a complement on the selected list. Visible counters are hidden first. A
        /// complement on the list is deleted by the ProductId found on the list under its WD code;
        /// an empty id leaves success false, which gives the error toast. Otherwise it is added
        /// after a limit check. On success the selected list is rebuilt from the reloaded cache by
        /// Id.
        /// </summary>
        public async void AddOrRemoveProduct(object param)
        {
            if (elm.SetClicked(nameof(AddOrRemoveProduct))) { return; }

            if (complementsProductList.Any(n => n.IsCounterVisible) == true)
            {
                HideCounterControl();
            }
            bool success = false;
            bool isDelete = false;
            ProductDisplay productResult = param as ProductDisplay;
            bool productsLimitReached = false;
            try
            {
                await ShowOrHideBusyIndicator(true);
                if (productResult.IsAddedInCurrentShoppingList)
                {
                    isDelete = true;
                    string productID = selectedShoppingList.ShoppingList.Products?.FirstOrDefault(x => x.ProductWDCode == productResult.ProductWDCode).ProductId;
                    if (!string.IsNullOrWhiteSpace(productID))
                    {
                        success = await sslOrganizerService.DeleteProduct(productID, selectedShoppingList.ShoppingList.Id.ToString());
                    }
                }
                else
                {
                    productsLimitReached = await this.IsProductsLimitReached(selectedShoppingList.ShoppingList);
                    if (productsLimitReached)
                    {
                        return;
                    }

                    success = await SSLHelperInstance.AddProduct(productResult.Product, selectedShoppingList.ShoppingList, sslOrganizerService);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
                success = false;
            }
            finally
            {
                elm.ClickDone(nameof(AddOrRemoveProduct));

                // When the limit was reached, this block and the toasts are skipped.
                if (!productsLimitReached)
                {
                    if (success)
                    {
                        List<ShoppingList> shoppingLists = await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, 7, true, CustomerInfoHelper.Instance.GetCustomerMemberId());
                        ShoppingList selectedShoppingList = shoppingLists?.FirstOrDefault(x => x.Id.Equals(this.selectedShoppingList.ShoppingList.Id));
                        if (selectedShoppingList != null)
                        {
                            SelectedShoppingList = new ShoppingListDisplay(selectedShoppingList);
                        }
                        MessagingCenter.Send("Refresh", "UpdateCurrentShoppingListFromCache");
                        MessagingCenter.Send("Refresh", "UpdateShoppingLists");
                        MessagingCenter.Send("Refresh", "RefreshSelectedShoppingList");
                    }

                    await ShowOrHideBusyIndicator(false);

                    if (success)
                    {
                        if (isDelete)
                        {
                            productResult.IsAddedInCurrentShoppingList = false;
                            IsActionToastVisible = false;
                            Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Success, Strings.ITEM_REMOVED, ToastLength.Long);
                        }
                        else
                        {
                            productResult.IsAddedInCurrentShoppingList = true;
                            // Makes the added toast's action open currentShoppingList instead of
                            // the main product's list.
                            this.isFromComplements = true;

                            ShowItemAddedActionToast(this.SelectedShoppingList.ShoppingList.Id.ToString());
                        }
                    }
                    else
                    {
                        IsActionToastVisible = false;
                        Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, isDelete ? "There is an error when trying to remove item from shopping list." : "There is an error when trying to add items to shopping list.", ToastLength.Long);
                    }
                }
            }
        }


        /// <summary>
        /// Hands the tapped complement and the complement list to the shared helper.
        /// </summary>
        private void ResetExpandedCounter(object param)
        {
            if (elm.SetClicked(nameof(ResetExpandedCounter))) { return; }

            try
            {
                ProductDisplay previouslySelectedProduct = param as ProductDisplay;
                SSLHelperInstance.ResetExpandedCounter(previouslySelectedProduct, ComplementsProductList);
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(ResetExpandedCounter));
            }
        }

        private void UpdateProductQuantity(object param)
        {
            // Passes the selected list's Id, so a list has to be selected before the counter is
            // used.
            this.SSLHelperInstance.UpdateProductQuantity(param, ComplementsProductList, selectedShoppingList.ShoppingList.Id);
        }

        private void PerformCounterClick(object param)
        {
            // Hands the tap to the shared helper together with the complement list.
            this.SSLHelperInstance.PerformCounterClick(param, ComplementsProductList);
        }

        private async void ViewProductDetails(object param)
        {
            if (elm.SetClicked(nameof(ViewProductDetails)))
            {
                return;
            }

            try
            {
                // When any complement's counter is open, a tap only closes the counters. Otherwise
                // it opens the detail page for the tapped complement.
                if (complementsProductList.Any(n => n.IsCounterVisible) == true)
                {
                    HideCounterControl();
                }
                else
                {
                    if (complementsProductList.Any(n => n.IsCounterVisible) == true)
                    {
                        foreach (var item in complementsProductList)
                        {
                            item.IsCounterVisible = false;
                        }
                    }
                    else
                    {
                        var selectedProduct = param as ProductDisplay;
                        await LaunchProductDetailPage.LaunchWithProduct(selectedProduct);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(ViewProductDetails));
            }
        }

        /// <summary>
        /// Closes the quantity counter on every complement.
        /// </summary>
        private void HideCounterControl()
        {
            foreach (var item in this.complementsProductList)
            {
                item.IsCounterVisible = false;
            }
        }

        /// <summary>
        /// Matches products by WD code. It is used to test whether the selected product is already
        /// on a list.
        /// </summary>
        private bool ProductExist(Product x)
        {
            return x.ProductWDCode == this.SelectedProduct.ProductWDCode;
        }

        /// <summary>
        /// Matches by the Id of currentShoppingList, which has to be set. It finds the list to
        /// reload after a UPC add.
        /// </summary>
        private bool ShoppingListExist(ShoppingList x)
        {
            return x.Id.Equals(this.currentShoppingList.ShoppingList.Id);
        }

        /// <summary>
        /// Matches list entries by WD code. It re-points SelectedProduct after the list is
        /// refreshed.
        /// </summary>
        private bool ProductDisplayExist(ProductDisplay x)
        {
            return x.ProductWDCode == SelectedProduct.ProductWDCode;
        }

        #endregion

        #region SSLDisplayMessage Actions
        /// <summary>
        /// Runs when the toast's action is tapped, after the base handling. Checks are made in this
        /// order. UPC scans pop the popup, then open the selected list when started from Savings or
        /// pop once more otherwise. Product-details and favorites launches open the selected list.
        /// A complement add opens currentShoppingList and clears its flag. Everything else goes
        /// through ShowShoppingListDetails.
        /// </summary>
        protected override async void ToastCommandMethod()
        {
            base.ToastCommandMethod();

            if (this.isFromUPC)
            {
                await PopupNavigation.Instance.PopAsync(true);

                if (scanFrom.Equals("Savings"))
                {
                    this.SSLHelperInstance.ShowSelectedShoppingListDetails(this.selectedShoppingList.ShoppingList);
                }
                else
                {
                    await PopupNavigation.Instance.PopAsync(true);
                }
            }
            else if (this.isFromLaunchProducts || this.isFromFavorites)
            {
                this.SSLHelperInstance.ShowSelectedShoppingListDetails(this.selectedShoppingList.ShoppingList);
            }
            else if (this.isFromComplements)
            {
                this.SSLHelperInstance.ShowSelectedShoppingListDetails(this.currentShoppingList.ShoppingList);

                this.isFromComplements = false;
            }
            else
            {
                this.ShowShoppingListDetails();
            }
        }

        #endregion
    }
}
