/*
 * Drives the popup for one shopping-list item, built from a ProductDisplay, the list id and the
 * parent SSLListDetailViewModel. The constructor picks what to show from whether the item is ad
 * hoc and has a deal. GenericCommand routes string parameters either to popups (note, full
 * details, deal, category) or to ISSLListOrganizerService (favourite toggle, delete), and its
 * finally block handles the busy indicator, toasts and follow-up messages. LoadCoupons fills
 * CouponDealDisplays from the product's own coupons or from the service plus clipped savings, and
 * MessagingCenter subscriptions keep that collection current. UpdateProduct is the save path used
 * by the note popup.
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
using SELLEZO.Controls;
using SELLEZO.Data;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Helpers.JALVIRIO;
using SELLEZO.Localization;
using SELLEZO.Models.Coupons;
using SELLEZO.Models.EagleEye;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.WeeklyAd;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.Settings;
using SELLEZO.Views.SmartShoppingList;

namespace SELLEZO.ViewModels.SmartShoppingList
{
    public class SSLProductOverviewViewModel : SSLViewModel
    {
        #region Private

        private readonly ISSLListOrganizerService _sslOrganizerService;
        /// <summary>
        /// Kept as a string: the service calls take it as is, while "fulldetails" parses it into a
        /// Guid.
        /// </summary>
        private readonly string _shoppingListID;
        private readonly SSLListDetailViewModel _parentVM;
        /// <summary>
        /// Set only on the service path of LoadCoupons; while it is still null, "fulldetails"
        /// passes an empty list instead.
        /// </summary>
        private List<ProductCoupon> _productsCoupons;
        private ProductDisplay _selectedProduct;
        private bool _isNoteVisible;
        private bool _isFullDetailsVisible;
        private bool _isCouponVisible;
        private string _productImage;
        private string _category;
        private string _storeAddress;
        private bool _displayDealDetail;
        /// <summary>
        /// The weekly-ad deal for the item: the product's own Deal for catalogue items, or a lookup
        /// by DealId for ad hoc ones; null when neither applies.
        /// </summary>
        private WeeklyAdFlyerItem _weeklyAdFlyerItem;

        #endregion

        #region Binding Properties

        public ProductDisplay SelectedProduct
        {
            get => _selectedProduct;
            set => SetProperty(ref _selectedProduct, value);

        }
        public bool IsNoteVisible
        {
            get => _isNoteVisible;
            set => SetProperty(ref _isNoteVisible, value);

        }

        public bool IsFullDetailsVisible
        {
            get => _isFullDetailsVisible;
            set => SetProperty(ref _isFullDetailsVisible, value);
        }
        public bool IsCouponVisible
        {
            get => _isCouponVisible;
            set => SetProperty(ref _isCouponVisible, value);
        }

        public string ProductImage
        {
            get => _productImage;
            set => SetProperty(ref _productImage, value);
        }

        public bool IsCategoryEditable
        {
            get => iCategoryEditable;
            set => SetProperty(ref iCategoryEditable, value);
        }

        public string Category
        {
            get => _category;
            set => SetProperty(ref _category, value);
        }

        /// <summary>
        /// "close" removes this exact page instance, so it has to be set before that command is
        /// sent.
        /// </summary>
        public SSLPopupPage CurrentPage { get; set; }

        public string StoreAddress
        {
            get => _storeAddress;
            set => SetProperty(ref _storeAddress, value);
        }

        public ObservableCollection<CouponDealDisplay> CouponDealDisplays
        {
            get => couponDealDisplays;
            set => SetProperty(ref couponDealDisplays, value);
        }

        public bool DisplayDealDetail
        {
            get => _displayDealDetail;
            set => SetProperty(ref _displayDealDetail, value);
        }

        public WeeklyAdFlyerItem WeeklyAdFlyerItem => _weeklyAdFlyerItem;

        public string WeeklyAdFlyerItemDealValidityEdit
        {
            get
            {
                // Text is built only when the deal and both of its dates exist. The localized
                // DealDetailValidThru pattern gets the from and to dates in M/d/yy, with
                // single-digit months and days unpadded; otherwise the result is an empty string.
                if (WeeklyAdFlyerItem != null && WeeklyAdFlyerItem.ValidTo != null && WeeklyAdFlyerItem.ValidFrom != null)
                {
                    string dateFormat = "M/d/yy";
                    return String.Format(TranslateExtension.ProvideValue("DealDetailValidThru"), WeeklyAdFlyerItem.ValidFrom?.ToString(dateFormat), WeeklyAdFlyerItem.ValidTo?.ToString(dateFormat));
                }
                return "";
            }
        }

        

        #endregion

        #region Command Properties        

        /// <summary>
        /// Cached after first use, unlike the two commands below, which build a new Command on
        /// every read.
        /// </summary>
        public ICommand GenericCommand => genericCommand ?? (genericCommand = new Command(GenericActionMethod));

        ICommand genericCommand;

        public ICommand AddCouponOrDealCommand => new Command(AddCouponOrDeal);

        public ICommand CouponDetailsCommand => new Command(ExecuteDetailsCommand);

        #endregion

        #region Constructors
        public SSLProductOverviewViewModel(ProductDisplay product, string shoppingListID, SSLListDetailViewModel parentVM)
        {
            _sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();
            SelectedProduct = product;
            Category = _selectedProduct.Category;
            _shoppingListID = shoppingListID;
            // The generic icon is set first, so the catalogue branch can fall back to it when
            // FrontImage is blank.
            ProductImage = "genericitemicon.png";
            _parentVM = parentVM;
            IsNoteVisible = !string.IsNullOrEmpty(product.Notes);
            StoreAddress = ApplicationSettings.WD_Address.ToTitleCase();
            if (!product.IsAdhoc)
            {
                IsFullDetailsVisible = true;
                IsCategoryEditable = false;
                // Trim('/') strips slashes from both ends, so "/img/a.png" becomes "img/a.png".
                ProductImage = string.IsNullOrWhiteSpace(product.FrontImage) ? _productImage : product.FrontImage.Trim('/');

                _weeklyAdFlyerItem = _selectedProduct.Deal;
            }
            else
            {
                // An ad hoc item with a DealId hides full details and shows the deal panel only
                // when the id resolves to a flyer item. An ad hoc item without a DealId keeps the
                // defaults: full details hidden, category editable and no deal.
                if (product.IsAdhoc && !string.IsNullOrEmpty(product.DealId))
                {
                    IsFullDetailsVisible = false;
                    _weeklyAdFlyerItem = DealAndCouponHelper.WeeklyAdFlyerItemFromID(SelectedProduct.DealId);
                    DisplayDealDetail = _weeklyAdFlyerItem != null;
                }
            }
        }
        #endregion

        #region Command Methods
        /// <summary>
        /// Field initializers run before the constructor, so this starts true and only catalogue
        /// items, which the constructor sets to false, lose category editing.
        /// </summary>
        private bool iCategoryEditable =true;
        /// <summary>
        /// One instance for the view model's lifetime; LoadCoupons clears and refills it rather
        /// than replacing it.
        /// </summary>
        private ObservableCollection<CouponDealDisplay> couponDealDisplays = new ObservableCollection<CouponDealDisplay> ();
        private async void GenericActionMethod(object commandParameter)
        {   
            // A true result from SetClicked returns before the try. The returns inside the switch
            // still run the finally block, so ClickDone, hiding the indicator and the toasts
            // happen for them.
            var kwee = elm.SetClicked ("GenericActionMethod");
            if (kwee)
            {
                return;  
            }
            // Starts true, so commands that never touch it (close, note, fulldetails, dealdetail,
            // editcategory) skip the error toast. Only fav, trash and a caught exception can set
            // it to false.
            bool success = true;
            string command = commandParameter as string;

            try
            {
                switch (command)
                {
                    case "close":
                        await PopupNavigation.Instance.RemovePageAsync(CurrentPage);
                        return;

                    case "note":
                        
                        await PopupNavigation.Instance.PushAsync(new ProductNoteView(this));
                        return;

                    case "fulldetails":
                        
                        // A _shoppingListID that is not a GUID throws FormatException here; the
                        // catch reports it and sets success to false.
                        SelectedProduct.ShoppingListId = Guid.Parse(_shoppingListID);
                        await PopupNavigation.Instance.PushAsync(new SSLListProductDetailsView(SelectedProduct, null, _parentVM.ShoppingList, _productsCoupons ?? new List<ProductCoupon>(), false, "List"));
                        return;

                    case "dealdetail":

                        // The flyer item is wrapped as a CouponDealDisplay of type "Deal", with
                        // cloned DealData and IsCouponDealActive false, before the details popup
                        // is shown.
                        if (_weeklyAdFlyerItem != null)
                        {
                            var obj = new CouponDealDisplay()
                            {
                                Id = _weeklyAdFlyerItem.Id,
                                ImageUrl = _weeklyAdFlyerItem.XLargeImageUrl,
                                PrePriceText = _weeklyAdFlyerItem.PrePriceText,
                                SaleStory = _weeklyAdFlyerItem.SaleStory,
                                Name = _weeklyAdFlyerItem.Name,
                                Validity = _weeklyAdFlyerItem.DealValidity,
                                Type = "Deal",
                                DealData = _weeklyAdFlyerItem.Clone(),
                                Description = Convert.ToString(_weeklyAdFlyerItem.Description),
                                Disclaimer = Convert.ToString(_weeklyAdFlyerItem.Disclaimer),
                                IsFromWeeklyAD = true,
                                IsCouponDealActive = false
                            };

                            CouponAndDealsDetailsView dealPopupPage = new CouponAndDealsDetailsView(obj);
                            await PopupNavigation.Instance.PushAsync(dealPopupPage);
                        }
                        else
                        {
                           Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("CouldNotFindDeal"), ToastLength.Long); 
                        }                       
                        return;
                    case "fav":
                        // The indicator is hidden in finally for every command except fulldetails,
                        // so fav and trash need no hide call of their own.
                        await ShowOrHideBusyIndicator(true);
                        
                        // Removal is keyed on FavoriteID; adding stores the new clone's id there
                        // on success, so a later tap can remove it.
                        if (SelectedProduct.IsFavorite)
                        {
                            // delete
                            success = await _sslOrganizerService.RemoveFavorite(SelectedProduct.FavoriteID);
                        }
                        else
                        {

                            // add                           
                            var tempProduct = SelectedProduct.Product.Clone();
                            // The favourite is a clone given a fresh GUID id, the customer's
                            // member id as creator and the current local time.
                            tempProduct.ProductId = Guid.NewGuid().ToString();
                            tempProduct.CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId();
                            tempProduct.CreatedDate = DateTime.Now;
                            var list = new List<Product>() { tempProduct };
                            success = await _sslOrganizerService.AddFavorite(list);
                            if (success)
                            {
                                _selectedProduct.FavoriteID = tempProduct.ProductId;
                            }
                        }
                        // IsFavorite is not flipped here but in finally, after these refresh
                        // messages have gone out.
                        if (success)
                        {
                            // if success, refresh current list, refresh product detail
                            MessagingCenter.Send<string>("Refresh", "RefreshShoppingList");
                            
                            MessagingCenter.Send<string>("Refresh", "RefreshHomeRecommendations");
                        }
                        return;

                    case "trash":
                        await ShowOrHideBusyIndicator(true);
                        // Deletes the item by ProductId from this list. On success the parent list
                        // reloads here, and finally then posts RefreshSelectedShoppingList, pops
                        // the top popup and shows ITEM_REMOVED.
                        success = await _sslOrganizerService.DeleteProduct(SelectedProduct.ProductId, _shoppingListID);
                        if (success)
                        {
                            await _parentVM.RefreshCurrentShoppingListAsync(true, false);
                            MessagingCenter.Send<string>("FromSSL", "RefreshHomeRecommendations");
                        }
                        return;

                    case "editcategory":
                        var popupPage = new SSLChooseCategoryListView(_parentVM, this);
                        // The page is pushed without animation, and the categories are then loaded
                        // into its view model while it is already shown.
                        await PopupNavigation.Instance.PushAsync(popupPage, false);
                        await popupPage.ViewModel.GetCatogoriesAsync();
                        break;

                    default:
                        return;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
                success = false;
            }
            finally
            {
                elm.ClickDone("GenericActionMethod");
                // fulldetails leaves the busy indicator untouched; every other command, including
                // close and note, hides it.
                if (!command.Equals("fulldetails"))
                {
                    await ShowOrHideBusyIndicator(false);
                }

                if (success)
                {
                    if (command.Equals("fav"))
                    {
                        // Flipped only after a successful call, so the toast picked from the new
                        // value matches the outcome: a non-favourite that was added becomes true
                        // and shows FAVITEM_ADDED.
                        SelectedProduct.IsFavorite = !SelectedProduct.IsFavorite;
                        MessagingCenter.Send(_selectedProduct, "UpdateProduct");
                        Toast.ShowToastAsync(ToastType.Success, SelectedProduct.IsFavorite ? Constants.Strings.FAVITEM_ADDED : Constants.Strings.FAVITEM_REMOVED);
                    }
                    else if (command.Equals("trash"))
                    {
                        MessagingCenter.Send<string>("FromSSL", "RefreshSelectedShoppingList");
                        // worked as expected, refresh list by posting message, close product detail screen
                        await PopupNavigation.Instance.PopAsync(true);
                        Toast.ShowToastAsync(ToastType.Success, Constants.Strings.ITEM_REMOVED);
                    }
                }
                else
                {
                    // IsFavorite is not flipped on failure, so it still holds its pre-tap value: a
                    // non-favourite gets FAVITEM_ADD_FAILED and a favourite gets
                    // FAVITEM_REMOVED_FAILED.
                    Toast.ShowToastAsync(ToastType.Error, !SelectedProduct.IsFavorite ? Constants.Strings.FAVITEM_ADD_FAILED : Constants.Strings.FAVITEM_REMOVED_FAILED);
                }
                
            }                      
        }

        private void ExecuteDetailsCommand(object param)
        {
            try
            {
                // Other parameter types are ignored. IsCouponDealActive is copied from IsAdded so
                // the details popup opens with the current clipped state.
                if (param is CouponDealDisplay item)
                {
                    item.IsCouponDealActive = item.IsAdded;
                    CouponAndDealsDetailsView popupPage = new CouponAndDealsDetailsView(item);
                    PopupNavigation.Instance.PushAsync(popupPage);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
        }

        private async void AddCouponOrDeal(object obj)
        {
            var kwee = elm.SetClicked("AddCouponOrDeal");
            if (kwee)
            {
                return;  
            }
            try
            {
                if (obj is CouponDealDisplay clickedCoupon)
                {
                    // A coupon that is already added does nothing on tap.
                    if (!clickedCoupon.IsAdded)
                    {
                        await ShowOrHideBusyIndicator(true);

                        // The coupon's details are taken from the CouponDealDisplays entry with
                        // the same CouponID. They are converted to an EECoupon and wrapped as an
                        // offer item marked IsForYou before activation.
                        var couponDetails = CouponDealDisplays.FirstOrDefault(x => x.CouponID.Equals(clickedCoupon.CouponID)).CouponDetails;
                        EECoupon eeCoupon = SSLHelperInstance.ConvertProductCouponToEECoupon(couponDetails);
                        var item = SavingsHelper.GetCouponItem(new OffersItem(), eeCoupon);
                        item.IsForYou = true;
                        EEWalletCoupon response = await SavingsHelper.ActivateOffer(item);
                        // Hidden before the result check, and again in catch, so the indicator
                        // clears on success, on a null response and on an exception.
                        await ShowOrHideBusyIndicator(false);
                        // A null response counts as failure. On success the clicked entry sets
                        // IsAdded, other screens are told through RefreshCouponsDeals, and the
                        // wallet sheet updates when the main page is a MainPage.
                        if (response != null)
                        {
                            DeepLinkHelper.TrackBranchEvent(BranchEventTypes.CouponActivation, item.Coupon.CouponID);
                            clickedCoupon.IsAdded = true;
                            Toast.ShowToastAsync(ToastType.Success, Strings.COUPON_HAS_ADDED_WALLET);
                            MessagingCenter.Send<string>("RefreshCouponsDeals", "RefreshCouponsDeals");
                            if (Application.Current.MainPage != null && Application.Current.MainPage is Views.MainPage)
                                ((Views.MainPage)Application.Current.MainPage).UpdateWalletSheetClippedSavings(false);
                        }
                        else
                        {
                            Toast.ShowToastAsync(ToastType.Error, "An error has occured.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
                await ShowOrHideBusyIndicator(false);
                Toast.ShowToastAsync(ToastType.Error, "An error has occured.");
            }
            finally
            {
                elm.ClickDone("AddCouponOrDeal");
            }
        }

        /// <summary>
        /// Pads to 35 characters: null gives 35 spaces, and "$1 OFF" (6 characters) gets 29
        /// trailing spaces. A value whose trimmed length is over 35 comes back unchanged. The
        /// length test uses the trimmed text but padding applies to the untrimmed one, which
        /// PadRight leaves as is once it is 35 or longer.
        /// </summary>
        private string FormatTitle(ProductCoupon coupon)
        {
            var title = string.Empty;
            if (coupon.DigitalSavingsValue == null)
                return title.PadRight(35, ' ');
            else if (coupon.DigitalSavingsValue.Trim().Length <= 35)
                return coupon.DigitalSavingsValue.PadRight(35, ' ');
            else
                return coupon.DigitalSavingsValue;
        }
        #endregion

        #region Databind Methods
        /// <summary>
        /// Saves through the organizer service with the old value and update type. Only on success
        /// does it refresh the note flag and title-cased category and reload the parent list; the
        /// bool is returned so the note popup can choose its toast.
        /// </summary>
        public async Task<bool> UpdateProduct(Product product, string oldValue, ProductUpdateType type)
        {
            var success = await _sslOrganizerService.UpdateProduct(_shoppingListID, product, oldValue, type);
            if (success)
            {
                IsNoteVisible = !string.IsNullOrEmpty(product.Notes);
                Category = Convert.ToString(product.CatDesc).ToTitleCase();
                await _parentVM.RefreshCurrentShoppingListAsync(true, false);
            }
            return success;
        }
        #endregion

        #region Coupon Deals
        /// <summary>
        /// Removes the two subscriptions that SubscribeMessagingCenters adds for this instance, so
        /// each subscribe call should be paired with this.
        /// </summary>
        public void UnSubscribeMessagingCentres()
        {
            MessagingCenter.Unsubscribe<string>(this, "RefreshOverviewCouponsAndDeals");
            MessagingCenter.Unsubscribe<CouponDealDisplay>(this, "RefreshOverviewCoupons");
        }

        public void SubscribeMessagingCenters()
        {
            // A full reload passes isRefresh true, so no indicator is shown, though the finally
            // block in LoadCoupons still hides one.
            MessagingCenter.Subscribe<string>(this, "RefreshOverviewCouponsAndDeals", async (sender) =>
            {
               await LoadCoupons(true);
            });
           
            // Copies IsAdded from the sent coupon onto the entry with the same CouponID; null
            // senders and unknown ids are ignored.
            MessagingCenter.Subscribe<CouponDealDisplay>(this, "RefreshOverviewCoupons", (sender) =>
            {
                if (sender != null)
                {
                    var coupon = sender;
                    var couponRef = CouponDealDisplays?.FirstOrDefault(x => x.CouponID == coupon.CouponID);
                    if (couponRef != null)
                        couponRef.IsAdded = coupon.IsAdded;
                }
            });
        }

        public async Task LoadCoupons(bool isRefresh = false)
        {
            try
            {               
                // Refresh calls skip showing the indicator, but finally hides it on every path.
                if (!isRefresh)
                    await ShowOrHideBusyIndicator(true);

                CouponDealDisplays.Clear();
                //initial as true, use existing data model
                if (SelectedProduct.HasCoupon == true && SelectedProduct.Coupons?.Count() > 0 && _selectedProduct.IsCouponAvailable)
                {
                    // This path runs when the product already carries coupons and they are
                    // available. Each coupon is cloned and retitled with FormatTitle, and
                    // _productsCoupons is left as it was.
                    foreach (var item in SelectedProduct.Coupons)
                    {
                        var coupon = item.Clone();
                        coupon.Title = FormatTitle(coupon.CouponDetails);
                        CouponDealDisplays.Add(coupon);
                    }                    
                }
                else
                {
                    // Otherwise coupons are fetched by the product's WD code. Nothing is added
                    // when the code is missing from the result, its list is null, or
                    // IsCouponAvailable is false.
                    var couponResult = await _sslOrganizerService.GetCouponsByWDCodes(new List<int>() { _selectedProduct.ProductWDCode });
                    if (couponResult.ContainsKey(_selectedProduct.ProductWDCode))
                    {
                        var productCoupons = couponResult[_selectedProduct.ProductWDCode];
                        if (productCoupons != null && _selectedProduct.IsCouponAvailable)
                        {
                            _productsCoupons = productCoupons;
                            // Clipped savings are read once. IsAdded and IsCouponDealActive are
                            // true only when some clipped entry has the same CampaignID and
                            // IsLoaded, and false when the list is null or empty.
                            var clippedCoupons = await ClippedSavingsModelDatabase.GetAllClippedSavingsAsync();
                            productCoupons.ForEach(x =>
                            {
                                EECoupon eeCoupon = SSLHelperInstance.ConvertProductCouponToEECoupon(x);
                                var item = SavingsHelper.GetCouponItem(new OffersItem(), eeCoupon);

                                // MainThread.BeginInvokeOnMainThread runs the add at once on the
                                // main thread and queues it otherwise, so items may appear after
                                // the indicator is hidden.
                                MainThread.BeginInvokeOnMainThread(() =>
                                {
                                    // ExpiryDate falls back from the fixed expiry date to the end
                                    // date, and then to DateTime.MinValue when both are null.
                                    CouponDealDisplays.Add(new CouponDealDisplay
                                    {
                                        CouponID = x.CouponID,
                                        ImageUrl = x.CouponImageApp,
                                        Description = x.CouponDescription?.Trim(),
                                        Disclaimer = x.CouponDisclaimer?.Trim(),
                                        ExpiryDate = x.CouponFixedExpiryDate ?? x.CouponEndDate ?? DateTime.MinValue,
                                        Title = FormatTitle(x),
                                        IsAdded = clippedCoupons?.Count > 0? clippedCoupons.Any(y => y.CampaignID == x.CouponID && y.IsLoaded):false,
                                        Coupon = item,
                                        ItemUPCInc = item.Coupon.ItemUPCInc,
                                        CouponMinimumProductSpend = item.Coupon.CouponMinimumProductSpend,
                                        CouponMinimumQuantity = item.Coupon.CouponMinimumQuantity,
                                        IsCouponDealActive = clippedCoupons?.Count > 0? clippedCoupons.Any(y => y.CampaignID == x.CouponID && y.IsLoaded):false,
                                        Type = "Coupon",
                                        CouponDetails = x
                                    });
                                });
                            });
                        }
                    }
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
        #endregion
    }
}
