/*
 * Runs a barcode-scanning popup for a shopping list. A scan result comes in through
 * ScanCompleteCommand: a QR code is resolved to a coupon redirect URL and opened as coupon
 * details, while any other barcode is padded into a UPC, looked up, and shown as the single item
 * of Product. ShowOverLay, IsProductUnAvailable, IsProductAvailable and IsScanningProperty
 * together hold the screen state; a new scan is handled only while the overlay is shown and
 * nothing is marked unavailable, and ScanAgain resets these flags. Adding or removing the shown
 * product goes through the list organizer service, then reloads the lists from cache and
 * broadcasts refresh messages. Updates from other screens arrive through MessagingCenter only
 * between SubscribeMessagingCenters and UnSubscribeMessagingCenters.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;
using SELLEZO.Controls;
using SELLEZO.Data;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Helpers.JALVIRIO;
using SELLEZO.Localization;
using SELLEZO.Models.EagleEye;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.SmartShoppingList.ProductSearch;
using SELLEZO.Services;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.Settings;
using SELLEZO.Views.SmartShoppingList;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SELLEZO.ViewModels.SmartShoppingList
{
    public class SSLUPCScannerViewModel : SSLViewModel
    {
        /// <summary>
        /// Both services come from the Xamarin DependencyService when the view model is built;
        /// every list, price type and favorite lookup below goes through them.
        /// </summary>
        readonly ISSLCachingService sslCachingService = DependencyService.Get<ISSLCachingService>();
        ISSLListOrganizerService sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();
        /// <summary>
        /// The list the scanned product is compared against; rebuilt from the latest list after
        /// adds, removes and refresh messages, so it may stop matching the one passed to the
        /// constructor.
        /// </summary>
        ShoppingListDisplay currentShoppingList;
        /// <summary>
        /// Loaded once on the first successful product scan and reused for later scans to mark the
        /// shown product as a favorite.
        /// </summary>
        List<Favorite> favoriteProducts = new List<Favorite>();
        /// <summary>
        /// Kept so it can be passed on to the product details view; the constructor also derives
        /// IsFromShoppingList from it.
        /// </summary>
        string scanFrom;

        /// <summary>
        /// Starts true and is set back to true by ScanAgain.
        /// </summary>
        bool isScanning = true;
        /// <summary>
        /// ShowOverLay doubles as a scan gate: ProcessScannedUPC clears it on entry and ignores
        /// results while it is false, until ScanAgain sets it again.
        /// </summary>
        bool showOverLay = true;
        /// <summary>
        /// When true, ProcessScannedUPC ignores further results; the error texts and every failed
        /// lookup path set it.
        /// </summary>
        bool isProductUnAvailable;
        bool isProductAvailable = false;
        public SSLPopupPage CurrentPage { get; set; }
        public bool IsScanningProperty
        {
            get => isScanning;
            set => SetProperty(ref isScanning, value);
        }
        public bool IsProductUnAvailable
        {
            get => isProductUnAvailable;
            set => SetProperty(ref isProductUnAvailable, value);
        }
        public bool IsProductAvailable
        {
            get => isProductAvailable;
            set => SetProperty(ref isProductAvailable, value);
        }
        public bool ShowOverLay
        {
            get => showOverLay;
            set => SetProperty(ref showOverLay, value);
        }

        string couponUrl;
        public string CouponUrl
        {
            get => couponUrl;
            set => SetProperty(ref couponUrl, value);
        }

        /// <summary>
        /// Holds the raw text of the last QR code scanned, used to request the coupon redirect.
        /// </summary>
        string _currentUrl;

        ObservableCollection<ProductDisplay> product = new ObservableCollection<ProductDisplay>();
        public ObservableCollection<ProductDisplay> Product
        {
            get => product;
            set => SetProperty(ref product, value);
        }

        string selectedShoppingListName;
        public string SelectedShoppingListName
        {
            get => selectedShoppingListName;
            set => SetProperty(ref selectedShoppingListName, value);
        }

        ShoppingList selectedShoppingList;
        public ShoppingList SelectedShoppingList
        {
            get => selectedShoppingList;
            set => SetProperty(ref selectedShoppingList, value);
        }

        bool isFromShoppingList;
        public bool IsFromShoppingList
        {
            get => isFromShoppingList;
            set => SetProperty(ref isFromShoppingList, value);
        }

        string errorHeader;
        public string ErrorHeader
        {
            get => errorHeader;
            set => SetProperty(ref errorHeader, value);
        }

        string errorMessage;
        public string ErrorMessage
        {
            get => errorMessage;
            set => SetProperty(ref errorMessage, value);
        }

        /// <summary>
        /// The scanFrom value "List" marks a scan started from a shopping list; ToastCommandMethod
        /// uses that flag to skip opening the list details again.
        /// </summary>
        public SSLUPCScannerViewModel(ShoppingListDisplay shoppingListDisplay, string scanFrom)
        {
            this.scanFrom = scanFrom;
            IsFromShoppingList = scanFrom.Equals("List");
            currentShoppingList = shoppingListDisplay;
            SelectedShoppingList = currentShoppingList.ShoppingList;
            SelectedShoppingListName = currentShoppingList.Name;
        }

        /// <summary>
        /// A SetClicked and ClickDone pair keyed by the method name brackets the work: when
        /// SetClicked reports true the call returns at once, and ClickDone in finally runs even if
        /// the helper throws.
        /// </summary>
        void ResetExpandedCounter(object param)
        {
            if (elm.SetClicked("ResetExpandedCounter"))
                return;
            try
            {
                var ProductResult = param as ProductDisplay;
                SSLHelperInstance.ResetExpandedCounter(ProductResult, Product);
            }
            catch(Exception ex)
            {
                ErrorHelper.ReportError(ex, methodName: "ResetExpandedCounter");
            }
            finally
            {
                elm.ClickDone("ResetExpandedCounter");
            }
        }

      

        /// <summary>
        /// Quantity changes are applied against the selected list's Id, so they follow whichever
        /// list the user last chose.
        /// </summary>
        void UpdateProductQuantity(object param)
        {
            SSLHelperInstance.UpdateProductQuantity(param, Product, selectedShoppingList.Id);
        }

        void PerformCounterClick(object param)
        {
            SSLHelperInstance.PerformCounterClick(param, Product);
        }

        /// <summary>
        /// Handles one scan result. QR codes take the coupon path; any other format is treated as a
        /// UPC. The finally block always hides the busy indicator and sends the SL_ScanUPC event,
        /// even on the early returns after a coupon redirect.
        /// </summary>
        async Task ProcessScannedUPC(ZXing.Result result)
        {
            var analyticsDict = new Dictionary<string, string>();
            // Drops results that arrive while a previous one is shown or an error is showing, so
            // repeated camera callbacks do not stack lookups.
            if (ShowOverLay == false || IsProductUnAvailable)
                return;
            try
            {
                ShowOverLay = false;
                var scannedText = result.Text ?? String.Empty;

                // Not awaited, so the lookup below starts without waiting for the indicator to
                // appear.
                Device.InvokeOnMainThreadAsync(async () =>
                {
                    await ShowOrHideBusyIndicator(true);
                });

                var barcodeFormat = result.BarcodeFormat;
                if (barcodeFormat.Equals(ZXing.BarcodeFormat.QR_CODE))
                {
                    _currentUrl = scannedText;
                    var restService = new RestServices();
                    // The redirect is fetched from the scanned text. An empty or null answer falls
                    // through to the coupon-unavailable state.
                    couponUrl = await restService.GetCouponRedirectUrl(_currentUrl);

                    if (!string.IsNullOrEmpty(couponUrl))
                    {
                        // RedirectToCoupon pushes a popup, so it is called directly when already
                        // on the main thread and otherwise queued there; the queued call is not
                        // awaited before the return below.
                        if (MainThread.IsMainThread)
                        {
                            await RedirectToCoupon(couponUrl);
                        }
                        else
                        {
                            MainThread.BeginInvokeOnMainThread(async () =>
                            {
                                await RedirectToCoupon(couponUrl);
                            });
                        }

                        analyticsDict.Add("SL_ScanQRCode_CurrentUrl", _currentUrl);
                        analyticsDict.Add("SL_ScanQRCode_CouponUrl", couponUrl);
                        analyticsDict.Add("SL_ScanQRCode_CouponId", ApplicationSettings.CouponCodeFromIntent);
                        return;
                    }

                    SetCouponUnavailableStatus();
                    IsProductAvailable = false;
                    analyticsDict.Add("SL_ScanQRCode_CouponStatus", "Unavailable");
                }
                else
                {
                    // UPCs shorter than 15 characters are left-padded with zeros to 14, e.g. the
                    // 12-character "012345678905" becomes "00012345678905"; longer text is sent
                    // unchanged.
                    var productSearchCriteria = new SearchCriteria
                    {
                        UPCs = new List<string>
                        {
                            scannedText.Length > 14 ? scannedText : scannedText.PadLeft(14, '0')
                        },
                    };

                    var details = await sslOrganizerService.GetProductDetails(productSearchCriteria);

                    // Only the first match is used. An empty result, a null result or a mapping
                    // failure each end in the product-unavailable state.
                    if (details?.Count > 0)
                    {
                        var productResult = details.FirstOrDefault();
                        var productInfo = MapProductResultToProductDisplay(productResult);
                        if (productInfo != null)
                        {
                            var showCouponFlag = Helpers.CustomerInfoHelper.Instance.IsAlcoholPromoEligible();
                            var productDisplay = new ProductDisplay(productInfo);

                            // If the scanned product is already in the current list, the list's
                            // own ProductDisplay is shown instead of the new one, so its quantity
                            // and state match the list. It is flagged as added, which makes
                            // AddOrRemoveProduct remove it.
                            var existingProductDisplay = currentShoppingList.ProductList.FirstOrDefault(x => x.ProductWDCode == productDisplay.ProductWDCode);

                            if (existingProductDisplay != null)
                            {
                                productDisplay = existingProductDisplay;
                                productDisplay.IsAddedInCurrentShoppingList = true;
                                analyticsDict.Add("SL_ScanUPC_Exiting_Product", "true");
                            }

                            // Price types are read from the cache before switching to the main
                            // thread, so the UI block below can apply them without another await
                            // first.
                            var priceTypes = await sslCachingService.GetCollectionAsync<PriceType>("GetSSLPriceTypes"); ;

                            analyticsDict.Add("SL_ScanUPC_Product_Status", "Available");
                            analyticsDict.Add("SL_ScanUPC_Product_ID", productDisplay.ProductId);
                            analyticsDict.Add("SL_ScanUPC_Product_WDCODE", productDisplay.ProductWDCode.ToString());

                            productDisplay.ShoppingListId = currentShoppingList.ShoppingList.Id;
                            // Runs on the main thread because it replaces the bound Product
                            // collection. It is not awaited, so the finally block may hide the
                            // busy indicator before this block ends; the block hides it again
                            // itself before setting IsProductAvailable.
                            Device.InvokeOnMainThreadAsync(async () =>
                            {
                                // The scan result view hides the bottom line; ShowProductDetails
                                // turns it back on before opening the details view.
                                productDisplay.IsBottomLineVisible = false;
                                UpdatePricingProperties(
                                    productDisplay.Product.PriceType,
                                    productDisplay,
                                    priceTypes,
                                    showCouponFlag
                                );

                                // Assigning a new collection instead of clearing the old one
                                // raises the Product change, so the view rebinds to a list holding
                                // just this item.
                                Product = new ObservableCollection<ProductDisplay>();
                                Product.Add(productDisplay);

                                // Without a current list, falls back to the most recently modified
                                // list from cache.
                                if (currentShoppingList != null)
                                {
                                    SelectedShoppingList = currentShoppingList.ShoppingList;
                                    SelectedShoppingListName = currentShoppingList.Name;
                                }
                                else
                                {
                                    SelectedShoppingList = await SSLHelperInstance.LoadLatestModifiedShoppingListAsync(sslCachingService);
                                    if (selectedShoppingList != null)
                                        SelectedShoppingListName = selectedShoppingList.Name;
                                }

                                // Favorites are only fetched when none are held yet. An empty
                                // result means they are fetched again on the next scan.
                                if (favoriteProducts == null || favoriteProducts.Count == 0)
                                {
                                    var resultFavorites = await sslCachingService.GetCollectionAsync<Favorite>("GetFavorites", null, 7, false, CustomerInfoHelper.Instance.GetCustomerMemberId());
                                    favoriteProducts = resultFavorites;
                                }
                                if (favoriteProducts?.Count > 0)
                                {
                                    var favoriteProduct = favoriteProducts.FirstOrDefault(x => x.ProductWDCode == productDisplay.ProductWDCode);
                                    if (favoriteProduct != null)
                                    {
                                        productDisplay.IsFavorite = true;
                                        productDisplay.FavoriteID = favoriteProduct.Id;
                                    }
                                }

                                await ShowOrHideBusyIndicator(false);
                                IsProductAvailable = true;
                            });
                        }
                        else
                        {
                            SetProductUnavailableStatus(analyticsDict);
                        }
                    }
                    else
                    {
                        SetProductUnavailableStatus(analyticsDict);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the lookup, such as a network or mapping error, shows the generic
                // scan error instead of the not-found text.
                ErrorHelper.ReportError(ex, displayNoInternet: false, methodName: nameof(ProcessScannedUPC));
                SetScanErrorText();
            }
            finally
            {
                await ShowOrHideBusyIndicator(false);
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_ScanUPC);
            }
        }

        void SetProductUnavailableText()
        {
            ErrorHeader = TranslateExtension.ProvideValue("DetailsUnavailableText");
            ErrorMessage = TranslateExtension.ProvideValue("ProductNotFoundText");
        }

        void SetCouponUnavailableText()
        {
            ErrorHeader = TranslateExtension.ProvideValue("DetailsUnavailableText");
            ErrorMessage = TranslateExtension.ProvideValue("CouponNotFoundText");
        }

        /// <summary>
        /// Also sets IsProductUnAvailable, which blocks further scans until ScanAgain.
        /// </summary>
        void SetScanErrorText()
        {
            IsProductUnAvailable = true;
            ErrorHeader = TranslateExtension.ProvideValue("ScanErrorText");
            ErrorMessage = TranslateExtension.ProvideValue("UnableToScanText");
        }

        /// <summary>
        /// Records the unavailable status in the given analytics dictionary. Because this uses Add,
        /// it must not be called twice with the same dictionary.
        /// </summary>
        private void SetProductUnavailableStatus(Dictionary<string, string> dictionary)
        {
            SetProductUnavailableText();
            IsProductUnAvailable = true;
            IsProductAvailable = false;
            dictionary.Add("SL_ScanUPC_Product_Status", "Unavailable");
        }

        /// <summary>
        /// Opens details for the single shown product. Product is expected to hold one item here,
        /// which the view offers only after a successful scan.
        /// </summary>
        async void ShowProductDetails()
        {
            var productToShow = Product.FirstOrDefault();
            productToShow.IsBottomLineVisible = true;

            await PopupNavigation.Instance.PushAsync(
                new SSLListProductDetailsView(productToShow, null, currentShoppingList, null, true, scanFrom));
        }
        /// <summary>
        /// Removes only the page held in CurrentPage, so the view has to set CurrentPage before the
        /// close command is used.
        /// </summary>
        async Task CloseScanner()
        {
            if (elm.SetClicked("CloseScanner"))
                return;
            try
            {
                await PopupNavigation.Instance.RemovePageAsync(CurrentPage);
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, methodName: "CloseScanner");
            }
            finally
            {
                elm.ClickDone("CloseScanner");
            }
        }

        /// <summary>
        /// Restores the initial flags so ProcessScannedUPC accepts the next result, and empties
        /// Product so the previous item disappears.
        /// </summary>
        public void ScanAgain()
        {
            if (elm.SetClicked("ScanAgain"))
                return;
            try
            {
                IsScanningProperty = true;
                ShowOverLay = true;
                IsProductUnAvailable = false;
                IsProductAvailable = false;
                Product.Clear();
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, methodName: "ScanAgain");
            }
            finally
            {
                elm.ClickDone("ScanAgain");
            }
        }

        ICommand _scanComplete = null;
        /// <summary>
        /// The first three commands are created once and cached; the later ones build a new Command
        /// on every property read. The scan command expects its parameter to be a ZXing.Result.
        /// </summary>
        public ICommand ScanCompleteCommand => _scanComplete ?? (_scanComplete = new Command(async result =>
        {
            await ProcessScannedUPC((ZXing.Result)result);
        }));

        ICommand _closeTap = null;
        public ICommand CloseTapCommand => _closeTap ?? (_closeTap = new Command(async () =>
        {
            await CloseScanner();
        }));

        ICommand _scanAgain = null;
        public ICommand ScanAgainCommand => _scanAgain ?? (_scanAgain = new Command(() =>
        {
            ScanAgain();
        }));

        public ICommand ChangeShoppingListCommand => new Command(ChangeShoppingListCommandMethod);

        public ICommand AddOrRemoveProductCommand => new Command(AddOrRemoveProduct);

        public ICommand ResetCountersAndSwipeCommand => new Command(ResetExpandedCounter);

        public ICommand UpdateProductQuantityCommand => new Command(UpdateProductQuantity);

        public ICommand PerformCounterClickCommand => new Command(PerformCounterClick);

        public ICommand ViewProductDetailsCommand => new Command(ShowProductDetails);


        /// <summary>
        /// Returns the mapped Product, or null if mapping throws, which ProcessScannedUPC treats as
        /// product unavailable. The creator is set to the current member and the creation time to
        /// now.
        /// </summary>
        private Product MapProductResultToProductDisplay(ProductResult result)
        {
            try
            {
                var productDisplay = MapProductResultToProduct(result);
                productDisplay.CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId();
                productDisplay.CreatedDate = DateTimeOffset.Now;

                // A nutrition image is chosen only when label images exist, picked by screen
                // density from that set.
                if (productDisplay.NutriFactsLblImgs?.Count > 0)
                {
                    productDisplay.NutritionalImage = SSLImageCollectionHelper.GetDensityBasedImage(productDisplay.NutriFactsLblImgs, "nutrition");
                }

                return productDisplay;
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, displayNoInternet: false, methodName: "MapProductResultToProductDisplay");
                return null;
            }
        }

        /// <summary>
        /// Called from the refresh messages. Reloads the most recently modified list, rebuilds
        /// currentShoppingList from it, then matches the shown product by WD code. If it is found,
        /// the list's entry replaces it, flagged as added. If not, the shown product is reset to
        /// quantity 1 and flagged as not added, so the button offers Add again.
        /// </summary>
        async Task UpdateLatestShoppingList()
        {
            SelectedShoppingList = await SSLHelperInstance.LoadLatestModifiedShoppingListAsync(sslCachingService);
            SelectedShoppingList = selectedShoppingList;
            SelectedShoppingListName = selectedShoppingList.Name;

            currentShoppingList = new ShoppingListDisplay(selectedShoppingList);
            var ProductResult = Product.FirstOrDefault();
            var latestProduct = currentShoppingList.ProductList.FirstOrDefault(x => x.ProductWDCode == ProductResult.ProductWDCode);
            if (latestProduct != null)
            {
                latestProduct.IsAddedInCurrentShoppingList = true;
                Product.Clear();
                Product.Add(latestProduct);
            }
            else
            {
                ProductResult.Quantity = 1;
                ProductResult.IsAddedInCurrentShoppingList = false;
            }
        }

        /// <summary>
        /// Same reload as UpdateLatestShoppingList, but the match uses the product sent with the
        /// message, and that product's Quantity and IsFavorite are copied onto the list's entry
        /// before it is shown.
        /// </summary>
        async Task UpdateProductWithLatestShoppingList(ProductDisplay updatedProduct)
        {
            SelectedShoppingList = await SSLHelperInstance.LoadLatestModifiedShoppingListAsync(sslCachingService);
            SelectedShoppingListName = selectedShoppingList.Name;
            currentShoppingList = new ShoppingListDisplay(selectedShoppingList);
            var ProductResult = Product.FirstOrDefault();
            var latestProduct = currentShoppingList.ProductList.FirstOrDefault(x => x.ProductWDCode == updatedProduct.ProductWDCode);
            if (latestProduct != null)
            {
                latestProduct.IsAddedInCurrentShoppingList = true;
                latestProduct.Quantity = updatedProduct.Quantity;
                latestProduct.IsFavorite = updatedProduct.IsFavorite;
                Product.Clear();
                Product.Add(latestProduct);
            }
            else
            {
                ProductResult.Quantity = 1;
                ProductResult.IsAddedInCurrentShoppingList = false;
            }
        }

        /// <summary>
        /// When the quantity counter is open, the first tap only closes it; a later tap opens the
        /// list chooser with this view model, which can then send back the refresh messages.
        /// </summary>
        async void ChangeShoppingListCommandMethod()
        {
            if (elm.SetClicked("ChangeShoppingListCommandMethod"))
               return;
            try
            {
                var productResult = Product.FirstOrDefault();
                if (productResult.IsCounterVisible)
                {
                    productResult.IsCounterVisible = false;
                    return;
                }
                await PopupNavigation.Instance.PushAsync(new SSLChooseListView(this));
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, methodName: "ChangeShoppingListCommandMethod");
            }
            finally
            {
                elm.ClickDone("ChangeShoppingListCommandMethod");
            }
        }

        /// <summary>
        /// Opens coupon details for a redirect URL. The URL is lowercased, then it must use https,
        /// its path must be "coupon" once the leading slash is trimmed, and it must carry an "id"
        /// query value; e.g. a path "/Coupon" with "?ID=42" gives coupon id "42". Any failed check
        /// sets the coupon-unavailable state, and an exception shows the scan error.
        /// </summary>
        public async Task RedirectToCoupon(string _redirectURL)
        {
            try
            {
                var searchToken = "coupon";
                var idToken = "id";
                var uri = new Uri(_redirectURL.ToLower());

                if (uri.Scheme == "https")
                {
                   
                    var queryParams = HttpUtility.ParseQueryString(uri.Query);
                    // An AbsolutePath of length 1 is just "/", which cannot hold the coupon
                    // segment.
                    if (uri.AbsolutePath.Length > 1)
                    {
                        var component = uri.AbsolutePath.Trim().TrimStart('/');

                        if (component == searchToken && queryParams.ContainsKey(idToken))
                        {
                            var couponID = queryParams[idToken];
                            // The in-memory coupon list is checked first. On a miss the offer is
                            // fetched by id and, if found, added to that list for later lookups.
                            var coupon = DealAndCouponHelper.Coupons.FirstOrDefault(x => x.CouponID == couponID);

                            if (coupon == null)
                            {
                                coupon = await new EagleEyeServices().GetOfferById(couponID);

                                if (coupon != null)
                                    DealAndCouponHelper.AddCoupons(new List<EECoupon> { coupon });
                            }

                            if (coupon != null)
                            {
                                // Turns the coupon into the display model for the details view;
                                // its loaded state comes from the coupon item and may be raised
                                // below.
                                var couponItemModel = SavingsHelper.GetCouponItem(new Models.Coupons.OffersItem(), coupon);
                                CouponDealDisplay couponDeal = new CouponDealDisplay()
                                {
                                    CouponID = coupon.CouponID,
                                    Title = coupon.DigitalSavingsValue,
                                    Description = coupon.CouponDescription,
                                    ExpiryDate = coupon.CouponEndDate,
                                    Disclaimer = coupon.CouponDisclaimer,
                                    ImageUrl = coupon.CouponImageApp,
                                    Type = couponItemModel.OfferType,
                                    IsCouponDealActive = couponItemModel.IsLoaded,
                                    Coupon = couponItemModel,
                                    ItemUPCInc = coupon.ItemUPCInc,
                                    CouponMinimumProductSpend = coupon.CouponMinimumProductSpend,
                                    CouponMinimumQuantity = coupon.CouponMinimumQuantity
                                };

                                // A coupon counts as active when a loaded clipped saving has the
                                // same campaign id, even if the coupon item itself was not marked
                                // loaded.
                                var clippedDeals = await ClippedSavingsModelDatabase.GetAllClippedSavingsAsync();
                                if (clippedDeals != null && clippedDeals.Count > 0)
                                {
                                    var savingDeal = clippedDeals.Where(o => o.IsLoaded).ToList().Where(o => o.CampaignID == couponID).ToList();

                                    if (savingDeal.Count > 0)
                                    {
                                        couponDeal.IsCouponDealActive = true;
                                    }
                                }
                                // The busy indicator is hidden before the popup is pushed so it
                                // does not sit over the details view.
                                await ShowOrHideBusyIndicator(false);

                                await PopupNavigation.Instance.PushAsync(new CouponAndDealsDetailsView(this, couponDeal));
                            }
                            else
                            {
                                SetCouponUnavailableStatus();
                            }
                        }
                        else
                        {
                            SetCouponUnavailableStatus();
                        }
                    }
                    else
                    {
                        SetCouponUnavailableStatus();
                    }
                }
                else
                {
                    SetCouponUnavailableStatus();
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, displayNoInternet: false, methodName: nameof(RedirectToCoupon));
                SetScanErrorText();
            }
        }

        /// <summary>
        /// Sets the coupon texts and IsProductUnAvailable, which also blocks further scans until
        /// ScanAgain. It does not clear IsProductAvailable; the QR path in ProcessScannedUPC does
        /// that itself.
        /// </summary>
        private void SetCouponUnavailableStatus()
        {
            SetCouponUnavailableText();
            IsProductUnAvailable = true;
        }

        /// <summary>
        /// Both list-change messages trigger the same reload; the product message carries the
        /// changed item. Every Subscribe here has an Unsubscribe in UnSubscribeMessagingCenters
        /// with the same message name and sender type, and the two must stay in step to stop
        /// delivery.
        /// </summary>
        public void SubscribeMessagingCenters()
        {
            MessagingCenter.Subscribe<string>(this, "UpdatedLastModifyShoppingList", async sender =>
            {
                await UpdateLatestShoppingList();
            });

            MessagingCenter.Subscribe<string>(this, "RefreshSelectedShoppingList", async sender =>
            {
                await UpdateLatestShoppingList();
            });

            MessagingCenter.Subscribe<ProductDisplay>(this, "UpdatedUPCScanProducts", async sender =>
            {
                if (sender != null)
                {
                    var updatedProduct = sender;
                    await UpdateProductWithLatestShoppingList(updatedProduct);
                }
            });
        }

        public void UnSubscribeMessagingCenters()
        {
            MessagingCenter.Unsubscribe<string>(this, "UpdatedLastModifyShoppingList");
            MessagingCenter.Unsubscribe<string>(this, "RefreshSelectedShoppingList");
            MessagingCenter.Unsubscribe<ProductDisplay>(this, "UpdatedUPCScanProducts");
        }

        /// <summary>
        /// Toggles the shown product's membership in the selected list. Products already added are
        /// deleted by the list entry's ProductId; others are added unless the list has reached its
        /// product limit. The limit case returns through finally, which then skips the refresh and
        /// toasts.
        /// </summary>
        public async void AddOrRemoveProduct(object param)
        {
            // This check sits outside the try, so a rejected click returns without calling
            // ClickDone.
            if (elm.SetClicked("AddOrRemoveProduct"))
                return;
            var success = false;
            var isDelete = false;
            var ProductResult = param as ProductDisplay;

            bool productsLimitReached = false;

            try
            {
                await ShowOrHideBusyIndicator(true);
                if (ProductResult.IsAddedInCurrentShoppingList)
                {
                    isDelete = true;

                    var productId = selectedShoppingList.Products?.FirstOrDefault(x => x.ProductWDCode == ProductResult.ProductWDCode).ProductId;

                    // When no ProductId is found, no delete is sent and success stays false, which
                    // leads to the error toast.
                    if (!string.IsNullOrWhiteSpace(productId))
                    {
                        success = await sslOrganizerService.DeleteProduct(productId, selectedShoppingList.Id.ToString());
                    }
                }
                else
                {
                    if (await IsProductsLimitReached(selectedShoppingList))
                    {
                        productsLimitReached = true;
                        return;
                    }

                    success = await SSLHelperInstance.AddProduct(
                        ProductResult.Product,
                        selectedShoppingList,
                        sslOrganizerService
                    );
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, displayNoInternet: false, methodName: nameof(AddOrRemoveProduct));
                success = false;
            }
            finally
            {
                elm.ClickDone("AddOrRemoveProduct");
                if (!productsLimitReached)
                {
                    // After a successful change, the lists are read again from cache, the selected
                    // list is found again by Id, and the display list is rebuilt. Then two
                    // messages tell other screens to refresh.
                    if (success)
                    {
                        var shoppingLists = await sslCachingService.GetCollectionAsync<ShoppingList>(
                            "GetShoppingLists",
                            null,
                            7,
                            true,
                            CustomerInfoHelper.Instance.GetCustomerMemberId()
                        );

                        selectedShoppingList = shoppingLists?.FirstOrDefault(x => x.Id.Equals(selectedShoppingList.Id));
                        currentShoppingList = new ShoppingListDisplay(selectedShoppingList);

                        MessagingCenter.Send("Refresh", "UpdateCurrentShoppingListFromCache");
                        MessagingCenter.Send("Refresh", "UpdateShoppingLists");
                    }
                    await ShowOrHideBusyIndicator(false);

                    // The added flag is flipped only after success, so a failed call leaves the
                    // button state as it was.
                    if (success)
                    {
                        if (isDelete)
                        {
                            ProductResult.IsAddedInCurrentShoppingList = false;
                            IsActionToastVisible = false;
                            Toast.ShowToastAsync(ToastType.Success, Constants.Strings.ITEM_REMOVED, ToastLength.Long, 330);
                        }
                        else
                        {
                            ProductResult.IsAddedInCurrentShoppingList = true;
                            // The added toast carries a View action; tapping it runs
                            // ToastCommandMethod.
                            ShowActionToast(Constants.Strings.ITEM_ADDED, ToastLength.Long, 24, Constants.Strings.VIEW);
                        }
                    }
                    else
                    {
                        IsActionToastVisible = false;
                        Toast.ShowToastAsync(
                            ToastType.Error,
                            (isDelete ? "There is an error when trying to remove item from shopping list." : "There is an error when trying to add items to shopping list."),
                            ToastLength.Long,
                            24
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Handles the View action on the added toast: it closes the top popup without animation
        /// and, unless the scan started from a list, opens the selected list's details.
        /// </summary>
        protected override async void ToastCommandMethod()
        {
            base.ToastCommandMethod();
            await PopupNavigation.Instance.PopAsync(false);
            if (!IsFromShoppingList)
            {
                SSLHelperInstance.ShowSelectedShoppingListDetails(selectedShoppingList);
            }
        }
    }
}
