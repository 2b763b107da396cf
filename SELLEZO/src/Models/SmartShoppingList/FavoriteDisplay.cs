/*
 * Wraps a Favorite product for the smart shopping list. Most properties read and write straight
 * through to the wrapped Favorite and raise a notification. Many setters return early when the
 * value is unchanged. Selection, swipe, visibility and offer flags live only in this wrapper.
 * Derived text covers the product name built from two tag lines, a size string from retail size
 * and unit, and a coupon banner based on days left until CouponEndDate. It also covers a "valid
 * thru" line from the favorite's promo end date. The constructor changes the passed Favorite by
 * filling a default category and copying the end date of a linked deal.
 */
using System;
using SELLEZO.Constants;
using SELLEZO.Helpers;
using SELLEZO.Localization;

namespace SELLEZO.Models.SmartShoppingList
{
    public class FavoriteDisplay : Helpers.ObservableObject
    {
        private Favorite favorite;
        private bool isSelected;
        private bool isResetSwipe;
        private bool isAddedInCurrentShoppingList;
        private bool isCounterVisible;
        private bool isPriceVisible;
        private bool isSalePriceVisible;
        private bool isFullPriceVisible;
        private bool isCompletePriceVisible;
        private string offerText;
        private bool isOfferTextVisible;
        private bool isCouponAvailable;
        private bool isDealAvailable;
        /// <summary>
        /// Lives only in the wrapper, unlike PromoEndDate, which reads the Favorite; it drives the
        /// coupon banner text and flag image.
        /// </summary>
        private DateTimeOffset? couponEndDate;

        public FavoriteDisplay(Favorite favorite)
        {
            this.favorite = favorite;
            // Changes the caller's Favorite in place; favorite must not be null.
            if (String.IsNullOrEmpty(favorite.CatDesc))
                favorite.CatDesc = Constants.Strings.GENERIC_ITEMS;

            // Each read of Deal runs a fresh lookup by DealId. When a deal is found, PromoEnddate
            // is replaced by its ValidTo, or set to null if ValidTo is null. When no deal is
            // found, PromoEnddate is left as it was.
            if (Deal != null)
                favorite.PromoEnddate = Deal.ValidTo != null ? new DateTimeOffset((DateTime)Deal.ValidTo) : (DateTimeOffset?)null;
        }
        public Favorite Favorite
        {
            get => favorite;
            set => SetProperty(ref favorite, value);
        }
        public bool IsSelected
        {
            get => isSelected;
            set => SetProperty(ref isSelected, value);
        }
        public bool IsResetSwipe
        {
            get => isResetSwipe;
            set => SetProperty(ref isResetSwipe, value);
        }
        public bool IsAddedInCurrentShoppingList
        {
            get => isAddedInCurrentShoppingList;
            set => SetProperty(ref isAddedInCurrentShoppingList, value);
        }

        public bool IsCounterVisible
        {
            get => isCounterVisible;
            set => SetProperty(ref isCounterVisible, value);
        }

        public bool IsPriceVisible
        {
            get => isPriceVisible;
            set => SetProperty(ref isPriceVisible, value);
        }
        public bool IsSalePriceVisible
        {
            get => isSalePriceVisible;
            set => SetProperty(ref isSalePriceVisible, value);
        }
        public bool IsFullPriceVisible
        {
            get => isFullPriceVisible;
            set => SetProperty(ref isFullPriceVisible, value);
        }

        public bool IsCompletePriceVisible
        {
            get => isCompletePriceVisible;
            set => SetProperty(ref isCompletePriceVisible, value);
        }

        public bool IsOfferTextVisible
        {
            get => isOfferTextVisible;
            set => SetProperty(ref isOfferTextVisible, value);
        }
        public bool IsCouponAvailable
        {
            get => isCouponAvailable;
            set => SetProperty(ref isCouponAvailable, value);
        }
        public bool IsDealAvailable
        {
            get => isDealAvailable;
            set => SetProperty(ref isDealAvailable, value);
        }
        public string OfferText
        {
            get => offerText;
            set => SetProperty(ref offerText, value);
        }

        /// <summary>
        /// Throws if Favorite has been set to null.
        /// </summary>
        public string FavoriteId
        {
            get => Favorite.Id;
        }

        public string FavoriteSizeDesc
        {
            get => GetProductSizeDesc();
        }

        public string ProductName
        {
            // The getter joins TagLine1 and TagLine2, but the setter writes only TagLine1. After
            // setting "milk", the value read back is "milk" plus TagLine2, title-cased. The early
            // return compares value with TagLine1, not with the joined name.
            get => ConcatenateName();
            set
            {
                if (favorite.TagLine1 == value) return;

                favorite.TagLine1 = value;
                NotifyPropertyChanged("ProductName");
            }
        }

        public string MainImage
        {
            get => favorite.FrntCntrElevImg;
            set
            {
                favorite.FrntCntrElevImg = value;
                NotifyPropertyChanged("MainImage");
            }
        }

        public DateTimeOffset CreatedDate
        {
            get => favorite.CreatedDate;
            set
            {
                favorite.CreatedDate = value;
                NotifyPropertyChanged("CreatedDate");
            }
        }

        public DateTimeOffset? UpdatedDate
        {
            get => favorite.UpdatedDate;
            set
            {
                favorite.UpdatedDate = value;
                NotifyPropertyChanged("UpdatedDate");
            }
        }

        public string Category
        {
            get => favorite.CatDesc;
            set
            {
                if (favorite.CatDesc == value) return;

                favorite.CatDesc = value;
                NotifyPropertyChanged("Category");
            }
        }

        public string Notes
        {
            get => favorite.Notes;
            set
            {
                if (favorite.Notes == value) return;

                favorite.Notes = value;
                NotifyPropertyChanged("Notes");
            }
        }

        public string Description
        {
            get => favorite.EnrichedDescription;
            set
            {
                if (favorite.EnrichedDescription == value) return;

                favorite.EnrichedDescription = value;
                NotifyPropertyChanged("Description");
            }
        }

        public string FrontThumbImage
        {
            get => favorite.FrontThumbImage;
        }

        /// <summary>
        /// Recomputed on each read and never announced as changed.
        /// </summary>
        public double RegularPrice => GetRegularPrice();

        public double PromoPrice => GetPromoPrice();

        public string SubCategory
        {
            get => favorite.SubcatDesc;
            set
            {
                if (favorite.SubcatDesc == value) return;

                favorite.SubcatDesc = value;
                NotifyPropertyChanged("SubCategory");
            }
        }

        public int Quantity
        {
            get => (int)favorite.Quantity;
            set
            {
                if (favorite.Quantity == value) return;

                favorite.Quantity = value;
                NotifyPropertyChanged("Quantity");
            }
        }

        public string NutritionLabelImage
        {
            get => favorite.NutriFactsLblImg;
            set
            {
                favorite.NutriFactsLblImg = value;
                NotifyPropertyChanged("NutritionLabelImage");
            }
        }

        public string RightImage
        {
            get => favorite.FrntRghtElevImg;
            set
            {
                favorite.FrntRghtElevImg = value;
                NotifyPropertyChanged("RightImage");
            }
        }
        public string LeftImage
        {
            get => favorite.FrntLftElevImg;
            set
            {
                favorite.FrntLftElevImg = value;
                NotifyPropertyChanged("LeftImage");
            }
        }

        public bool IsFavorite
        {
            get => favorite.IsFavorite;
            set
            {
                favorite.IsFavorite = value;
                NotifyPropertyChanged("IsFavorite");
            }
        }

        public string UPC
        {
            get => favorite.PrimaryUPC;
            set
            {
                if (favorite.PrimaryUPC == value) return;
                favorite.PrimaryUPC = value;
                NotifyPropertyChanged("UPC");
            }
        }

        public string Aisle
        {
            // A null aisle reads as empty. The setter compares against the raw value, so assigning
            // "" to a null aisle still stores it and notifies.
            get => favorite.Aisle ?? "";
            set
            {
                if (favorite.Aisle == value) return;
                favorite.Aisle = value;
                NotifyPropertyChanged("Aisle");
            }
        }

        public string AisleSide
        {
            get => favorite.AisleSide ?? "";
            set
            {
                if (favorite.AisleSide == value) return;
                favorite.AisleSide = value;
                NotifyPropertyChanged("AisleSide");
            }
        }

        public Coupon Coupon
        {
            get => favorite.Coupon;
            set
            {
                favorite.Coupon = value;
                NotifyPropertyChanged("Coupon");
            }
        }

        public Offer Offer
        {
            get => favorite.Offer;
            set
            {
                favorite.Offer = value;
                NotifyPropertyChanged("Offer");
            }
        }

        public bool IsAdhoc
        {
            get => favorite.IsAdhoc;
            set
            {
                if (favorite.IsAdhoc == value) return;

                favorite.IsAdhoc = value;
                NotifyPropertyChanged("IsAdhoc");
            }
        }

        public int ProductWDCode
        {
            get => favorite.ProductWDCode;
            set
            {
                if (favorite.ProductWDCode == value) return;

                favorite.ProductWDCode = value;
                NotifyPropertyChanged("ProductWDCode");
            }
        }

        public bool IsAvailableInStore
        {
            get => favorite.IsAvailableInStore;
            set
            {
                if (favorite.IsAvailableInStore == value) return;

                favorite.IsAvailableInStore = value;
                NotifyPropertyChanged("IsAvailableInStore");
            }
        }

        /// <summary>
        /// Not announced when ProductName or the size changes.
        /// </summary>
        public string FavoriteNameWithSizeDesc
        {
            get => GetFavoriteNameWithSizeDesc();
        }

        public string DealValidThru
        {
            get
            {
                // Formats the end date as two-digit month and day inside the translated pattern;
                // with no end date it returns empty.
                if (PromoEndDate != null && PromoEndDate.HasValue)
                    return string.Format(TranslateExtension.ProvideValue("ValidThruText"), PromoEndDate.Value.ToString("MM/dd"));
                else
                    return string.Empty;
            }
        }

        public DateTimeOffset? PromoEndDate
        {
            get => favorite.PromoEnddate;
        }

        public DateTimeOffset? CouponEndDate
        {
            get => couponEndDate;
            set => SetProperty(ref couponEndDate, value);
        }

        public string CouponBannerImage
        {
            get => GetCouponBannerImage();
        }

        public string CouponBannerText
        {
            get => GetCouponBannerText();
        }

        public bool IsValidThruAvailable
        {
            get
            {
                // True only when the global ShowSSLDealExpirationDate flag is on and a promo end
                // date exists.
                if (HTTPStrings.Global.ShowSSLDealExpirationDate && PromoEndDate != null && PromoEndDate.HasValue)
                    return PromoEndDate.HasValue;
                else
                    return false;
            }
        }

        public string DealId => favorite.DealId;

        public Models.WeeklyAd.WeeklyAdFlyerItem Deal
        {
            get
            {
                // No caching: every access calls the helper again, including the three reads in
                // the constructor.
                if (DealId != null)
                    return Helpers.DealAndCouponHelper.WeeklyAdFlyerItemFromID(DealId);
                else
                    return null;
            }
        }

        private string GetCouponBannerText()
        {
            // A missing end date, or an end date more than six days past today, gives the generic
            // text. An end date one to six days ahead gives a days-left count that includes today:
            // ending two days from today shows 3. Ending today gives the expires-today text. A
            // past end date gives empty.
            if ((!CouponEndDate.HasValue) || (CouponEndDate.HasValue && CouponEndDate.Value.Date > DateTime.Today.AddDays(6)))
                return TranslateExtension.ProvideValue("CouponBannerText");
            else if (CouponEndDate.HasValue && CouponEndDate.Value.Date > DateTime.Today.Date)
                return String.Format(TranslateExtension.ProvideValue("DaysLeftText"), (CouponEndDate.Value.Date.Subtract(DateTime.Today.Date).TotalDays + 1));
            else if (CouponEndDate.HasValue && CouponEndDate.Value.Date == DateTime.Today.Date)
                return TranslateExtension.ProvideValue("ExpiresTodayText");
            else
                return String.Empty;
        }

        private string GetCouponBannerImage()
        {
            // Compares the full value, time of day included, with midnight six days ahead: ending
            // at that midnight or earlier, or already past, gives the black flag. A later end, or
            // no date, gives the red flag.
            if (CouponEndDate.HasValue && CouponEndDate.Value <= DateTime.Today.AddDays(6))
                return "blackcouponflag";
            else
                return "redcouponflag";
        }

        private string GetFavoriteNameWithSizeDesc()
        {
            // Example: name "Whole Milk" and size "1 gal" give "Whole Milk, 1 gal"; a blank size
            // gives the name alone.
            return $"{ProductName}{(String.IsNullOrWhiteSpace(FavoriteSizeDesc) ? String.Empty : ", " + FavoriteSizeDesc)}";
        }

        private string ConcatenateName()
        {
            var productName = "";
            if (favorite != null)
            {
                if (!string.IsNullOrEmpty(favorite.TagLine1))
                {
                    productName = favorite.TagLine1.Trim();
                }
                if (!string.IsNullOrEmpty(favorite.TagLine2))
                {
                    // Each tag line is trimmed and the two are joined with one space; if only
                    // TagLine2 is present it is used alone, and the result is title-cased.
                    productName = !string.IsNullOrEmpty(productName) ? productName + " " + favorite.TagLine2.Trim() : favorite.TagLine2.Trim();
                }
            }

            return productName.ToTitleCase();
        }

        private string GetProductSizeDesc()
        {
            // A size of zero or less gives an empty string, so FavoriteNameWithSizeDesc drops the
            // comma part.
            if (favorite.RetailSize > 0)
            {
                string retailSize = favorite.RetailSize.ToString();
                // Trailing zeros, then a bare trailing point, are removed only when the text has a
                // '.': 12.50 gives "12.5" and 16.0 gives "16".
                return $"{(retailSize.Contains(".") ? retailSize.TrimEnd('0').TrimEnd('.') : retailSize)} {favorite.RetailUOM}";
            }
            return string.Empty;
        }

        private double GetPromoPrice()
        {
            // Returns 0 when the promo price equals the regular price. Otherwise a positive
            // per-unit promo price that differs from regular wins. With regular 4, promo 6 and
            // per-unit 3, the result is 3. With per-unit 0, the result is 6.
            if (favorite.PromoPrice != favorite.RegularPrice)
            {
                if (favorite.PromoPricePerUnit > 0 && favorite.PromoPricePerUnit != favorite.RegularPrice)
                {
                    return (double)favorite.PromoPricePerUnit;

                }
                return (double)favorite.PromoPrice;
            }
            return 0.0;
        }

        private double GetRegularPrice()
        {
            // A positive multiple turns a multi-buy price into a unit price: 5.00 for 2 gives 2.5;
            // a multiple of zero or less returns the price unchanged.
            return (double)(favorite.RegularPriceMultiple > 0 ? favorite.RegularPrice / favorite.RegularPriceMultiple : favorite.RegularPrice);
        }
    }
}
