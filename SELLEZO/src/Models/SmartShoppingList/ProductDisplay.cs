/*
 * Wraps one Product for data binding and raises change notifications through the ObservableObject
 * base. The constructor normalises the wrapped product in place: its category, nutrition image,
 * store availability and promo end date. Most product-backed properties read and write straight
 * through to that shared Product, so edits here also change it for every other holder of the same
 * instance. UI-state flags live in local fields that outside code sets. Names, sizes, prices and
 * coupon banner values are recalculated on every read. CouponsCollection is rebuilt from Coupons
 * only when IsCouponsVisible turns on.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System;
using SELLEZO.Constants;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.WeeklyAd;

namespace SELLEZO.Models.SmartShoppingList
{
    public class ProductDisplay : ObservableObject
    {
        #region members

        private Product product;

        /// <summary>
        /// Starts as the outline icon, matching what the IsFavorite setter chooses for false, so a
        /// fresh item shows as not favourite.
        /// </summary>
        private string favIconSource = "whiteheartoutline";

        private bool isFavorite;

        private ProductType productType;

        /// <summary>
        /// Items start enabled; outside code must set false to disable one.
        /// </summary>
        private bool isEnabled = true;

        private string favoriteID;

        int count;

        bool isCounterVisible;

        bool isResetSwipe = false;

        bool isAddedInCurrentShoppingList;

        Guid shoppingListId;

        bool isPriceVisible;

        bool isSalePriceVisible;

        bool isFullPriceVisible;

        bool isCompletePriceVisible;

        bool isOfferTextVisible;

        bool isCouponAvailable;

        bool isDealAvailable;

        string offerText;

        DateTimeOffset? couponEndDate;

        /// <summary>
        /// Starts visible, unlike the other visibility flags, which default to false.
        /// </summary>
        bool isBottomLineVisible = true;

        bool isCouponsVisible;

        /// <summary>
        /// Coupons is the source list. CouponsCollection is a separate copy that IsCouponsVisible
        /// fills from it or clears.
        /// </summary>
        List<CouponDealDisplay> coupons = new List<CouponDealDisplay>();

        ObservableCollection<CouponDealDisplay> couponsCollection = new ObservableCollection<CouponDealDisplay>();

        #endregion

        /// <summary>
        /// productObj is dereferenced at once, so it must not be null. It is kept by reference and
        /// edited in place, not copied.
        /// </summary>
        public ProductDisplay(Product productObj)
        {
            product = productObj;
            // ProductType is fixed here from IsAdhoc; a later change through the IsAdhoc setter
            // does not update it.
            ProductType = product.IsAdhoc ? ProductType.Generic : ProductType.Known;

            // A missing category, or either spelling of the general-items label, is replaced with
            // Strings.GENERIC_ITEMS. The Category getter later passes this value to ToTitleCase.
            if (string.IsNullOrEmpty(product.CatDesc) || product.CatDesc == Strings.GENERAL_ITEMS || product.CatDesc == "GeneralItems")
            {
                product.CatDesc = Strings.GENERIC_ITEMS;
            }

            // Fills the nutrition image only when it is blank and label images exist; an image
            // already on the product is kept.
            if (string.IsNullOrWhiteSpace(NutritionalImage))
            {
                if (product.NutriFactsLblImgs?.Count > 0)
                {
                    product.NutritionalImage = SSLImageCollectionHelper.GetDensityBasedImage(product.NutriFactsLblImgs, "nutrition", false);
                }
            }
            // Ad hoc items are always marked available in store. IsFavoriteVisible still stays
            // false for them because it also requires !IsAdhoc.
            if (product.IsAdhoc)
            {
                product.IsAvailableInStore = true;
            }
            // Deal does a fresh helper lookup on each read, so this block looks it up twice. Any
            // promo end date already on the product is overwritten by the deal's ValidTo.
            if (this.Deal != null)
            {
                product.PromoEnddate = Deal.ValidTo;
            }
        }

        #region properties
        public Product Product
        {
            get
            {
                return product;
            }
            set
            {
                SetProperty(ref product, value);
            }
        }

        public bool IsFavorite
        {
            get
            {
                return isFavorite;
            }
            set
            {
                // The icon is recomputed on every set, whether or not the value changed.
                SetProperty(ref isFavorite, value);

                FavIconSource = isFavorite ? "white_favorite" : "whiteheartoutline";

                NotifyPropertyChanged(nameof(IsFavorite));
            }
        }

        /// <summary>
        /// Computed on each read; setting IsAvailableInStore or IsAdhoc raises no notification for
        /// this property.
        /// </summary>
        public bool IsFavoriteVisible => IsAvailableInStore && !IsAdhoc;

        public ProductType ProductType
        {
            get
            {
                return productType;
            }
            set
            {
                SetProperty(ref productType, value);
            }
        }

        public string FavoriteID
        {
            get
            {
                return favoriteID;
            }
            set
            {
                SetProperty(ref favoriteID, value);
            }
        }

        public string FavIconSource
        {
            get
            {
                return favIconSource;
            }
            set
            {
                SetProperty(ref favIconSource, value);
            }
        }

        public int Count
        {
            get
            {
                return count;
            }
            set
            {
                SetProperty(ref count, value);
            }
        }

        /// <summary>
        /// Comes straight from the product's own flag and is separate from the Coupons list.
        /// </summary>
        public bool? HasCoupon
        {
            get
            {
                return Product.HasCoupons;
            }
        }

        public double RegularPrice
        {
            get
            {
                return GetRegularPrice();
            }
        }

        public double PromoPrice
        {
            get
            {
                return GetPromoPrice();
            }
        }

        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                SetProperty(ref isEnabled, value);
            }
        }

        public bool IsCounterVisible
        {
            get
            {
                return isCounterVisible;
            }
            set
            {
                SetProperty(ref isCounterVisible, value);
            }
        }

        public bool IsResetSwipe
        {
            get
            {
                return isResetSwipe;
            }
            set
            {
                SetProperty(ref isResetSwipe, value);
            }
        }

        public bool IsAddedInCurrentShoppingList
        {
            get
            {
                return isAddedInCurrentShoppingList;
            }
            set
            {
                SetProperty(ref isAddedInCurrentShoppingList, value);
            }
        }

        public Guid ShoppingListId
        {
            get
            {
                return shoppingListId;
            }
            set
            {
                SetProperty(ref shoppingListId, value);
            }
        }

        public bool IsPriceVisible
        {
            get
            {
                return isPriceVisible;
            }
            set
            {
                SetProperty(ref isPriceVisible, value);
            }
        }

        public bool IsSalePriceVisible
        {
            get
            {
                return isSalePriceVisible;
            }
            set
            {
                SetProperty(ref isSalePriceVisible, value);
            }
        }

        public bool IsFullPriceVisible
        {
            get
            {
                return isFullPriceVisible;
            }
            set
            {
                SetProperty(ref isFullPriceVisible, value);
            }
        }

        public bool IsCompletePriceVisible
        {
            get
            {
                return isCompletePriceVisible;
            }
            set
            {
                SetProperty(ref isCompletePriceVisible, value);
            }
        }

        public bool IsOfferTextVisible
        {
            get
            {
                return isOfferTextVisible;
            }
            set
            {
                SetProperty(ref isOfferTextVisible, value);
            }
        }

        public bool IsCouponAvailable
        {
            get
            {
                return isCouponAvailable;
            }
            set
            {
                SetProperty(ref isCouponAvailable, value);
            }
        }

        public bool IsDealAvailable
        {
            get
            {
                return isDealAvailable;
            }
            set
            {
                SetProperty(ref isDealAvailable, value);
            }
        }

        public string DealId => Product.DealId;

        public string OfferText
        {
            get
            {
                return offerText;
            }
            set
            {
                SetProperty(ref offerText, value);
            }
        }

        /// <summary>
        /// Null when DealId is null or empty. Otherwise it looks the deal up through
        /// DealAndCouponHelper on every read, with no caching.
        /// </summary>
        public WeeklyAdFlyerItem Deal
        {
            get
            {
                if (!string.IsNullOrEmpty(DealId))
                {
                    return DealAndCouponHelper.WeeklyAdFlyerItemFromID(DealId);
                }

                return null;
            }
        }

        public bool IsBottomLineVisible
        {
            get
            {
                return isBottomLineVisible;
            }
            set
            {
                SetProperty(ref isBottomLineVisible, value);
            }
        }

        #region Product Properties

        public string ProductId => Product.ProductId;
        /// <summary>
        /// The getter is built by ConcatenateName, but the setter writes only TagLine1. If
        /// EnrichedDescription is set, a new value never appears here, and TagLine2 is still
        /// appended. For example, with TagLine2 "2%", setting "Whole Milk" reads back as
        /// ToTitleCase of "Whole Milk 2%".
        /// </summary>
        public string ProductName {
            get
            {
              return ConcatenateName();
            }
            set
            {
                if(Product.TagLine1 == value)
                    return;
                Product.TagLine1 = value;
                NotifyPropertyChanged(nameof(ProductName));
            }
        }

        public string FrontThumbImage => Product.FrontThumbImage;
        public string FrontImage => Product.FrontImage;
        public string LeftThumbImage => Product.LeftThumbImage;
        public string LeftImage => Product.LeftImage;
        public string RightThumbImage => Product.RightThumbImage;
        public string RightImage => Product.RightImage;

        public string IngredientsThumbImage => Product.IngredientsThumbImage;
        public string IngredientsImage => Product.IngredientsImage;

        public string NutritionalThumbImage => Product.NutritionalThumbImage;

        public string NutritionalImage => Product.NutritionalImage;

        /// <summary>
        /// Unlike the string setters below, this setter and the other reference and date setters
        /// have no equality check, so they notify on every assignment.
        /// </summary>
        public ProductPrice Price
        {
            get
            {
                return Product.Price;
            }
            set
            {
                Product.Price = value;
                NotifyPropertyChanged(nameof(Price));
            }
        }

        public DateTimeOffset CreatedDate
        {
            get
            {
                return Product.CreatedDate;
            }
            set
            {
                Product.CreatedDate = value;
                NotifyPropertyChanged(nameof(CreatedDate));
            }
        }

        public DateTimeOffset? UpdatedDate
        {
            get
            {
                return Product.UpdatedDate;
            }
            set
            {
                Product.UpdatedDate = value;
                NotifyPropertyChanged(nameof(UpdatedDate));
            }
        }

        /// <summary>
        /// The getter returns a ToTitleCase form, while the setter compares against the raw
        /// CatDesc. Reading a value and assigning it back can therefore still count as a change.
        /// </summary>
        public string Category
        {
            get
            {
                return Product.CatDesc.ToTitleCase();
            }
            set
            {
                if (Product.CatDesc == value)
                    return;
                Product.CatDesc = value;
                NotifyPropertyChanged(nameof(Category));
            }
        }

        /// <summary>
        /// A null aisle is shown as an empty string, but the setter stores whatever it is given,
        /// including null.
        /// </summary>
        public string Aisle
        {
            get
            {
                return Product.Aisle ?? "";
            }
            set
            {
                if (Product.Aisle == value)
                    return;
                Product.Aisle = value;
                NotifyPropertyChanged(nameof(Aisle));
            }
        }

        public string AisleSide
        {
            get
            {
                return Product.AisleSide ?? "";
            }
            set
            {
                if (Product.AisleSide == value)
                    return;
                Product.AisleSide = value;
                NotifyPropertyChanged(nameof(AisleSide));
            }
        }

        public string Notes
        {
            get
            {
                return Product.Notes;
            }
            set
            {
                if (Product.Notes == value)
                    return;
                Product.Notes = value;
                NotifyPropertyChanged(nameof(Notes));
            }
        }

        public string Description
        {
            get
            {
                return Product.SyndProductDetails;
            }
            set
            {
                if (Product.SyndProductDetails == value)
                    return;
                Product.SyndProductDetails = value;
                NotifyPropertyChanged(nameof(Description));
            }
        }

        public string SubCategory
        {
            get
            {
                return Product.SubcatDesc;
            }
            set
            {
                if (Product.SubcatDesc == value)
                    return;
                Product.SubcatDesc = value;
                NotifyPropertyChanged(nameof(SubCategory));
            }
        }

        public int Quantity
        {
            get
            {
                return Product.Quantity;
            }
            set
            {
                if (Product.Quantity == value)
                    return;
                Product.Quantity = value;
                NotifyPropertyChanged(nameof(Quantity));
            }
        }

        public string UPC
        {
            get
            {
                return Product.PrimaryUPC;
            }
            set
            {
                if (Product.PrimaryUPC == value)
                    return;
                Product.PrimaryUPC = value;
                NotifyPropertyChanged(nameof(UPC));
            }
        }

        public Coupon Coupon
        {
            get
            {
                return Product.Coupon;
            }
            set
            {
                Product.Coupon = value;
                NotifyPropertyChanged(nameof(Coupon));
            }
        }

        public Offer Offer
        {
            get
            {
                return Product.Offer;
            }
            set
            {
                Product.Offer = value;
                NotifyPropertyChanged(nameof(Offer));
            }
        }

        /// <summary>
        /// Changing this flag updates neither ProductType nor any notification for
        /// IsFavoriteVisible or IsValidThruAvailable.
        /// </summary>
        public bool IsAdhoc
        {
            get
            {
                return Product.IsAdhoc;
            }
            set
            {
                if (Product.IsAdhoc == value)
                    return;
                Product.IsAdhoc = value;
                NotifyPropertyChanged(nameof(IsAdhoc));
            }
        }

        public int ProductWDCode
        {
            get
            {
                return Product.ProductWDCode;
            }
            set
            {
                if (Product.ProductWDCode == value)
                    return;
                Product.ProductWDCode = value;
                NotifyPropertyChanged(nameof(ProductWDCode));
            }
        }

        public bool IsAvailableInStore
        {
            get
            {
                return Product.IsAvailableInStore;
            }
            set
            {
                if (Product.IsAvailableInStore == value)
                    return;
                Product.IsAvailableInStore = value;
                NotifyPropertyChanged(nameof(IsAvailableInStore));
            }
        }

        #endregion

        public string ProductSizeDesc
        {
            get
            {
                return GetProductSizeDesc();
            }
        }

        /// <summary>
        /// Selection is stored on the product as IsChecked, so it travels with the Product rather
        /// than with this wrapper.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return Product.IsChecked;
            }
            set
            {
                Product.IsChecked = value;
                NotifyPropertyChanged(nameof(IsSelected));
            }
        }

        public string ProductNameWithSizeDesc
        {
            get
            {
                return GetProductNameWithSizeDesc();
            }
        }

        /// <summary>
        /// Formats PromoEndDate as a two-digit month, a slash and a two-digit day inside the
        /// localised "ValidThruText" pattern. It returns an empty string when there is no end date.
        /// </summary>
        public string DealValidThru
        {
            get
            {
                if (PromoEndDate.HasValue && PromoEndDate.HasValue)
                    return string.Format(TranslateExtension.ProvideValue("ValidThruText"), PromoEndDate.Value.ToString("MM/dd"));
                return string.Empty;
            }
        }
        /// <summary>
        /// The product's own PromoEnddate wins. Only when it is null does this fall back to a fresh
        /// Deal lookup, which may itself be null.
        /// </summary>
        public DateTimeOffset? PromoEndDate
        {
            get
            {
                DateTimeOffset? validToDate = Product.PromoEnddate;
                if (validToDate == null)
                {
                    return Deal?.ValidTo;
                }
                return validToDate;
            }
        }

        public DateTimeOffset? CouponEndDate
        {
            get
            {
                return couponEndDate;
            }
            set
            {
                SetProperty(ref couponEndDate, value);
            }
        }

        public string CouponBannerImage
        {
            get
            {
                return GetCouponBannerImage();
            }
        }

        public string CouponBannerText
        {
            get
            {
                return GetCouponBannerText();
            }
        }

        /// <summary>
        /// Needs a promo end date, plus either the global ShowSSLDealExpirationDate switch or an ad
        /// hoc item.
        /// </summary>
        public bool IsValidThruAvailable => (Constants.HTTPStrings.Global.ShowSSLDealExpirationDate || IsAdhoc) && PromoEndDate.HasValue;

        public List<CouponDealDisplay> Coupons
        {
            get
            {
                return coupons;
            }
            // Replacing the list refreshes both derived coupon flags but does not rebuild
            // CouponsCollection, even while it is visible. Edits to the list in place raise
            // nothing.
            set
            {
                SetProperty(ref coupons, value);
                NotifyPropertyChanged(nameof(IsAnyCouponAvailable));
                NotifyPropertyChanged(nameof(IsAllCouponAdded));

            }
        }

        public ObservableCollection<CouponDealDisplay> CouponsCollection
        {
            get
            {
                return couponsCollection;
            }
            set
            {
                SetProperty(ref couponsCollection, value);
            }
        }

        public bool IsCouponsVisible
        {
            get
            {
                return isCouponsVisible;
            }
            // Turning on snapshots Coupons into a new collection. An ObservableCollection built
            // from a null list throws ArgumentNullException, so Coupons must not be null at that
            // point. Turning off empties the current collection in place instead of replacing it.
            set
            {
                SetProperty(ref isCouponsVisible, value);

                if (value)
                {
                    CouponsCollection = new ObservableCollection<CouponDealDisplay>(Coupons);
                }
                else
                {
                    CouponsCollection.Clear();
                }
            }
        }

        /// <summary>
        /// An empty or null list gives false, not the vacuous true that All would return on an
        /// empty sequence.
        /// </summary>
        public bool IsAllCouponAdded
        {
            get
            {
                if (Coupons?.Count > 0)
                    return Coupons.All(x => x.IsAdded);
                return false;
            }
        }

        public bool IsAnyCouponAvailable
        {
            get
            {
                return Coupons?.Count > 0;
            }
        }
        #endregion
        #region private methods

        /// <summary>
        /// With no end date, or an end date more than six days away, this returns the generic
        /// banner text. For an end date from tomorrow through six days ahead, it shows a count that
        /// includes today: an end date three days after today gives 3 + 1 = 4. An end date of today
        /// shows the expires-today text, and a past date gives an empty string.
        /// </summary>
        private string GetCouponBannerText()
        {
            if (CouponEndDate == null || CouponEndDate == null || CouponEndDate.Value.Date > DateTime.Today.AddDays(6))
                return TranslateExtension.ProvideValue("CouponBannerText");

            if (CouponEndDate.Value.Date > DateTime.Today.Date)
            {
                return string.Format(TranslateExtension.ProvideValue("DaysLeftText"), (CouponEndDate.Value.Date - DateTime.Today.Date).TotalDays + 1);
            }
            else if (CouponEndDate.Value.Date == DateTime.Today.Date)
            {
                return TranslateExtension.ProvideValue("ExpiresTodayText");
            }
            return string.Empty;
        }


        /// <summary>
        /// Compares the full timestamp, not its date. An end time during the sixth day after today
        /// therefore already gets the red flag here, while GetCouponBannerText still shows a
        /// days-left count for it.
        /// </summary>
        private string GetCouponBannerImage()
        {
            if (CouponEndDate == null || CouponEndDate == null || CouponEndDate.Value > DateTime.Today.AddDays(6))
                return "redcouponflag";
            return "blackcouponflag";
        }
        /// <summary>
        /// Adds ", size" only when a size exists: "Milk" with "1 gal" gives "Milk, 1 gal", and with
        /// no size just "Milk".
        /// </summary>
        private string GetProductNameWithSizeDesc()
        {
            return $"{ProductName}{(string.IsNullOrWhiteSpace(ProductSizeDesc) ? string.Empty : $", {ProductSizeDesc}")}";
        }

        /// <summary>
        /// A non-empty EnrichedDescription wins and is returned alone. Otherwise TagLine1 and
        /// TagLine2 are each trimmed and joined by one space, and either one is used alone if the
        /// other is empty. A null Product gives ToTitleCase of an empty string.
        /// </summary>
        private string ConcatenateName()
        {
            string productName = "";
            if (Product != null)
            {
                if (!string.IsNullOrEmpty(Product.EnrichedDescription))
                {

                    productName = Product.EnrichedDescription.Trim();

                    return productName.ToTitleCase();
                }

                if (!string.IsNullOrEmpty(Product.TagLine1))
                {
                    productName = Product.TagLine1.Trim();
                }

                if (!string.IsNullOrEmpty(Product.TagLine2))
                {
                    productName = !string.IsNullOrEmpty(productName) ? productName + " " + Product.TagLine2.Trim() : Product.TagLine2.Trim();
                }
            }
            return productName.ToTitleCase();
        }

        /// <summary>
        /// Trailing zeros are trimmed only when the text has a dot: "1.50" becomes "1.5" and "2.00"
        /// becomes "2". Without the dot check, "10" would lose its zero and become "1". A size of
        /// zero or less gives an empty string, so no unit is shown.
        /// </summary>
        private string GetProductSizeDesc()
        {
            if (Product.RetailSize > 0)
            {
                string retailSize = Product.RetailSize.ToString();
                return $"{(retailSize.Contains(".") ? retailSize.TrimEnd('0').TrimEnd('.') : retailSize)} {Product.RetailUOM}";
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns 0 when the promo price equals the regular price. Otherwise a positive per-unit
        /// promo price wins unless it equals the regular price: regular 4, promo 3 and per-unit 1.5
        /// give 1.5, while a per-unit of 0 gives 3.
        /// </summary>
        private double GetPromoPrice()
        {
            if (Product.PromoPrice != Product.RegularPrice)
            {
                if (Product.PromoPricePerUnit > 0 && Product.PromoPricePerUnit != Product.RegularPrice)
                {
                    return (double)Product.PromoPricePerUnit;
                }
                return (double)Product.PromoPrice;
            }

            return 0;
        }

        /// <summary>
        /// Divides by the multiple only when it is above zero, so "2 for 5" gives 2.5, and a
        /// multiple of 0 returns the raw price without dividing by zero.
        /// </summary>
        private double GetRegularPrice()
        {
            return (double)(Product.RegularPriceMultiple > 0 ? (Product.RegularPrice / Product.RegularPriceMultiple) : Product.RegularPrice);
        }

        /// <summary>
        /// Call after changing IsAdded on an item inside Coupons, because that change raises no
        /// notification on this object.
        /// </summary>
        public void UpdateCouponAdditionToUI()
        {
            NotifyPropertyChanged(nameof(IsAllCouponAdded));
        }
        #endregion
    }
}
