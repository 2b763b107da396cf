/*
 * Coordinates coupon clipping between the remote offer service, the local wallet and
 * clipped-savings databases, and the savings bar in the UI. The clipped count and clipped amount
 * are static shared state. InitSavingsBar seeds them once per session from the remote wallet
 * through SetClippedItemDetails, and ActivateOffer adjusts them through RefreshClippedItemDetails
 * after each successful clip. ShowSavingsBar and GetDisplaySavingsAmount read them, and amounts
 * come from GetSavingsAmount, which treats discount fields as cents. The other helpers look up or
 * convert coupons, map category names to images and build the weekly-ad HTML page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using SELLEZO.Data;
using SELLEZO.Localization;
using SELLEZO.Models.Coupons;
using SELLEZO.Models.EagleEye;
using SELLEZO.Models.JALVIRIO.Offers;
using SELLEZO.Services;
using SELLEZO.Views;
using Xamarin.Forms;

namespace SELLEZO.Helpers
{
    public static class SavingsHelper
    {
        /// <summary>
        /// Set at the start of InitSavingsBar, so the wallet fetch runs at most once per app
        /// session, even when it fails or the device is offline.
        /// </summary>
        public static bool IsInitComplete;
        /// <summary>
        /// Running totals for the savings bar, with the amount in dollars; SetClippedItemDetails
        /// resets them and RefreshClippedItemDetails adjusts them one coupon at a time.
        /// </summary>
        public static int TOTAL_CLIPPED_ITEM_COUNT;
        public static double TOTAL_CLIPPED_ITEM_AMOUNT;

        /// <summary>
        /// Blocks the calling thread on the database read via .Result; returns the ParentID of the
        /// first stored wallet item, or an empty string when none are stored.
        /// </summary>
        public static string GetWalletID()
        {
            var walletItems = WalletItemModelDatabase.GetAllWalletItemsAsync().Result;
            if (walletItems != null && walletItems.Any())
            {
                var walletItem = walletItems.First();
                return walletItem.ParentID;
            }

            return string.Empty;
        }
        /// <summary>
        /// True only when a clipped record for this campaign ID is present and also marked loaded;
        /// unloaded store-based records do not count.
        /// </summary>
        public static async Task<bool> CheckItemExistInWalletAsync(string id)
        {
            var walletItems = await ClippedSavingsModelDatabase.GetAllClippedSavingsAsync();
            if (walletItems.Any(o => o.CampaignID == id && o.IsLoaded))
                return true; //already clipped
            return false;
        }

        /// <summary>
        /// Compares each matching record's ExpDate with local DateTime.Now; an ID with no local
        /// record counts as not expired.
        /// </summary>
        public static async Task<bool> CheckCouponIsExpiredAsync(string id)
        {
            var walletItems = await ClippedSavingsModelDatabase.GetAllClippedSavingsAsync();
            if (walletItems.Any(o => o.CampaignID == id && o.ExpDate < DateTime.Now))
                return true; //already expired
            return false;
        }

        /// <summary>
        /// Asks the offer service directly: an unknown offer (null) or one whose CouponEndDate has
        /// already passed counts as invalid. An exception during the date check is logged, and the
        /// coupon is then treated as valid.
        /// </summary>
        public static async Task<bool> CheckCouponIsInvalid(string id)
        {
            EECoupon storeRegisterId;
            var eagleEyeService = new EagleEyeServices();
            storeRegisterId = await eagleEyeService.GetOfferById(id);
            if (storeRegisterId == null)
                return true;
            DateTime currentDate = DateTime.Now;
            try
            {
                if (DateTime.Compare(storeRegisterId.CouponEndDate, currentDate) < 0)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }

            return false;
        }

        
        /// <summary>
        /// Builds a standalone HTML page that loads the ad script for the Banner value, putting the
        /// enum name both in the script path and in the partner query parameter. The inline script
        /// forwards two document events: an added offer passes the whole payload as a JSON string
        /// to addedOffer, while a removed offer passes only payload.offers[0] to removedOffer.
        /// </summary>
        public static string GenerateAdViewViewWeeklyAd()
        {
            var event_ref = Banner.MelleVio;
            var host_url = "staging.catalogspree.com";
            var site = "YOUR_SITE_ID";

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<!DOCTYPE html>");
            sb.AppendLine("<html lang=\"en\" xmlns=\"http://www.w3.org/1999/xhtml\">");
            sb.AppendLine("<head>");
            sb.AppendLine("<meta charset=\"utf-8\" />");
            sb.AppendLine("</head>");
            sb.AppendLine("<body>");

            sb.AppendLine("<section id=\"wrapper\">");
            sb.AppendLine("<div class=\"container\">");
            sb.AppendLine("<div id=\"cspree - container\" ></div>");
            sb.AppendLine("</div>");
            sb.AppendLine("</section>");


            sb.AppendLine("<script src=\"https://" + host_url + "/lightbox/vc2/build/" + event_ref.ToString() +"/app.js?partner="+event_ref.ToString()+"&store=123&context=app\"></script>");
            sb.AppendLine("<script src=\"https://s.btstatic.com/tag.js\" async=\"async\">{ site:\"" + site + "\", host:\"s.thebrighttag.com\" }</script>");



            sb.AppendLine("<script type=\"text/javascript\">");
            sb.AppendLine("(CI_jQuery)(document).on(\"quotient:added:offer\", function (e, payload) {addedOffer(JSON.stringify(payload));  });");
            sb.AppendLine("(CI_jQuery)(document).on(\"quotient:removed:offer\", function (e, payload) {removedOffer(payload.offers[0]); });");
            sb.AppendLine("</script>");




            sb.AppendLine("</body>");
            sb.AppendLine("</html>");
            return sb.ToString();
        }

        /// <summary>
        /// Keys each flyer item by Id; Dictionary.Add throws ArgumentException when two items share
        /// an Id, and a null list throws when enumerated.
        /// </summary>
        public static Dictionary<long, Models.WeeklyAd.WeeklyAdFlyerItem> GetWeeklyAdItems(List<Models.WeeklyAd.WeeklyAdFlyerItem> weeklyAdFlyerItems)
        {
            Dictionary<long, Models.WeeklyAd.WeeklyAdFlyerItem> items = new Dictionary<long, Models.WeeklyAd.WeeklyAdFlyerItem>();
            foreach (var weeklyAdFlyer in weeklyAdFlyerItems)
            {
                items.Add(weeklyAdFlyer.Id, weeklyAdFlyer);
            }

            return items;
        }

        
        /// <summary>
        /// Returns null when the service has no such offer. GetCouponItem marks the wrapper as
        /// unloaded, so IsLoaded has to be set to true after that call, not before.
        /// </summary>
        public static async Task<OffersItem> GetCouponById(string id)
        {
            OffersItem item = null;
            var eagleEyeService = new EagleEyeServices();
            var eeCoupon = await eagleEyeService.GetOfferById(id);
            if (eeCoupon != null)
            {
                item = new OffersItem();
                item = GetCouponItem(item, eeCoupon);
                item.IsLoaded = true;
            }
            return item;
        }

        /// <summary>
        /// Chooses one of three service calls based on what the coupon carries. With both
        /// RecommendationGuid and CatalogueGuid it loads a recommendation; otherwise a non-empty
        /// AccountID reloads that account; otherwise the coupon ID, with the optional qrCode, is
        /// loaded into the wallet. Only a non-null response leads to storing a clipped-savings
        /// record and bumping the totals. A null response returns null, and any exception is logged
        /// and also returns null.
        /// </summary>
        public static async Task<EEWalletCoupon> ActivateOffer(OffersItem coupon, string qrCode = null)
        {
            var eagleEyeService = new EagleEyeServices();
            EEWalletCoupon response;
            string walletId = CustomerInfoHelper.Instance.GetCustomerWalletId();
            try
            {
                // Both GUIDs are required; a coupon with only one of them falls through to the
                // AccountID or coupon-ID branch.
                if (!string.IsNullOrEmpty(coupon.Coupon.RecommendationGuid) && !string.IsNullOrEmpty(coupon.Coupon.CatalogueGuid))
                {
                    response = await eagleEyeService.LoadRecommendation(walletId, coupon.Coupon.RecommendationGuid, coupon.Coupon.CatalogueGuid);

                    if (response != null)
                    {
                        var clippedSavings = ClippedSavingsModelConverter.ToClippedSavingsDBModel(coupon.Coupon, coupon.IsForYou);
                        clippedSavings.AccountID = response.accountId;

                        await ClippedSavingsModelDatabase.AddClippedSavingsItem(clippedSavings);
                        // Totals change only after the record is stored, so an exception from the
                        // database write skips the count update.
                        RefreshClippedItemDetails(coupon.Coupon, WalletItemAction.Add);
                        return response;
                    }
                }
                else if (!string.IsNullOrEmpty(coupon.Coupon.AccountID))
                {
                    response = await eagleEyeService.ReLoadWallet(walletId, coupon.Coupon.AccountID);
                    if (response != null)
                    {
                        var clippedSavings = ClippedSavingsModelConverter.ToClippedSavingsDBModel(coupon.Coupon, coupon.IsForYou);
                        clippedSavings.AccountID = response.accountId;

                        await ClippedSavingsModelDatabase.AddClippedSavingsItem(clippedSavings);
                        RefreshClippedItemDetails(coupon.Coupon, WalletItemAction.Add);
                        return response;

                    }
                }
                else
                {
                    response = await eagleEyeService.LoadWallet(walletId, coupon.Coupon.CouponID, qrCode);

                    if (response != null)
                    {
                        var clippedSavings = ClippedSavingsModelConverter.ToClippedSavingsDBModel(coupon.Coupon, coupon.IsForYou);
                        clippedSavings.AccountID = response.accountId;

                        await ClippedSavingsModelDatabase.AddClippedSavingsItem(clippedSavings);
                        RefreshClippedItemDetails(coupon.Coupon, WalletItemAction.Add);
                        return response;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
                return null;
            }

            return null;
        }

        /// <summary>
        /// Extension on a category name that matches case-insensitively through ToLower, e.g. "Pet
        /// Care" maps to couponspetcare.png. Unknown names get the generic image, while null or
        /// empty input returns an empty string rather than the generic image.
        /// </summary>
        public static string GetCouponImage(this string categoryName)
        {
            string imageName = string.Empty;

            if (!string.IsNullOrEmpty(categoryName))
            {
                switch (categoryName.ToLower())
                {
                    case "alcohol":
                        imageName = "couponsalcohol.png";
                        break;

                    case "baby":
                        imageName = "couponsbaby.png";
                        break;

                    case "bakery":
                        imageName = "couponsbakery.png";
                        break;

                    case "beverage":
                    case "beverages":
                        imageName = "couponsbeverage.png";
                        break;

                    case "brands":
                        imageName = "couponsbrands.png";
                        break;

                    case "dairy":
                        imageName = "couponsdiary.png";
                        break;


                    case "deli":
                        imageName = "couponsdeli.png";
                        break;

                    // Shares the health image; non-food and tobacco likewise share the "other"
                    // image.
                    case "family planning":
                        imageName = "couponshealth.png";
                        break;

                    case "floral":
                        imageName = "couponsfloral.png";
                        break;

                    case "frozen":
                        imageName = "couponsfrozen.png";
                        break;

                    case "grocery":
                        imageName = "couponsgrocery.png";
                        break;

                    case "health":
                        imageName = "couponshealth.png";
                        break;

                    case "household":
                        imageName = "couponshousehold.png";
                        break;

                    case "meat":
                        imageName = "couponsmeat.png";
                        break;

                    case "non-food":
                        imageName = "couponsother.png";
                        break;

                    case "packaged meat":
                        imageName = "couponspackagedmeat.png";
                        break;

                    case "personal care":
                        imageName = "couponspersonalcare.png";
                        break;

                    case "pet care":
                        imageName = "couponspetcare.png";
                        break;

                    case "produce":
                        imageName = "couponsproduce.png";
                        break;

                    case "seafood":
                        imageName = "couponsseafood.png";
                        break;

                    case "snacks":
                        imageName = "couponssnacks.png";
                        break;

                    case "tobacco":
                        imageName = "couponsother.png";
                        break;

                    case "pickedforyou":
                        imageName = "couponsforyou.png";
                        break;

                    default:
                        imageName = "couponsgeneric.png";
                        break;
                }
            }

            return imageName;
        }

        /// <summary>
        /// Overwrites fields of the passed coupon in place and returns that same instance; a null
        /// OfferConditions, OfferImage or Hierarchy throws NullReferenceException.
        /// </summary>
        public static CouponsModel.Coupon GetCoupon(CouponsModel.Coupon coupon, Offers response)
        {
            coupon.couponId = response.OfferId;
            coupon.disclaimer = response.OfferDisclaimer;
            coupon.expires = Convert.ToDateTime(response.OfferExpiryDate);
            coupon.quantity = response.OfferConditions.MinQty.ToString();
            coupon.imageURL = response.OfferImage.Offerimage1;
            coupon.imageURL2 = response.OfferImage.Offerimage2;
            coupon.message = response.OfferDescription;
            coupon.title = response.OfferSummary;
            coupon.categoryLevel1 = response.Hierarchy.CategoryLevel1;
            coupon.categoryLevel2 = response.Hierarchy.CategoryLevel2;
            coupon.couponCode = response.OfferCode;
            return coupon;
        }

        /// <summary>
        /// Wraps the offer and resets IsLoaded to false; a caller that knows the offer is already
        /// loaded sets it back afterwards, as GetCouponById does.
        /// </summary>
        public static OffersItem GetCouponItem(OffersItem offersItem, EECoupon eECoupon)
        {
            offersItem.Coupon = eECoupon;
            offersItem.IsLoaded = false;
            return offersItem;
        }

        public async static Task InitSavingsBar()
        {
            if (!IsInitComplete)
            {
                IsInitComplete = true; //if service fails to fetch ee coupons then it will the GetWalletAccount every time page is appeared. this makes if call once per app session
                try
                {
                    // Going offline exits after IsInitComplete is already set, so there is no
                    // retry this session. The toast goes through AppLogging.Toast and is dropped
                    // unless that class's init flags are both true.
                    if (!ConnectivityHelper.DoIHaveInternet())
                    {
                        AppLogging.Toast(TranslateExtension.ProvideValue("InternetOfflineMessage"));
                        return;
                    }

                    var eagleEyeService = new EagleEyeServices();

                    var response = await eagleEyeService.GetWalletAccount(CustomerInfoHelper.Instance.GetCustomerWalletId(), 0, 100);

                    // A null response or a null coupon list leaves the totals and local records as
                    // they were.
                    if (response != null && response.coupons != null)
                    {
                        //calculate clipped item details
                        SetClippedItemDetails(response.coupons.ToList());

                        // The unloaded records are read before the refresh call and re-added after
                        // it, so whatever that refresh removes, they are stored again.
                        var storeBasedCoupons = await ClippedSavingsModelDatabase.GetAllClippedSavingsAsync();
                        var unloaded = storeBasedCoupons.Where(u => !u.IsLoaded).ToList();

                        //remove preivous store's coupons from clippped saving
                        await ClippedSavingsModelDatabase.RefreshClippedSavings(ClippedSavingsModelConverter.ToClippedSavingsDBModel(response));

                        //add store based coupons
                        if (unloaded != null && unloaded.Count > 0)
                            await ClippedSavingsModelDatabase.AddMultipleClippedSavingsItem(unloaded);


                        // Only a MainPage root is told to update its savings display; any other
                        // root page is left alone.
                        if (Application.Current.MainPage != null && Application.Current.MainPage is SELLEZO.Views.MainPage)
                        {
                            SELLEZO.Views.MainPage x5MainPage = (SELLEZO.Views.MainPage)Application.Current.MainPage;
                            x5MainPage.UpdateClippedSavings();
                        }
                    }

                }
                catch (Exception ex)
                {
                    ErrorHelper.LoggingError(
                    ex,
                   TranslateExtension.ProvideValue("WalletPageErrorMessage11"),
                    "Error on fetching wallet items.",
                    "",
                    "InitSavingsBar",
                    true);
                }
            }
        }

        /// <summary>
        /// Recomputes the totals from scratch, zeroing them first so a null list leaves 0 and 0.00.
        /// E.g. two coupons with DiscountProductAmount "150" and "75" give a count of 2 and an
        /// amount of 1.50 + 0.75 = 2.25.
        /// </summary>
        public static void SetClippedItemDetails(List<EECoupon> walletItems)
        {
            TOTAL_CLIPPED_ITEM_COUNT = 0;
            TOTAL_CLIPPED_ITEM_AMOUNT = 0.00;
            if (walletItems == null)
                return;

            TOTAL_CLIPPED_ITEM_COUNT = walletItems.Count;
            TOTAL_CLIPPED_ITEM_AMOUNT = walletItems.Sum(i => GetSavingsAmount(i));
        }

        /// <summary>
        /// Incremental counterpart to SetClippedItemDetails: Add adds one coupon and its amount,
        /// and Remove subtracts them, with no floor at zero. A null item or any other action
        /// changes nothing.
        /// </summary>
        public static void RefreshClippedItemDetails(EECoupon item, WalletItemAction action)
        {
            if (item == null)
                return;

            switch (action)
            {
                case WalletItemAction.Add:
                    TOTAL_CLIPPED_ITEM_COUNT++;
                    TOTAL_CLIPPED_ITEM_AMOUNT = TOTAL_CLIPPED_ITEM_AMOUNT + GetSavingsAmount(item);
                    break;
                case WalletItemAction.Remove:
                    TOTAL_CLIPPED_ITEM_COUNT--;
                    TOTAL_CLIPPED_ITEM_AMOUNT = TOTAL_CLIPPED_ITEM_AMOUNT - GetSavingsAmount(item);
                    break;
            }
        }

        public static double GetSavingsAmount(EECoupon item)
        {
            if (!string.IsNullOrEmpty(item.DiscountProductAmount))
                return Convert.ToDouble(item.DiscountProductAmount) / 100;
            else if (!string.IsNullOrEmpty(item.DiscountProductFixedAmount))
                return Convert.ToDouble(item.DiscountProductFixedAmount) / 100;
            else if (!string.IsNullOrEmpty(item.DiscountBasketAmount))
                return Convert.ToDouble(item.DiscountBasketAmount) / 100;
            else if (!string.IsNullOrEmpty(item.DiscountProductIntervalAmount))
                return Convert.ToDouble(item.DiscountProductIntervalAmount) / 100;
            else
                return 0.00;
        }

        /// <summary>
        /// The bar is hidden only when both totals are exactly zero; one clipped coupon with no
        /// discount amount still shows it.
        /// </summary>
        public static bool ShowSavingsBar()
        {
            if (TOTAL_CLIPPED_ITEM_AMOUNT == 0.00 && TOTAL_CLIPPED_ITEM_COUNT == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Amounts strictly between 0 and 1 are shown in cents, e.g. 0.45 becomes "45.00¢".
        /// Everything else, including 0, is shown in dollars, e.g. 2.5 becomes "$2.50".
        /// </summary>
        public static string GetDisplaySavingsAmount()
        {
            if (TOTAL_CLIPPED_ITEM_AMOUNT > 0 && TOTAL_CLIPPED_ITEM_AMOUNT < 1)
                return string.Format("{0:0.00}", TOTAL_CLIPPED_ITEM_AMOUNT * 100) + "¢";

            return "$" + string.Format("{0:0.00}", TOTAL_CLIPPED_ITEM_AMOUNT);
        }
    }
}
