/*
 * Backs a coupon list screen. It keeps a full coupon set and a recommended set, and builds the
 * visible CouponItems from them by category and sort order. Selecting a category drops already
 * activated (IsLoaded) coupons, reapplies the current sort, refreshes the available-count text and
 * starts promo handling in the background. Sort choices live in SortByItems, and
 * PreviousSortBySelectedItem holds the choice to restore when the modal sort page is cancelled.
 * ManagePromosAsync and ActivateCoupon activate promotions or stored coupon codes, move or insert
 * the coupon at the top of both lists, and call the parent SavingsPageViewModel after success.
 */
using System;
using System.Linq;
using System.Windows.Input;
using SELLEZO.Helpers;
using System.Collections;
using System.Threading.Tasks;
using Xamarin.Forms;
using SELLEZO.Settings;
using SELLEZO.Services;
using SELLEZO.Models.Coupons;
using SELLEZO.Models;
using System.Collections.Generic;
using SELLEZO.Views;
using SELLEZO.Localization;
using SELLEZO.Exceptions;
using ZXing.Net.Mobile.Forms;
using Microsoft.AppCenter.Analytics;
using System.Collections.Specialized;
using SELLEZO.Models.EagleEye;

namespace SELLEZO.ViewModels
{
    /// <summary>
    /// Created by a SavingsPageViewModel, which it calls back through ManageSavingsBar after each
    /// successful activation.
    /// </summary>
    public class AllCouponsViewModel : BaseViewModel
    {
        /// <summary>
        /// Source for every category except "Picked for you". ActivateCoupon also searches and
        /// inserts coupons here.
        /// </summary>
        private ObservableRangeCollection<OffersItem> _allCouponsItems =
                new ObservableRangeCollection<OffersItem>();
        public ObservableRangeCollection<OffersItem> AllCouponsItems
        {
            get => _allCouponsItems;
            set
            {
                SetProperty(ref _allCouponsItems, value, nameof(AllCouponsItems));
            }
        }

        /// <summary>
        /// Source for the "Picked for you" category. The "All" category shows these after the
        /// AllCouponsItems entries.
        /// </summary>
        private ObservableRangeCollection<OffersItem> _recommendedCouponsItems =
                new ObservableRangeCollection<OffersItem>();
        public ObservableRangeCollection<OffersItem> RecommendedCouponsItems
        {
            get => _recommendedCouponsItems;
            set
            {
                SetProperty(ref _recommendedCouponsItems, value, nameof(RecommendedCouponsItems));
            }
        }

        /// <summary>
        /// The collection the screen shows. The constructor creates it, but GetSortedCoupons
        /// replaces it with a new instance on each sort, so always read it through the property.
        /// </summary>
        private ObservableRangeCollection<OffersItem> _couponItems;
        public ObservableRangeCollection<OffersItem> CouponItems
        {
            get => _couponItems;
            set
            {
                SetProperty(ref _couponItems, value, nameof(CouponItems));
            }
        }
        private ObservableRangeCollection<Category> _couponCategoryItems = new ObservableRangeCollection<Category>();
        public ObservableRangeCollection<Category> CouponCategoryItems
        {
            // Never returns an empty list. When the field is null or empty, it is replaced by one
            // selected "ALL" category, which the selection setter treats as All because that
            // comparison ignores case.
            get
            {
                if (_couponCategoryItems == null || _couponCategoryItems.Any() == false)
                {
                    _couponCategoryItems = new ObservableRangeCollection<Category>
                    {
                        new Category
                        {
                            Title = "ALL",
                            IsSelected = true
                        }

                    };
                }
                return _couponCategoryItems;
            }
            set
            {
                SetProperty(ref _couponCategoryItems, value, nameof(CouponCategoryItems));
                if (value != null)
                    NotifyPropertyChanged("CouponCategoryItems");
            }
        }

        public bool IsNavigatedFromSort;

        private Category _couponCategoriesSelectedItem;
        public Category CouponCategoriesSelectedItem
        {
            get => _couponCategoriesSelectedItem;
            // A null value is ignored and the current category stays. Otherwise the old category
            // is deselected before the new one is selected, so only one category set through here
            // is marked IsSelected.
            set
            {
                if(value != null)
                {
                    if (_couponCategoriesSelectedItem != null)
                        _couponCategoriesSelectedItem.IsSelected = false;

                    value.IsSelected = true;

                    _couponCategoriesSelectedItem = value;
                    NotifyPropertyChanged("CouponCategoriesSelectedItem");

                    // The trimmed title is saved to ApplicationSettings and used for every
                    // comparison below.
                    var category = _couponCategoriesSelectedItem.Title.Trim();
                    ApplicationSettings.CouponCategory = category;
                    
                    // Analytics fire only on a change from an earlier non-blank category, so the
                    // first selection is not reported. For example, All then Dairy sends Dairy,
                    // and Dairy then Dairy sends nothing.
                    if (!string.IsNullOrWhiteSpace(_prevCouponCategory) && !_prevCouponCategory.Equals(category))
                    {
                        FirebaseEventHelper.SendAnalytics(FirebaseEvent.coupons_category, category);
                    }
                    _prevCouponCategory = category;

                    // The default "ALL" title matches here because the comparison ignores case.
                    // Activated coupons (IsLoaded) are left out, and recommended ones are appended
                    // after the general ones.
                    if (string.Equals(category, "All", StringComparison.OrdinalIgnoreCase))
                    {
                        CouponItems.ReplaceRange(AllCouponsItems
                            .Where(o => o.IsLoaded == false));
                        CouponItems.AddRange(RecommendedCouponsItems
                            .Where(o => o.IsLoaded == false));
                    }
                    else if (category == "Picked for you")
                    {
                        // Reached only on an exact, case-sensitive title match; shows only
                        // unactivated recommended coupons.
                        CouponItems.ReplaceRange(RecommendedCouponsItems
                            .Where(o => o.IsLoaded == false));
                    }

                    else
                        CouponItems.ReplaceRange(AllCouponsItems
                            .Where(x => x
                            .Coupon
                            .JALVIRIODigitalGroup?.ToUpper()
                            .Trim() == _couponCategoriesSelectedItem
                            .Title.ToUpper()
                            .Trim() && x.IsLoaded == false));

                    // Other categories keep coupons whose JALVIRIODigitalGroup equals the title
                    // after both are upper-cased and trimmed, so coupons with no group never
                    // match. The selected sort is then reapplied, which replaces CouponItems with
                    // a new sorted instance.
                    if (SortByItems.Any(x => x.IsSelected == true))
                    {
                        GetSortedCoupons(
                            SortByItems.FirstOrDefault(x => x.IsSelected == true).Caption);
                        // Recorded as the choice that cancelling the sort page falls back to.
                        PreviousSortBySelectedItem =
                                SortByItems.FirstOrDefault(x => x.IsSelected == true).Caption;
                    }

                    // Runs after sorting, so the count reads the current CouponItems instance.
                    SetAvaiableCouponCount();
                    // Started without awaiting, so promo or stored-code activation runs after the
                    // setter returns. ManagePromosAsync catches its own exceptions.
                    _ = ManagePromosAsync().ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Pending promotion. ManagePromosAsync activates it the next time CouponItems has entries,
        /// then clears it.
        /// </summary>
        private EECoupon _promoCoupon;
        public EECoupon PromoCoupon
        {
            get => _promoCoupon;
            set
            {
                SetProperty(ref _promoCoupon, value, nameof(PromoCoupon));
            }
        }

        private bool _isCouponsRefreshing;
        public bool IsCouponsRefreshing
        {
            get => _isCouponsRefreshing;
            set
            {
                SetProperty(ref _isCouponsRefreshing, value, nameof(IsCouponsRefreshing));
            }
        }
        /// <summary>
        /// True while the modal sort page is open. It stops a second page from being pushed and
        /// tells UpdateSelected not to overwrite the remembered choice.
        /// </summary>
        public bool SortPageVisible;

        private List<SortByModel> _sortByItems;
        public List<SortByModel> SortByItems
        {
            get => _sortByItems;
            set
            {
                _sortByItems = value;
                NotifyPropertyChanged("SortByItems");
            }
        }

        /// <summary>
        /// Caption of the sort choice that SortCloseCommand restores.
        /// </summary>
        private string _previousSortBySelectedItem;
        public string PreviousSortBySelectedItem
        {
            get => _previousSortBySelectedItem;
            set
            {
                _previousSortBySelectedItem = value;
                NotifyPropertyChanged("PreviousSortBySelectedItem");
            }
        }

        private string _totalSavingsCount;
        public string TotalSavingsCount
        {
            get => _totalSavingsCount;
            set
            {
                _totalSavingsCount = value;
                NotifyPropertyChanged("TotalSavingsCount");
            }
        }

        private string _totalSavingsAmount;
        public string TotalSavingsAmount
        {
            get => _totalSavingsAmount;
            set
            {
                _totalSavingsAmount = value;
                NotifyPropertyChanged("TotalSavingsAmount");
            }
        }

        /// <summary>
        /// Display text made of the coupon count followed by a localized label, set by
        /// SetAvaiableCouponCount.
        /// </summary>
        private string _availableCoupons;
        public string AvailableCoupons
        {
            get => _availableCoupons;
            set
            {
                _availableCoupons = value;
                NotifyPropertyChanged("AvailableCoupons");
            }
        }

        private bool _showClippedSavings;
        public bool ShowClippedSavings
        {
            get => _showClippedSavings;
            set
            {
                _showClippedSavings = value;
                NotifyPropertyChanged("ShowClippedSavings");
            }
        }

        private bool _isMoreCouponLoading;
        public bool IsMoreCouponLoading
        {
            get => _isMoreCouponLoading;
            set
            {
                SetProperty(ref _isMoreCouponLoading, value, nameof(IsMoreCouponLoading));
            }
        }

        /// <summary>
        /// Busy flag for activation. ManagePromosAsync sets it for its whole run, and
        /// ActivateCoupon clears it before calling the activation service.
        /// </summary>
        private bool _isRemoteClipping;
        public bool IsRemoteClipping
        {
            get => _isRemoteClipping;
            set
            {
                SetProperty(ref _isRemoteClipping, value, nameof(IsRemoteClipping));
            }
        }
        
        public ICommand ShowSortCommand { get; private set; }
        public ICommand SortCloseCommand { get; private set; }
        public ICommand SortByCommand { get; private set; }
        public ICommand OnItemSelected { get; private set; }

        /// <summary>
        /// Last category title seen by the selection setter, used so that only real changes are
        /// reported.
        /// </summary>
        private string _prevCouponCategory;

        private SavingsPageViewModel parent;

        /// <summary>
        /// SortItems must run before the caption lookup below, which needs a selected item.
        /// Relevance starts selected, so it is the first remembered choice. CouponItems is
        /// registered for collection synchronization so that bindings go through
        /// ObservableCollectionCallback.
        /// </summary>
        public AllCouponsViewModel(SavingsPageViewModel parent)
        {
            this.parent = parent;
            SortPageVisible = false;
            SortItems();

            PreviousSortBySelectedItem = SortByItems.FirstOrDefault(x => x.IsSelected == true).Caption;

            ShowSortCommand = new Command(async () => await ExecuteShowSortCommand());

            SortCloseCommand = new Command(ExecuteSortCloseCommand);

            SortByCommand = new Command(ExecuteSortByCommand);

            OnItemSelected = new Command<SortByModel>(selected => ExecuteOnItemSelected(selected));

            CouponItems = new ObservableRangeCollection<OffersItem>();
            BindingBase.EnableCollectionSynchronization(CouponItems, null, ObservableCollectionCallback);
            ShowClippedSavings = false;

        }

        /// <summary>
        /// Callback for BindingBase.EnableCollectionSynchronization. The binding engine passes the
        /// collection and the action that reads or writes it, and that action runs while a lock on
        /// the collection is held.
        /// </summary>
        public void ObservableCollectionCallback(IEnumerable collection, object context,
            Action accessMethod, bool writeAccess)
        {
            // `lock` ensures that only one thread access the collection at a time
            lock (collection)
            {
                if (accessMethod == null) return;
                // Process the items if the method is provided
                accessMethod();
            }
        }

        private void ExecuteOnItemSelected(SortByModel selected)
        {
            UpdateSelected(selected);
        }

        /// <summary>
        /// Opens the sort page only when it is not already open, and remembers the current choice
        /// first so that cancelling can restore it.
        /// </summary>
        private async Task ExecuteShowSortCommand()
        {
            if (!SortPageVisible)
            {
                PreviousSortBySelectedItem = SortByItems.FirstOrDefault(x => x.IsSelected == true).Caption;
                SortPageVisible = true;
                IsNavigatedFromSort = true;
                // The page receives this view model, so its selections act on SortByItems here.
                await Application.Current.MainPage.Navigation.PushModalAsync(new CouponSortByPage(this));

            }
        }

        /// <summary>
        /// Cancels the sort page. Each item is reselected by comparing its caption with the
        /// remembered one, so the choice made on the page is discarded.
        /// </summary>
        private void ExecuteSortCloseCommand()
        {
            SortByItems.ForEach(x =>
            {
                x.IsSelected = x.Caption == PreviousSortBySelectedItem;

            });
            SortPageVisible = false;
            Application.Current.MainPage.Navigation.PopModalAsync(true);
        }

        /// <summary>
        /// Confirms the sort page. It closes the page and keeps whatever SortByItems now marks as
        /// selected; the category setter reapplies that sort.
        /// </summary>
        private void ExecuteSortByCommand()
        {
            SortPageVisible = false;
            Application.Current.MainPage.Navigation.PopModalAsync(true);
        }

        private void UpdateSelected(SortByModel selected)
        {
            // Remembers the current choice before switching, so that closing can revert to it.
            // While the sort page is open, the choice recorded on opening is kept.
            if (!SortPageVisible)
                PreviousSortBySelectedItem = SortByItems.FirstOrDefault(x => x.IsSelected == true).Caption;
            // Selection compares references, so only the passed instance stays selected.
            foreach (var item in SortByItems)
            {
                item.IsSelected = selected == item;
            }

        }

        /// <summary>
        /// Builds the six sort choices from localized captions. GetSortedCoupons matches on these
        /// same captions, so both must use the same resource keys.
        /// </summary>
        private void SortItems()
        {
            SortByItems = new List<SortByModel>
            {
                new SortByModel
                {
                    Caption = TranslateExtension.ProvideValue("AllCouponsView5Relevance"),
                    IsSelected = true
                },
                new SortByModel
                {
                    Caption = TranslateExtension.ProvideValue("AllCouponsView6Newest"),
                    IsSelected = false
                },
                new SortByModel
                {
                    Caption = TranslateExtension.ProvideValue("AllCouponsView7ExpiringSoon"),
                    IsSelected = false
                },
                new SortByModel
                {
                    Caption = TranslateExtension.ProvideValue("AllCouponsView8HighToLow"),
                    IsSelected = false
                },
                new SortByModel
                {
                    Caption = TranslateExtension.ProvideValue("AllCouponsView9AToZ"),
                    IsSelected = false
                },
                 new SortByModel
                {
                    Caption = TranslateExtension.ProvideValue("AllCouponsView10ZToA"),
                    IsSelected = false
                }
            };
        }

        private double GetNotNullDiscount(EECoupon item)
        {
            if (item.DiscountProductFree != "0" && item.DiscountProductFree !=null)
                return Convert.ToDouble(item.DiscountProductFree);

            else if (item.DiscountBasketAmount != "0" && item.DiscountBasketAmount != null)
                return Convert.ToDouble(item.DiscountBasketAmount);

            else if (item.DiscountProductAmount != "0" && item.DiscountProductAmount != null)
                return Convert.ToDouble(item.DiscountProductAmount);

            else if (item.DiscountProductFixedAmount != "0" && item.DiscountProductFixedAmount != null)
                return Convert.ToDouble(item.DiscountProductFixedAmount);

            else
                return 0;
        }

        /// <summary>
        /// If CouponItems were null, the null count would concatenate as an empty string, leaving
        /// only the label.
        /// </summary>
        private void SetAvaiableCouponCount()
        {
            AvailableCoupons = CouponItems?.Count() + TranslateExtension.ProvideValue("AllCouponsView2AvailabeCoupons");
        }

        /// <summary>
        /// Writes ValueSort on each item in place. The list holds the same OffersItem objects as
        /// CouponItems, so their ValueSort changes too.
        /// </summary>
        private List<OffersItem> ToSortBasedOnValue(List<OffersItem> offer)
        {
            offer.ForEach(c => c.ValueSort = GetNotNullDiscount(c.Coupon));
            return offer;
        }

        /// <summary>
        /// Reorders the current CouponItems by a localized caption and assigns the result as a new
        /// collection. An unrecognised caption falls back to newest first.
        /// </summary>
        private void GetSortedCoupons(string sortBy)
        {
            Analytics.TrackEvent("GetSortedCoupons");
            var couponList = CouponItems;
            if (sortBy == TranslateExtension.ProvideValue("AllCouponsView5Relevance"))
            {
                try
                {
                    List<OffersItem> newItems = new List<OffersItem>();
                    // Relevance puts recommended coupons (both guids and a weight present) first,
                    // ordered by weight as an integer, then the rest by end date. For example,
                    // weights "3" and "1" plus one plain coupon give 1, 3, then the plain coupon.
                    var couponPick = couponList.Where(o => !string.IsNullOrEmpty(o.Coupon.CatalogueGuid) &&
                    !string.IsNullOrEmpty(o.Coupon.RecommendationGuid) &&
                    !string.IsNullOrEmpty(o.Coupon.CouponWeight));
                    if (couponPick != null)
                    {
                        // The ordering is evaluated here, before RemoveRange. A non-numeric weight
                        // therefore throws into the catch while CouponItems is still unchanged.
                        newItems.AddRange(couponPick.OrderBy(o => Convert.ToInt32(o.Coupon.CouponWeight)).ToList());
                        // The picked items are removed from the current collection, so the
                        // end-date pass below covers only the rest.
                        couponList.RemoveRange(couponPick.ToList(), NotifyCollectionChangedAction.Reset);
                    }


                    newItems.AddRange(couponList.OrderBy(e => e.Coupon.CouponEndDate).ToList());
                    CouponItems = new ObservableRangeCollection<OffersItem>(newItems);
                }
                catch (Exception ex)
                {
                    ErrorHelper.LoggingError(ex, "", "", "", "GetSortedCoupons");
                    return;
                }
                
            }
            else if (sortBy == TranslateExtension.ProvideValue("AllCouponsView6Newest"))
                CouponItems = new ObservableRangeCollection<OffersItem>(couponList.OrderByDescending(x => x.Coupon.CouponBeginDate).ToList());
            else if (sortBy == TranslateExtension.ProvideValue("AllCouponsView7ExpiringSoon"))
                CouponItems = new ObservableRangeCollection<OffersItem>(couponList.OrderBy(x => x.Coupon.CouponEndDate).ToList());
            else if (sortBy == TranslateExtension.ProvideValue("AllCouponsView8HighToLow"))
                CouponItems = new ObservableRangeCollection<OffersItem>(ToSortBasedOnValue(couponList.ToList()).OrderByDescending(x => x.ValueSort));
            else if (sortBy == TranslateExtension.ProvideValue("AllCouponsView9AToZ"))
                CouponItems = new ObservableRangeCollection<OffersItem>(couponList.OrderBy(x => x.Coupon.DigitalSavingsValue).ToList());
            else if (sortBy == TranslateExtension.ProvideValue("AllCouponsView10ZToA"))
                CouponItems = new ObservableRangeCollection<OffersItem>(couponList.OrderByDescending(x => x.Coupon.DigitalSavingsValue).ToList());
            else
                CouponItems = new ObservableRangeCollection<OffersItem>(couponList.OrderByDescending(x => x.Coupon.CouponBeginDate).ToList());
        }

        /// <summary>
        /// Builds a filter for a category name. Unlike the selection setter, "All" matches
        /// case-sensitively here, and "Picked for you" only tests that both guids are non-null,
        /// without excluding activated coupons.
        /// </summary>
        private Func<OffersItem, bool> TakeCategory(string category)
        {
            switch (category)
            {
                case "All":
                    return x => x.IsLoaded == false;
                case "Picked for you":
                    return x => x.Coupon?.RecommendationGuid != null && x.Coupon?.CatalogueGuid != null;
                default:
                    return x => x.Coupon.JALVIRIODigitalGroup?.ToUpper().Trim() == category.ToUpper().Trim() && x.IsLoaded == false;
            }
        }
        /// <summary>
        /// Does nothing unless CouponItems has entries, so pending promos wait until coupons are
        /// loaded. A pending PromoCoupon is activated first, then any coupon code stored in
        /// settings together with its QR value.
        /// </summary>
        public async Task ManagePromosAsync()
        {
            try
            {
                IsRemoteClipping = true;

                if (CouponItems != null && CouponItems.Count > 0)
                {
                    if (PromoCoupon != null)
                    {
                        await ActivateCoupon(PromoCoupon);
                        PromoCoupon = null;
                    }

                    if (!string.IsNullOrWhiteSpace(ApplicationSettings.CouponCodeFromIntent))
                    {
                        var couponId = ApplicationSettings.CouponCodeFromIntent;
                        var qrCoupon = ApplicationSettings.CouponFromQRCode;

                        if (!string.IsNullOrEmpty(couponId))
                        {
                            // Settings are cleared before activating, so a later run will not
                            // activate the same code again even if this one fails.
                            ApplicationSettings.CouponCodeFromIntent = null;
                            ApplicationSettings.CouponFromQRCode = null;
                            await ActivateCoupon(null, couponId, qrCoupon);
                        }
                        else
                        {
                            await Application.Current.MainPage.DisplayAlert("", TranslateExtension.ProvideValue("CouponExpiredPopUpMessage"), "OK");
                        }
                        ApplicationSettings.CouponCodeFromIntent = null;
                        ApplicationSettings.CouponFromQRCode = null;
                    }
                }
            }
            catch (InternetNotAvailableException ioEx)
            {
                // Connection failures show a localized toast; any other error is only logged.
                Console.WriteLine("Internet Not available while getting coupon in class OfferServices in the method GetCoupon() , in the method ActivateCouponFromTile  - " + ioEx);
                ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("SavingsPageErrorMessage13"));
            }
            catch (ServerNotReachableException ioEx)
            {
                Console.WriteLine("Server Not reachable  while getting coupon in class OfferServices in the method GetCoupon() , in the method ActivateCouponFromTile - " + ioEx);
                ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("SavingsPageErrorMessage13"));
            }
            catch (Exception e)
            {
                ErrorHelper.LoggingError(e, "", "", "", "ManagePromosAsync");
            }
            finally
            {
                // Clears the busy flag on every exit, including after an exception.
                IsRemoteClipping = false;
            }
        }
        /// <summary>
        /// Looks the coupon up in AllCouponsItems by couponId, or by the promo's ID when no code is
        /// given. If absent, it is fetched by ID (or taken from the promo), built into an
        /// OffersItem and added at the top of both lists; if present, it is moved to the top. A
        /// null result from ActivateOffer counts as failure.
        /// </summary>
        public async Task ActivateCoupon(EECoupon promoCoupon = null, string couponId = null, string qrCode = null)
        {
            try
            {
                // With neither a code nor a promo, only the expired-coupon alert is shown.
                if (!string.IsNullOrWhiteSpace(couponId) || promoCoupon != null)
                {
                    var coupon = AllCouponsItems.FirstOrDefault(x => x.Coupon.CouponID == (couponId ?? promoCoupon?.CouponID));
                    if (coupon == null)
                    {
                        EECoupon couponResult = null;
                        if (promoCoupon == null)
                        {

                            var offer = await new EagleEyeServices().GetOfferById(couponId);
                            couponResult = offer;
                        }
                        else
                        {
                            couponResult = promoCoupon;
                        }
                        if (couponResult != null)
                        {

                            coupon = Helpers.SavingsHelper.GetCouponItem(new OffersItem(), couponResult);
                            IsRemoteClipping = false;

                            // Inserted before activation so the tile appears at once; it is
                            // removed again if activation fails.
                            AllCouponsItems.Insert(0, coupon);
                            CouponItems.Insert(0, coupon);

                            var couponActive = await SavingsHelper.ActivateOffer(coupon, qrCode);
                            if (couponActive != null)
                            {
                                DeepLinkHelper.TrackBranchEvent(BranchEventTypes.CouponActivation, coupon.Coupon.CouponID);
                                // Marks the coupon as activated, which keeps it out of the
                                // category filters on the next selection.
                                coupon.IsLoaded = true;
                                AppLogging.SuccessToast(TranslateExtension.ProvideValue("CouponsViewToastMessage1"));
                                parent.ManageSavingsBar(false, true);
                            }
                            else
                            {
                                // The alert is queued on the main thread and not awaited.
                                Device.BeginInvokeOnMainThread(() => Application.Current.MainPage.DisplayAlert("", TranslateExtension.ProvideValue("CouponExpiredPopUpMessage"), "OK"));
                                AllCouponsItems.Remove(coupon);
                                CouponItems.Remove(coupon);
                            }
                        }
                        else
                            Device.BeginInvokeOnMainThread(() => Application.Current.MainPage.DisplayAlert("", TranslateExtension.ProvideValue("CouponExpiredPopUpMessage"), "OK"));

                    }
                    else
                    {
                        // A coupon present in AllCouponsItems may be filtered out of CouponItems.
                        // Remove then does nothing, and the Insert still adds it to the visible
                        // list.
                        AllCouponsItems.Remove(coupon);
                        CouponItems.Remove(coupon);
                        IsRemoteClipping = false;
                        AllCouponsItems.Insert(0, coupon);
                        CouponItems.Insert(0, coupon);
                        // If activation fails on this path, no alert is shown and the coupon stays
                        // at the top.
                        var couponActive = await SavingsHelper.ActivateOffer(coupon, qrCode);
                        if (couponActive != null)
                        {
                            DeepLinkHelper.TrackBranchEvent(BranchEventTypes.CouponActivation, coupon.Coupon.CouponID);
                            coupon.IsLoaded = true;
                            AppLogging.SuccessToast(TranslateExtension.ProvideValue("CouponsViewToastMessage1"));
                            parent.ManageSavingsBar(false, true);
                        }
                    } 
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() => Application.Current.MainPage.DisplayAlert("", TranslateExtension.ProvideValue("CouponExpiredPopUpMessage"), "OK"));

                }
            }
            catch (Exception ex)
            {
                // Any error, including one from GetOfferById, is logged and swallowed, and the
                // busy flag is cleared.
                ErrorHelper.LoggingError(ex, "", "", "", "ActivateCoupon");
                IsRemoteClipping = false;
            }
        }
    }
}
