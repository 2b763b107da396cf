/*
 * Turns app events, given either as FirebaseEvent values or as their string names, into named
 * analytics events with a string-to-string parameter dictionary, and hands each one to
 * AppLogging.SendAnalytics. All three overloads work the same way: the event's string form picks a
 * case, that case may rename the event or choose a description, and the description is stored as a
 * parameter keyed by the event name. Customer identifiers come from CustomerInfoHelper.Instance at
 * the moment of the call. The first two overloads send only the events they recognise, while the
 * third sends every event and adds a description only when one is known or supplied.
 */
using System.Collections.Generic;
using System;
using SELLEZO.Services;
using SELLEZO.Models;
using Xamarin.Forms;
using SELLEZO.Settings;

namespace SELLEZO.Helpers
{
    /// <summary>
    /// Keeps no state; each call builds or extends one parameter set and sends at most one event.
    /// </summary>
    public static class FirebaseEventHelper
    {
        /// <summary>
        /// String-keyed overload for rewards screen items. eventId is compared with the names of
        /// six FirebaseEvent values, and any other id, including null, sends nothing. rank is
        /// always sent, tileDesc is sent only for tile items, and eventDesc is stored under the
        /// event id itself.
        /// </summary>
        public static void SendAnalytics(string eventId, string eventDesc, string rank, string tileDesc = "")
        {
            // Each comparison turns a FirebaseEvent value into its string form and compares it
            // with == as exact, case-sensitive text.
            if (eventId == FirebaseEvent.rewards_carouselitem.ToString() ||
                eventId == FirebaseEvent.rewards_tileitem.ToString() ||
                eventId == FirebaseEvent.rewards_greeting1.ToString() ||
                eventId == FirebaseEvent.rewards_greeting2.ToString() ||
                eventId == FirebaseEvent.rewards_DOTW_WeeklyAd.ToString() ||
                eventId == FirebaseEvent.rewards_dotw.ToString()
                )
            {
                // The event id also serves as a parameter key that holds eventDesc. It sits beside
                // the customer's CRC number, member id and store id, the build number from the
                // platform IAppVersionAndBuild service, and the local time formatted in the
                // current culture. These fixed keys differ from the six accepted ids, so the
                // initializer's Add calls cannot collide.
                var parameters = new Dictionary<string, string>
                {
                    { eventId, eventDesc },
                    { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                    { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                    { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() },
                    { "StoreRelease_ID", DependencyService.Get<IAppVersionAndBuild>().GetBuildNumber().ToString() },
                    { "TodayDate_ID", DateTime.Now.ToString() },
                    { "Rank", rank}
                };
                // Only tile items carry a description; for the other five events tileDesc is
                // ignored even when it is passed.
                if (eventId == FirebaseEvent.rewards_tileitem.ToString())
                {
                    parameters.Add("TileDescription", tileDesc);
                }
                AppLogging.SendAnalytics(eventId, parameters);
            }

        }

        /// <summary>
        /// Enum-keyed overload that sends the caller's own dictionary. Most cases add one entry,
        /// keyed by the event name, that holds a fixed description. Because Add is called on the
        /// caller's object, the caller's dictionary is changed, and passing one that already holds
        /// that key throws ArgumentException. Events with no case fall through the switch and are
        /// not sent.
        /// </summary>
        public static void SendAnalytics(FirebaseEvent eventId, IDictionary<string, string> dictionary)
        {
            // The switch matches the value's string form, so renaming a FirebaseEvent member
            // without updating its case label quietly stops that event from being sent.
            var event_id = eventId.ToString();
            switch (event_id)
            {
                // This case, Nowallet, ErrorclippedsavingsAPI and UPDATENOTAVAILABLE replace the
                // event name with a readable sentence and add no entry, so the dictionary is sent
                // exactly as passed in.
                case "Newwallet":
                    event_id = "New wallet ID for the user.";
                    AppLogging.SendAnalytics(event_id, dictionary);
                    break;
                case "Nowallet":
                    event_id = "No wallet ID for the user.";
                    AppLogging.SendAnalytics(event_id, dictionary);
                    break;
                // From here on, most cases add the description under the unchanged event name. For
                // example, recipes_rate sends {"recipes_rate": "User rates a recipe"} together
                // with whatever the caller supplied.
                case "is_first_session":
                    dictionary.Add(event_id, "User first session (install)");
                    AppLogging.SendAnalytics(event_id, dictionary);
                    break;
                case "rewards_cotw":
                    dictionary.Add(event_id, "Activating Coupon of the Week");
                    AppLogging.SendAnalytics(event_id, dictionary);
                    break;
                case "home_promotiles":
                    dictionary.Add(event_id, "User Clicked on Promo Tiles");
                    AppLogging.SendAnalytics(event_id, dictionary);
                    break;
                case "recipes_favorite":
                    dictionary.Add(event_id, "User favorites any recipe");
                    AppLogging.SendAnalytics(event_id, dictionary);
                    break;
                case "recipes_rate":
                    dictionary.Add(event_id, "User rates a recipe");
                    AppLogging.SendAnalytics(event_id, dictionary);
                    break;
                case "recipes_addtolist":
                    dictionary.Add(event_id, "User taps the Add to shopping list button on a recipe");
                    AppLogging.SendAnalytics(event_id, dictionary);
                    break;
                case "recipes_print":
                    dictionary.Add(event_id, "User taps the print button on a recipe");
                    AppLogging.SendAnalytics(event_id, dictionary);
                    break;
                case "recipes_share":
                    dictionary.Add(event_id, "User taps the share button on a recipe");
                    AppLogging.SendAnalytics(event_id, dictionary);
                    break;
                //savings tab
                case "Clippedsavings_DetailsCommand":
                    dictionary.Add(event_id, "Open clipped savings items");
                    AppLogging.SendAnalytics(event_id, dictionary);
                    break;
                case "ErrorclippedsavingsAPI":
                    event_id = "Error on fetching clipped savings from API";
                    AppLogging.SendAnalytics(event_id, dictionary);
                    break;
                case "recipes_carousel":
                    dictionary.Add(event_id, "User taps a category from the Recipes carousel");
                    AppLogging.SendAnalytics(event_id, dictionary);
                    break;
                case "recipes_recipedetail":
                    dictionary.Add(event_id, "User opens any recipe");
                    AppLogging.SendAnalytics(event_id, dictionary);
                    break;
                // Both update outcomes are reported under the same name, OnSuccess, and only the
                // description entry tells flexible from immediate. A dictionary that already holds
                // an OnSuccess key throws here.
                case "OnSuccessFlexibleUpdate":
                    event_id = "OnSuccess";
                    dictionary.Add(event_id, "Prompt For Flexible Update");
                    AppLogging.SendAnalytics(event_id, dictionary);
                    break;
                case "OnSuccessImmediateUpdate":
                    event_id = "OnSuccess";
                    dictionary.Add(event_id, "Prompt For Immediate Update");
                    AppLogging.SendAnalytics(event_id, dictionary);
                    break;
                case "UPDATENOTAVAILABLE":
                    event_id = "UPDATE NOT AVAILABLE";
                    AppLogging.SendAnalytics(event_id, dictionary);
                    break;
                // Shopping list events pass straight through, with no rename and no added entry.
                case "SL_ItemSearch":
                case "SL_ScreenView":
                case "SL_AddList":
                case "SL_DeleteList":
                case "SL_UpdateList":
                case "SL_ProductUpdate":
                case "SL_GenericCategoryChange":
                case "SL_ItemQuantityChanged":
                case "SL_AddNote":
                case "SL_ProductRemoved":
                case "SL_AddFavorite":
                case "SL_AddItem":
                case "SL_GenericFAB":
                case "SL_Favorite_HideImages_Toggle":
                case "SL_GenericSearch":
                case "SL_SearchItemSelection":
                case "SL_HideCheckedItems_Toggle":
                case "SL_HideImages_Toggle":
                    AppLogging.SendAnalytics(event_id, dictionary);
                    break;
            }
        }

        /// <summary>
        /// For every event that has a case, this overload sets the description here and overrides
        /// any eventDesc the caller passed; for any other event the caller's eventDesc is kept.
        /// Unlike the other overloads it sends every event, with or without a description.
        /// </summary>
        public static void SendAnalytics(FirebaseEvent eventId, string eventDesc = "")
        {
            // A case may change event_id, and the changed name then serves as both the event name
            // and the description key.
            var event_id = eventId.ToString();
            switch (event_id)
            {
                case "findstore_locationservices":
                    eventDesc = "Asking User to accept location permissions";
                    break;
                case "ExistPhone":
                    eventDesc = "Mobile number already exists";
                    break;
                case "ExistPhone_Invalid":
                    eventDesc = "invalid mobile number";
                    break;
                case "ExistPhone_Valid":
                    eventDesc = "Valid mobile number";
                    break;
                case "LoginUserPhone":
                    eventDesc = "issue in Phone number";
                    break;
                case "LoginPhone_existing":
                    eventDesc = "user entered Phone number and continue with login";
                    break;
                case "LoginPhone_new":
                    eventDesc = "user entered Phone number which doesnot exist";
                    break;
                case "LoginPhone_InvalidNo":
                    eventDesc = "user entered invalid phone";
                    break;
                case "LoginEmail_new":
                    eventDesc = "user entered Email which doesnot exist";
                    break;
                case "LoginEmail_existing":
                    eventDesc = "user entered Email which exist";
                    break;
                case "help_faqs_seeall":
                    eventDesc = "user selected see all";
                    break;
                case "help_callnow":
                    eventDesc = "User selected help-call now";
                    break;
                case "profile_pointshistory":
                    eventDesc = "Points History Page Clicked";
                    break;
                case "profile_logout":
                    eventDesc = "Logout Clicked";
                    break;
                case "ProfilePage_SaveMyInterests":
                    eventDesc = "User clicked on Save button in My Preferences";
                    break;
                case "profile_favoritelocationchange":
                    eventDesc = "Favorite Store Change Clicked";
                    break;
                case "SeeStoreDetails_GetDirectionsButton":
                    eventDesc = "User clicked on Store Get Directions Button";
                    break;
                case "SeeStoreDetails_StorePhNumberClicked":
                    eventDesc = "User clicked on Store PhoneNumber";
                    break;
                case "SeeStoreDetails_LiquorPhNumberClicked":
                    eventDesc = "User clicked on Liquor Store PhoneNumber";
                    break;
                case "SeeStoreDetails_PharmacyStorePhNumberClicked":
                    eventDesc = "User clicked on Pharmacy Store PhoneNumber";
                    break;
                // This is the only description read at run time: the coupon category last stored
                // in ApplicationSettings. If that value is null or empty, the event goes out
                // through the branch with no description entry.
                case "savings_couponclipped":
                    eventDesc = ApplicationSettings.CouponCategory;
                    break;
                case "savings_Loadcoupons":
                    eventDesc = "Loading more coupons";
                    break;
                case "savings_nav_coupons":
                    eventDesc = "user selected coupons page";
                    break;
                case "savings_nav_weekly":
                    eventDesc = "User clicked on the weekly ad flyer promo in the savings page";
                    break;
                case "savings_scan":
                    eventDesc = "User taps the Scan a product or coupon button in Savings page";
                    break;
                case "sl_wallet":
                    eventDesc = "User opens the wallet from List page";
                    break;
                case "rewardstab_wallet":
                    eventDesc = "User opens the wallet from new Rewards page";
                    break;
                case "savings_wallet":
                    eventDesc = "User opens the wallet from Savings page";
                    break;
                case "rewards_wallet":
                    eventDesc = "User opens the wallet from Home page";
                    break;
                case "wallet_viewsavings":
                    eventDesc = "User taps View savings in the wallet card";
                    break;
                case "wallet_activateMB":
                    eventDesc = "User activates a Mystery Bonus from the wallet card";
                    break;
                case "rewardstab_activateMB":
                    eventDesc = "User activates a Mystery Bonus from the rewards page";
                    break;
                case "wallet_switchMB":
                    eventDesc = "User switches a Mystery Bonus from the wallet card";
                    break;
                case "rewardstab_switchMB":
                    eventDesc = "User switches a Mystery Bonus from the rewards page";
                    break;
                case "wallet_deactivateMB":
                    eventDesc = "User deactivates a Mystery Bonus from the wallet card";
                    break;
                case "rewardstab_deactivateMB":
                    eventDesc = "User deactivates a Mystery Bonus from the rewards page";
                    break;
                case "wallet_redeemgroceries":
                    eventDesc = "User taps the groceries tab in wallet card";
                    break;
                case "signup_bdayemailconfirm":
                    eventDesc = "Signup birthday and email confirmed";
                    break;
                case "signup_bdayemail":
                    eventDesc = "Signup birthday error";
                    break;
                case "signup_emails":
                    eventDesc = "User signed up for Emails";
                    break;
                case "signup_pwordpinconfirm":
                    eventDesc = "user entered password";
                    break;
                case "signup_tos":
                    eventDesc = "User selected terms & conditions";
                    break;
                case "rewards_Alert":
                    eventDesc = "User taps the alert bar";
                    break;
                case "rewards_pointshistory":
                    eventDesc = "Points History Page Clicked";
                    break;
                case "rewards_Recipes":
                    eventDesc = "User taps a recipe from the home page";
                    break;
                // Reported under the rewards_Recipes name, so see-all taps and single-recipe taps
                // share one event and differ only in description. For example, this call sends
                // {"rewards_Recipes": "User taps See all link to recipes from the home page"} plus
                // crc_ID, member_ID and store_ID.
                case "rewards_RecipesAll":
                    event_id = FirebaseEvent.rewards_Recipes.ToString();
                    eventDesc = "User taps See all link to recipes from the home page";
                    break;
                case "signup_verifcodeconfirm":
                    eventDesc = "user entered SMS code";
                    break;
                case "signup_verifcode_diffphone":
                    eventDesc = "user selected try another phone number";
                    break;
                case "rewardstab_activatebooster":
                    eventDesc = "User activates a Booster from the rewards page";
                    break;
                case "rewardstab_pointshistory":
                    eventDesc = "User taps the Points History link from the rewards tab";
                    break;
                case "rewardstab_Mbtutorial":
                    eventDesc = "User launches the MB tutorial from the rewards tab";
                    break;
                case "rewardstab_completebooster":
                    eventDesc = "User sees the Booster complete screen";
                    break;
                case "weeklyad_listview":
                    eventDesc = "selected";
                    break;
                case "weeklyad_flyerview":
                    eventDesc = "User clicked on view button available on Weekly Ad Flyers (Only New Version of Appp from June 15th)Weekly Ad Circular Page";
                    break;
                // Merged into Clippedsavings_LoadItems in the same way, and told apart only by the
                // SSL wording of the description.
                case "Clippedsavings_LoadItemsSSL":
                    event_id = "Clippedsavings_LoadItems";
                    eventDesc = "Load clipped savings items to DB SSL";
                    break;
                case "findstore_manualstore":
                    eventDesc = "Find store manual store clicked";
                    break;
                case "Clippedsavings_RemoveItem":
                    eventDesc = "Item removed successfullly";
                    break;
                case "Clippedsavings_LoadItems":
                    eventDesc = "Load clipped savings items";
                    break;
                case "nav_rewards":
                    eventDesc = "user clicked on rewards bottom tab";
                    break;
                case "nav_savings":
                    eventDesc = "user clicked on savings bottom tab";
                    break;
                case "nav_rewardstab":
                    eventDesc = "user clicked on Rewards bottom tab";
                    break;
                case "nav_smartshoppinglist":
                    eventDesc = "user clicked on smart shopping list bottom tab";
                    break;
                case "nav_profile":
                    eventDesc = "user clicked on profile bottom tab";
                    break;
                case "signup_firstcoupon":
                    eventDesc = "user clipped enrollment coupon";
                    break;
                case "att_user_accept":
                    eventDesc = "User opted in ATT";
                    break;
                case "CheckForAppUpdatesFromStore":
                    eventDesc = "Automatic Check For Updates Started";
                    break;
                
            }

            // A null or empty description leaves out the event-name entry, so only the three
            // customer identifiers are sent.
            if (!String.IsNullOrEmpty(eventDesc))
            {
                // The customer identifiers are read again from CustomerInfoHelper.Instance on
                // every call, so they reflect whoever is signed in at that moment.
                var parameters = new Dictionary<string, string>
                {
                    { event_id, eventDesc },
                    { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                    { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                    { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
                };
                AppLogging.SendAnalytics(event_id, parameters);
            }
            else
            {
                var parameters = new Dictionary<string, string>
                {
                    { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                    { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                    { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
                };
                AppLogging.SendAnalytics(event_id, parameters);

            }
        }
    }
}
