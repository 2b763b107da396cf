/*
 * Connects the rewards service, a local wallet-points store and the Xamarin.Forms UI, and converts
 * shopping-list and coupon payloads into WalletItemModel rows. RewardsHelper fetches the
 * customer's wallet points and formats them into shared HTTPStrings.Global fields and a
 * WalletPoints result. It saves those points to WalletPointModelDatabase and can read the saved
 * copy back. It also routes promo banner, tile and greeting taps to navigation, MessagingCenter
 * messages or offer activation, sending an analytics event along the way. It loads, unloads and
 * sorts reward offers through EagleEyeServices, where every call is keyed by the wallet id from
 * CustomerInfoHelper. NotifyPropertyChange is a small INotifyPropertyChanged base, and
 * WalletItemModelConverter maps three source shapes onto WalletItemModel, working out category,
 * crossout state and deletability for each item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;
using SELLEZO.Constants;
using SELLEZO.Data;
using SELLEZO.Enums;
using SELLEZO.Localization;
using SELLEZO.Models.Coupons.ShoppingList;
using SELLEZO.Models.EagleEye;
using SELLEZO.Models.MVVMModels;
using SELLEZO.Models.Rewards;
using SELLEZO.Services;
using SELLEZO.Settings;
using SELLEZO.Views;


namespace SELLEZO.Helpers
{
	
	/// <summary>
	/// Only the instance methods use the _isBannerAPIBusy flag, so the activation guard spans only
	/// calls made on the same RewardsHelper object; the offer load and unload methods are static
	/// and hold no state.
	/// </summary>
	public class RewardsHelper
    {
		/// <summary>
		/// Set while an ActivateOffer or ActivateCoupon call is awaiting MainPage.ActivatePromo, so
		/// a repeated tap on the same helper skips a second activation; cleared in each of those
		/// branches' finally blocks.
		/// </summary>
		bool _isBannerAPIBusy = false;
		/// <summary>
		/// Returns formatted point figures and also publishes them into HTTPStrings.Global and the
		/// local wallet-points store; when the service returns null or a zero current balance, the
		/// returned WalletPoints is left unfilled.
		/// </summary>
		public async Task<WalletPoints> GetWalletAccountPoints()
		{
			// The service call sits outside the try below, so an exception from it reaches the
			// caller instead of being logged here.
			EEWalletPoints rewardPoints = await new EagleEyeServices().GetWalletAccountPoints(CustomerInfoHelper.Instance.GetCustomerWalletId());
            WalletPoints pointsResult = new WalletPoints();
            try
            {
                // Only the first result is used. An empty results list or an empty pointsInfo list
                // throws inside the try and is logged, and any fields already assigned keep their
                // values.
                if (rewardPoints != null && rewardPoints.results.FirstOrDefault().balances.current != 0)
                {
					// usable is a whole-number count; for example 12345 becomes "12,345" with N0
					// under an en-US current culture.
					HTTPStrings.Global.MyTotalRewards = String.Format("{0:N0}", rewardPoints.results.FirstOrDefault().balances.usable);
                    // The same usable value is divided by 100 as a decimal and shown with two
                    // decimals: 12345 gives 123.45, formatted as "123.45".
                    HTTPStrings.Global.MyStoreSavings = String.Format("{0:N}", (decimal)rewardPoints.results.FirstOrDefault().balances.usable / 100);
                    HTTPStrings.Global.MYExpiringPoints = String.Format("{0:N0}", rewardPoints.results.FirstOrDefault().pointsInfo[0].points);
                    // The expiry date uses a fixed MM/dd/yyyy pattern with the invariant culture,
                    // so it does not follow the device's date settings.
                    HTTPStrings.Global.MYPointsExpiration = rewardPoints.results.FirstOrDefault().pointsInfo[0].validTo.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                    pointsResult.TotalPoints = HTTPStrings.Global.MyTotalRewards;
                    pointsResult.SavingsStore = HTTPStrings.Global.MyStoreSavings;
                    pointsResult.ExpiringPoints = HTTPStrings.Global.MYExpiringPoints;
                    pointsResult.PointsExpiryDate = HTTPStrings.Global.MYPointsExpiration;
                }
                // Runs on both paths, so the store is rewritten even when the balance check failed
                // and pointsResult holds only its defaults.
                RefreshWallettAccountPoints(pointsResult);
            }
            catch (Exception ex1)
            {
                ErrorHelper.LoggingError(ex1, "", "", "", "GetWalletAccountPoints", false);
            }

            return pointsResult;
		}
        /// <summary>
        /// Saves one WalletPointModel row built from the given points, with any "$" removed from
        /// both savings strings.
        /// </summary>
        void RefreshWallettAccountPoints(WalletPoints walletPoints)
        {
            try
            {
                var point = new List<WalletPointModel>
                    {
                                new WalletPointModel
                                {
                                    // Replace is called on SavingsCPG and SavingsStore without a
                                    // null check; a null value throws into the catch below and
                                    // nothing is saved.
                                    SavingsCPG = walletPoints.SavingsCPG.Replace("$",""),
                                    SavingsStore = walletPoints.SavingsStore.Replace("$",""),
                                    TotalPoints = walletPoints.TotalPoints,
                                    ExpiringPoints = walletPoints.ExpiringPoints,
                                    ExpiryDate = walletPoints.PointsExpiryDate
                                }
                    };

                // The returned task is not awaited: this method returns before the write finishes,
                // and only exceptions thrown synchronously by RefreshWalletPoints reach this
                // catch.
                WalletPointModelDatabase.RefreshWalletPoints(point).ConfigureAwait(false);
            }
            catch (Exception ex1)
            {
                ErrorHelper.LoggingError(ex1, "", "", "", "RefreshWallettAccountPoints", false);
            }
        }
        /// <summary>
        /// Reads the saved wallet-points row back into a WalletPoints; with no row, or on an
        /// exception, it returns a new, unfilled WalletPoints rather than null.
        /// </summary>
        public async Task<WalletPoints> GetWalletPointsFromDatabase()
        {
            WalletPoints _point = new WalletPoints();
            try
            {
                var result = await WalletPointModelDatabase.GetWalletPointsAsync();
                if (result != null)
                {
                    _point.SavingsStore = result.SavingsStore;
                    _point.SavingsCPG = result.SavingsCPG;
                    _point.TotalPoints = result.TotalPoints;
                    _point.ExpiringPoints = result.ExpiringPoints;
                    // The stored ExpiryDate maps back to PointsExpiryDate, mirroring the field
                    // mapping used when saving.
                    _point.PointsExpiryDate = result.ExpiryDate;
                }

                return _point;
            }
            catch (Exception ex1)
            {
                ErrorHelper.LoggingError(ex1, "", "", "", "GetWalletPointsFromDatabase", false);
                return _point;
            }
        }
        /// <summary>
        /// Handles a tap on a promo item. It reads the item's first action pair, or the second one
        /// when isAction2 is set, and chooses an analytics event name from source. It then runs the
        /// branch whose name matches the action description, ignoring case. A description that
        /// matches no branch does nothing, and a null description returns before any analytics is
        /// sent.
        /// </summary>
        public async Task ExecutePromoAction(PromoBanner promoItem,string source, bool isAction2 = false)
		{
            string eventName = "";
            string eventAction = String.Empty;
            string eventCategory = String.Empty;
            // val picks the branch below and actionVal is its argument, such as a URL, list
            // starter id or recipe id.
            string val = isAction2 ? promoItem.ActionDescription2 : promoItem.ActionDescription;
            string actionVal = isAction2 ? promoItem.ActionValue2 : promoItem.ActionValue;
            if (val == null)
                return;
            // An unrecognised source leaves eventName and eventAction empty; the branches below
            // still pass them to SendAnalytics.
            if (source.Equals("PromoBanner", StringComparison.InvariantCultureIgnoreCase))
            {
                eventName = FirebaseEvent.rewards_carouselitem.ToString();
            }
            else if (source.Equals("PromoTile", StringComparison.InvariantCultureIgnoreCase))
            {
                eventName = FirebaseEvent.rewards_tileitem.ToString();
                // Tiles and greetings report their Rank as the event action; banners send an empty
                // action.
                eventAction = promoItem.Rank.ToString();
            }
            else if (source.Equals("Greeting", StringComparison.InvariantCultureIgnoreCase))
            {
                // The greeting variant is decided from ActionDescription even when isAction2
                // selected ActionDescription2 as val; any value other than "greeting1" counts as
                // greeting 2.
                eventName = (promoItem.ActionDescription?.ToLower() == "greeting1") ? FirebaseEvent.rewards_greeting1.ToString() : FirebaseEvent.rewards_greeting2.ToString();
                eventAction = promoItem.Rank.ToString();
                
            }
            if (val.Equals("URL", StringComparison.InvariantCultureIgnoreCase))
            {
                // Only values starting with "http" in any case are opened, which admits both http
                // and https; other values are ignored and send no analytics.
                if (!String.IsNullOrEmpty(actionVal) && actionVal.ToLower().StartsWith("http"))
                {
                    // AppWebViewPopupCount rises on every accepted URL tap, while
                    // URLViewPopupCount gates the push: the web view is pushed only while that
                    // count is below 1, and this method never lowers it.
                    HTTPStrings.AppWebViewPopupCount++;
                    FirebaseEventHelper.SendAnalytics(eventName, val, eventAction, promoItem?.TileDescription);
                    if (HTTPStrings.URLViewPopupCount < 1)
                    {
                        HTTPStrings.URLViewPopupCount++;
                        await Application.Current.MainPage.Navigation.PushModalAsync(new AppWebView(actionVal));
                    }
                }
            }
            else if (val.Equals("MysteryBonus", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    // This branch and most later ones send a "View_Page_Main" message with the
                    // target view as its argument and leave the navigation itself to the
                    // subscriber; analytics is sent only if Send returns without throwing.
                    MessagingCenter.Send(this, "View_Page_Main", "View_MysteryBonus_Main");
                    FirebaseEventHelper.SendAnalytics(eventName, val, eventAction, promoItem?.TileDescription);
                }
                catch (Exception ex1)
                {
                    // These branch handlers pass a title, a message and true as the last argument,
                    // whereas the data methods of this class pass empty strings and false.
                    ErrorHelper.LoggingError(ex1, "An error occured", "Failed to show Mystery Bonus.", source+": "+promoItem?.ActionValue, "ExecutePromoAction", true);
                }
            }
            else if (val.Equals("ListStarter", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    // The list starter and recipe branches need the current MainPage to be a
                    // MainPage; otherwise they skip navigation but still send analytics.
                    if (Application.Current.MainPage != null && Application.Current.MainPage is MainPage)
                    {
                        var context = ((MainPage)Application.Current.MainPage).ListOrganiserContext();
                        if (!string.IsNullOrEmpty(actionVal))
                        {
                            // GotoListStarter is started but not awaited, so exceptions it raises
                            // after its first await do not reach this catch. A null or empty
                            // actionVal becomes "", so it never receives null.
                            context.GotoListStarter(actionVal, false).ConfigureAwait(false);
                        }
                        else
                        {
                            context.GotoListStarter("", false).ConfigureAwait(false);
                        }
                    }
                    FirebaseEventHelper.SendAnalytics(eventName, val, eventAction, promoItem?.TileDescription);
                    
                }
                catch (Exception ex1)
                {
                    ErrorHelper.LoggingError(ex1, "An error occured", "Failed to show List Starter.", source + ": " + promoItem?.ActionValue, "ExecutePromoAction", true);
                }
            }
            else if (val.Equals("Fuel", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    MessagingCenter.Send(this, "View_Page_Main", "View_Fuel_Main");
                    FirebaseEventHelper.SendAnalytics(eventName, val, eventAction, promoItem?.TileDescription);
                }
                catch (Exception ex1)
                {
                    ErrorHelper.LoggingError(ex1, "An error occured", "Failed to show Fuel.", source + ": " + promoItem?.ActionValue, "ExecutePromoAction", true);
                }
            }
            else if (val.Equals("Coupon", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    // Coupons use a separate "ViewCoupons_Main" message, with "All" as its
                    // argument, instead of "View_Page_Main".
                    MessagingCenter.Send(this, "ViewCoupons_Main", "All");
                    FirebaseEventHelper.SendAnalytics(eventName, val, eventAction, promoItem?.TileDescription);
                }
                catch (Exception ex1)
                {
                    ErrorHelper.LoggingError(ex1, "An error occured", "Failed to show Coupons.", source + ": " + promoItem?.ActionValue, "ExecutePromoAction", true);
                }
            }
            else if (val.Equals("WeeklyAd", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    MessagingCenter.Send(this, "View_Page_Main", "View_WeeklyAd_Main");
                    FirebaseEventHelper.SendAnalytics(eventName, val, eventAction, promoItem?.TileDescription);
                }
                catch (Exception ex1)
                {
                    ErrorHelper.LoggingError(ex1, "An error occured", "Failed to show WeeklyAd.", source + ": " + promoItem?.ActionValue, "ExecutePromoAction", true);
                }
            }
            else if (val.Equals("ForYou", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    MessagingCenter.Send(this, "View_Page_Main", "View_ForYou_Main");
                    FirebaseEventHelper.SendAnalytics(eventName, val, eventAction, promoItem?.TileDescription);
                }
                catch (Exception ex1)
                {
                    ErrorHelper.LoggingError(ex1, "An error occured", "Failed to show For You items.", source + ": " + promoItem?.ActionValue, "ExecutePromoAction", true);
                }
            }
            else if (val.Equals("WalletPages", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    MessagingCenter.Send(this, "View_Page_Main", "ViewWallet_Main");
                    FirebaseEventHelper.SendAnalytics(eventName, val, eventAction, promoItem?.TileDescription);
                }
                catch (Exception ex1)
                {
                    ErrorHelper.LoggingError(ex1, "An error occured", "Failed to show Wallet Page.", source + ": " + promoItem?.ActionValue, "ExecutePromoAction", true);
                }
            }
            else if (val.Equals("ViewClippedSavings", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    MessagingCenter.Send(this, "View_Page_Main", "View_ClippedSavings");
                    FirebaseEventHelper.SendAnalytics(eventName, val, eventAction, promoItem?.TileDescription);
                }
                catch (Exception ex1)
                {
                    ErrorHelper.LoggingError(ex1, "An error occured", "Failed to show Clipped Savings View.", source + ": " + promoItem?.ActionValue, "ExecutePromoAction", true);
                }
            }
            else if (val.Equals("ChangePin", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    MessagingCenter.Send(this, "View_Page_Main", "View_PinChange");
                    FirebaseEventHelper.SendAnalytics(eventName, val, eventAction, promoItem?.TileDescription);
                }
                catch (Exception ex1)
                {
                    ErrorHelper.LoggingError(ex1, "An error occured", "Failed to show Pin Change View.", source + ": " + promoItem?.ActionValue, "ExecutePromoAction", true);
                }
            }
            else if (val.Equals("ChangePassword", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    MessagingCenter.Send(this, "View_Page_Main", "View_PasswordChange");
                    FirebaseEventHelper.SendAnalytics(eventName, val, eventAction, promoItem?.TileDescription);
                }
                catch (Exception ex1)
                {
                    ErrorHelper.LoggingError(ex1, "An error occured", "Failed to show Password Change View.", source + ": " + promoItem?.ActionValue, "ExecutePromoAction", true);
                }
            }
            else if (val.Equals("PointsHistory", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    MessagingCenter.Send(this, "View_Page_Main", "View_PointsHistory");
                    FirebaseEventHelper.SendAnalytics(eventName, val, eventAction, promoItem?.TileDescription);
                }
                catch (Exception ex1)
                {
                    ErrorHelper.LoggingError(ex1, "An error occured", "Failed to show Points History View.", source + ": " + promoItem?.ActionValue, "ExecutePromoAction", true);
                }
            }
            else if (val.Equals("StoreLocator", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    // The location flag and the ChangeStore source are set before the store page
                    // is pushed, and they are set even when the push is skipped.
                    ApplicationSettings.IslocationservicePage = true;
                    FirebaseEventHelper.SendAnalytics(eventName, val, eventAction, promoItem?.TileDescription);
                    HTTPStrings.ChangeStore = ChangeStoreFrom.PromoBanner;
                    // PromoTileSelectStoreCount works like URLViewPopupCount: SelectStorePage is
                    // pushed only while the count is below 1, and this method only ever raises it.
                    if (HTTPStrings.PromoTileSelectStoreCount < 1)
                    {
                        HTTPStrings.PromoTileSelectStoreCount++;
                        await Application.Current.MainPage.Navigation.PushModalAsync(new SelectStorePage(true));
                    }
                }
                catch (Exception ex1)
                {
                    ErrorHelper.LoggingError(ex1, "An error occured", "Failed to show Store Locator Page.", source + ": " + promoItem?.ActionValue, "ExecutePromoAction", true);
                }
            }
            else if (val.Equals("HelpPages", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    MessagingCenter.Send(this, "View_Page_Main", "View_HelpPage");
                    FirebaseEventHelper.SendAnalytics(eventName, val, eventAction, promoItem?.TileDescription);
                }
                catch (Exception ex1)
                {
                    ErrorHelper.LoggingError(ex1, "An error occured", "Failed to show Help View.", source + ": " + promoItem?.ActionValue, "ExecutePromoAction", true);
                }
            }
            else if (val.Equals("ActivateOffer", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    // The check and set happen before the first await, so a second call made while
                    // ActivatePromo is pending finds the flag set and skips the activation.
                    if (!_isBannerAPIBusy)
                    {
                        _isBannerAPIBusy = true;
                        FirebaseEventHelper.SendAnalytics(eventName, val, eventAction, promoItem?.TileDescription);
                        if (Application.Current.MainPage != null && Application.Current.MainPage is MainPage)
                        {
                            await ((MainPage)Application.Current.MainPage).ActivatePromo(promoItem);
                        }
                    }
                }
                catch (Exception ex1)
                {
                    ErrorHelper.LoggingError(ex1, TranslateExtension.ProvideValue("HomePageErrorMessage3"), "Error in adding item to Wallet.", source + ": " + promoItem?.ActionValue, "ExecutePromoAction", true);
                }
                finally
                {
                    // Resetting in finally keeps a failed activation from blocking later taps; a
                    // call that skipped because the flag was set also runs this reset.
                    _isBannerAPIBusy = false;
                }
            }
            else if (val.Equals("ActivateCoupon", StringComparison.InvariantCultureIgnoreCase))
            {
                // Same guarded activation as ActivateOffer, but without sending analytics.
                try
                {
                    if (!_isBannerAPIBusy)
                    {
                        _isBannerAPIBusy = true;
                        if (Application.Current.MainPage != null && Application.Current.MainPage is MainPage)
                        {
                            await ((MainPage)Application.Current.MainPage).ActivatePromo(promoItem);
                        }
                    }
                }
                catch (Exception ex1)
                {
                    ErrorHelper.LoggingError(ex1, TranslateExtension.ProvideValue("HomePageErrorMessage3"), "Error in adding item to Wallet.", source + ": " + promoItem?.ActionValue, "ExecutePromoAction", true);
                }
                finally
                {
                    _isBannerAPIBusy = false;
                }
            }

            else if (val.Equals("ShoppingList", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    MessagingCenter.Send(this, "View_Page_Main", "ViewShoppingList_Main");
                    FirebaseEventHelper.SendAnalytics(eventName, val, eventAction, promoItem?.TileDescription);
                }
                catch (Exception ex1)
                {
                    ErrorHelper.LoggingError(ex1, "An error occured", "Failed to show Shopping List Page.", source + ": " + promoItem?.ActionValue, "ExecutePromoAction", true);
                }
            }
            else if (val.Equals("Recipes", StringComparison.InvariantCultureIgnoreCase))
            {
                try
                {
                    if (Application.Current.MainPage != null && Application.Current.MainPage is MainPage)
                    {
                        var context = ((MainPage)Application.Current.MainPage).HomeContext();
                        if (!string.IsNullOrEmpty(actionVal))
                        {
                            // The recipe id is passed through
                            // ApplicationSettings.RecipeIdFromIntent and set before GotoRecipe is
                            // called, since that call takes no id; with no id, the all-recipes
                            // command runs instead.
                            ApplicationSettings.RecipeIdFromIntent = actionVal;
                            context.GotoRecipe().ConfigureAwait(false);
                        }
                        else
                        {
                            context.OnTapSeeAllRecipes.Execute(null);
                        }
                    }
                    FirebaseEventHelper.SendAnalytics(eventName, val, eventAction, promoItem?.TileDescription);
                }
                catch (Exception ex1)
                {
                    ErrorHelper.LoggingError(ex1, "An error occured", "Failed to show Shopping List Page.", source + ": " + promoItem?.ActionValue, "ExecutePromoAction", true);
                }
            }
        }

        /// <summary>
        /// Loads an offer into the customer's wallet and picks the service call by the identifiers
        /// the coupon carries: a recommendation and catalogue guid pair first, then an AccountID,
        /// then the plain CouponID. Returns null when the chosen call returns null or when anything
        /// throws, including a null coupon.
        /// </summary>
        public static async Task<EEWalletCoupon> ActivateRewardOffer(EECoupon coupon)
        {
            try
            {
                var customerWalletID = CustomerInfoHelper.Instance.GetCustomerWalletId();
                // Both guids must be non-empty for the recommendation path; a coupon with only one
                // of them falls through to the AccountID check.
                if (!string.IsNullOrEmpty(coupon.RecommendationGuid) && !string.IsNullOrEmpty(coupon.CatalogueGuid))
                {
                    var result = await new EagleEyeServices().LoadRecommendation(customerWalletID, coupon.RecommendationGuid, coupon.CatalogueGuid);

                    if (result != null)
                    {
                        return result;
                    }

                }
                else if (!string.IsNullOrEmpty(coupon.AccountID))
                {
                    var result = await new EagleEyeServices().ReLoadWallet(customerWalletID, coupon.AccountID);

                    if (result != null)
                    {
                        return result;
                    }
                }
                else
                {
                    // Last path: load by CouponID, passing null as the third argument.
                    var result = await new EagleEyeServices().LoadWallet(customerWalletID, coupon.CouponID, null);

                    if (result != null)
                    {
                        return result;
                    }
                }

                return null;
            }
            catch (Exception ex1)
            {
                ErrorHelper.LoggingError(ex1, "", "", "", "ActivateRewardOffer", false);
                return null;
            }
        }
        /// <summary>
        /// Unloads the offer identified by coupon.AccountID from the customer's wallet and returns
        /// the service result, null included. Unlike ActivateRewardOffer it has no try, so a null
        /// coupon or a service exception propagates to the caller.
        /// </summary>
        public static async Task<EEWalletCoupon> DeactivateRewardOffer(EECoupon coupon)
		{
			string EEWALLETID = CustomerInfoHelper.Instance.GetCustomerWalletId();
            EEWalletCoupon result = await new EagleEyeServices().UnLoadWallet(EEWALLETID, coupon.AccountID);

            if (result != null)
            {
                return result;
            }
            return null;
        }
        /// <summary>
        /// Fetches the customer's offers by calling GetAllRewards with 0 and 100, and sorts each
        /// offer into at most one of three lists. The lists are assigned even after an exception,
        /// so callers get non-null lists holding whatever was sorted before the failure.
        /// </summary>
        public async Task<RewardsOffers> GetRewardOffers()
		{
			RewardsOffers rewardOffer = new RewardsOffers();
			List<RewardsOffer> MBOs = new List<RewardsOffer>();
			List<RewardsOffer> Boosters = new List<RewardsOffer>();
			List<RewardsOffer> DealOfTheWeek = new List<RewardsOffer>();

			try
			{
				EEAllOffers result = await new EagleEyeServices().GetAllRewards(CustomerInfoHelper.Instance.GetCustomerWalletId(),0,100);
                // A null result or a null coupon list leaves all three lists empty.
                if (result?.coupons != null)
                {
					foreach (EECoupon offer in result.coupons)
					{
						
						RewardsOffer _offer = new RewardsOffer();
                        _offer.Reward = offer;
						// Order matters: the deal-of-the-week flag wins over coupon type and
						// status, so such offers are kept whether or not they are used or expired.
						if (offer.DealOfTheWeek)
						{
							DealOfTheWeek.Add(_offer);
						}
						else if (offer.CouponType == "MBO")
						{
							// DateTime.Compare includes the time of day and compares against
							// midnight today: an end date of today at 00:00 or later is kept,
							// while yesterday at 23:59 gives a negative result and the MBO is
							// dropped.
							int result2 = DateTime.Compare(offer.CouponEndDate, DateTime.Today);
							if (result2 >= 0)
							{

								// IsActive is true only when State is "LOADED" in any case; a null
								// State gives false.
								_offer.IsActive = (offer.State?.ToUpper() == "LOADED" ? true : false);
								MBOs.Add(_offer);
							}
						}
						else if (offer.Status?.ToUpper() != "USED")
						{
							// Every other offer is kept unless its Status is "USED" in any case,
							// and a null Status keeps it. Boosters record the same loaded state in
							// IsLoaded rather than in IsActive.
							_offer.IsLoaded = (!string.IsNullOrEmpty(offer.State) && offer.State.ToUpper() == "LOADED" ? true : false);
							Boosters.Add(_offer);
						}
					}
				}
                
			}
			catch (Exception ex1)
			{
				ErrorHelper.LoggingError(ex1, "", "", "", "GetRewardOffers", false);
			}
			rewardOffer.MBOs = MBOs;
			rewardOffer.Boosters = Boosters;
			rewardOffer.DealOfTheWeek = DealOfTheWeek;
			return rewardOffer;
		}
	}

    /// <summary>
    /// Base for bindable models: NotifyPropertyChanged raises PropertyChanged with the calling
    /// member's name, which CallerMemberName fills in, so a property setter can call it without
    /// arguments.
    /// </summary>
    public class NotifyPropertyChange : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // With no subscribers the event field is null and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
    /// <summary>
    /// Declared abstract, so it cannot be instantiated; it offers only static conversions into
    /// WalletItemModel.
    /// </summary>
    public abstract class WalletItemModelConverter
    {
       
        /// <summary>
        /// Turns each shopping-list item into a WalletItemModel marked Activated, keeping input
        /// order. Offer items take their fields from item.offer, and other items use their own id
        /// and name with an "Uncategorized" category. A null shoppingListResult or items list
        /// throws.
        /// </summary>
        public static List<WalletItemModel> ToWalletItemsList(ShoppingListModel.RootObject shopplist)
        {
            string OfferId = "";
            string OfferCode = "";
            string BrandName = "";
            string OfferImage = "";
            string ExpiryDate = "";
            string OfferType = "";
            string OfferSummary = "";
            string OfferDescription = "";
            string OfferDisclaimer = "";
            string Category = "";
            bool Deleteable = false;
            string CouponSource = "";
            string ItemID = "";
            string Crossout = "" ;
            string ParentID = "";
            string ItemQty = "";
            List<WalletItemModel> list = new List<WalletItemModel>();
            foreach (var item in shopplist.shoppingListResult.items)
            {
                if (item.offer != null && item.offer.offerId != null)
                {
                    // offerImage2 is preferred and offerImage1 is the fallback; offerImage itself
                    // is read without a null check.
                    if (item.offer.offerImage.offerImage2 != null)
                    {
                        OfferImage = item.offer.offerImage.offerImage2;
                    }
                    else
                    {
                        OfferImage = item.offer.offerImage.offerImage1;
                    }
                    ExpiryDate = item.offer.offerExpiryDate;
                    // offerConditions and hierarchy are also read without null checks.
                    OfferType = item.offer.offerConditions.offerType;
                    BrandName = item.offer.brandName;
                    OfferSummary = item.offer.offerSummary;
                    OfferDescription = item.offer.offerDescription;
                    OfferDisclaimer = item.offer.offerDisclaimer;
                    Category = item.offer.hierarchy.categoryLevel1;
                    OfferId = item.offer.offerId;
                    OfferCode = item.offer.offerCode;
                    ItemID = item.itemId;
                    ParentID = item.parent;
                }
                else
                {

                    // Non-offer items reuse itemId as the OfferId and take their type from the
                    // custom source; OfferImage, dates and descriptions keep the empty values set
                    // at the end of the previous pass.
                    OfferId = item.itemId;
                    ItemID = item.itemId;
                    ParentID = item.parent;
                    BrandName = item.itemName;
                    OfferType = item.customAttributes?.source;
                    Category = "Uncategorized";
                }

                // Non-offer items already hold "Uncategorized", so the category fallback below
                // affects only offer items whose hierarchy category is empty; an offer's own
                // category always wins.
                if (item.customAttributes != null)
                {
                    Crossout = item.customAttributes.crossout;
                    if (string.IsNullOrEmpty(Category))
                    {
                        Category = item.customAttributes.categoryLevel1;
                    }
                }

                // An item with a crossout value whose category reads "crossout" moves to
                // "Complete": Crossout "true" with Category "CrossOut" gives "Complete", while
                // Category "Dairy" stays as it is.
                if (!string.IsNullOrEmpty(Crossout) && string.Equals(Category, "crossout", StringComparison.CurrentCultureIgnoreCase))
                {
                    Category = "Complete";
                }
                CouponSource = item.customAttributes?.source ?? "";
                // Only a source of exactly "RIQ", compared case-sensitively, makes the item
                // non-deletable; an empty, whitespace or any other source keeps it deletable.
                Deleteable = string.IsNullOrWhiteSpace(CouponSource) ? true : (CouponSource.Equals("RIQ") ? false : true);
                ItemQty = item.itemQuantity;
                // Category falls back to "Uncategorized" only when it is null, which happens when
                // the hierarchy or the custom attributes supplied null; an empty string is kept.
                list.Add( new WalletItemModel
                {
                    ItemName = BrandName,
                    Activated = true,
                    OfferType = OfferType,
                    OfferImage = OfferImage,
                    OfferSummary = OfferSummary,
                    SaleDescription = OfferDescription,
                    Category = Category ?? "Uncategorized",
                    OfferId = OfferId,
                    OfferCode = OfferCode,
                    Disclaimer = OfferDisclaimer,
                    Deleteable = Deleteable,
                    CouponSource = CouponSource,
                    ItemID = ItemID,
                    Crossout = Crossout,
                    ExpiryDate = ExpiryDate,
                    ParentID = ParentID,
                    ItemQuantity = ItemQty

                });
                // Every local is reset after each item, so values from one item, such as an
                // offer's image or expiry, never carry into the next, above all into non-offer
                // items that do not assign them.
                OfferImage = "";
                ExpiryDate = "";
                OfferType = "";
                BrandName = "";
                OfferSummary = "";
                OfferDescription = "";
                OfferDisclaimer = "";
                Category = "";
                OfferId = "";
                OfferCode = "";
                ItemID = "";
                ParentID = "";
                Crossout = "";
                CouponSource = "";
                Deleteable = false;
                ItemQty = "";
            }
            return list;
        }
        /// <summary>
        /// Maps a newly created shopping-list item onto a WalletItemModel under the current savings
        /// wallet id. The ?. operators let a null item produce a model with empty fields, and
        /// ExpiryDate uses the current culture's short date format or stays null when there is no
        /// expiry.
        /// </summary>
        public static WalletItemModel ToSavingsWalletItem(CreateItemInShoppingList item)
        {
            WalletItemModel walletItem = new WalletItemModel
            {
                ItemName = item?.name,
                OfferImage = item?.offerImage,
                OfferSummary = item?.offerSummary,
                SaleDescription = item?.saleDescription,
                Category = item?.category,
                OfferCode = item?.offerCode,
                ItemID = item?.itemId,
                Crossout = item?.crossout,
                ExpiryDate = item?.expiry?.ToShortDateString(),
                CouponSource = item?.source,
                Disclaimer = item?.disclaimer,
                ItemQuantity = Convert.ToString(item?.quantity),
                OfferId = item?.offerId,
                ParentID = SavingsHelper.GetWalletID()
            };
            return walletItem;
        }
        /// <summary>
        /// Maps a coupon onto a WalletItemModel, using couponId as both OfferId and ItemID and
        /// "RIQ" as the source, the value that ToWalletItemsList treats as non-deletable. item must
        /// be non-null, because couponId is read before any ?. check.
        /// </summary>
        public static WalletItemModel ToCouponsWalletItem(CouponsModel.Coupon item)
        {
            string itemid = item.couponId;
            return new WalletItemModel
            {
                ItemName = item?.title,
                OfferImage = item?.imageURL2,
                OfferSummary = item?.message,
                SaleDescription = item?.title,
                OfferId = itemid,
                OfferCode = "",
                Disclaimer = item?.disclaimer,
                CouponSource = "RIQ",
                ItemID = itemid,
                Crossout = "",
                ExpiryDate = item?.expires.ToShortDateString(),
                ParentID = SavingsHelper.GetWalletID(),
                ItemQuantity = item?.quantity
            };
        }
      
    }
}
