/*
 * Drives the Home and Savings tabs through the shared fixture's screen, checking both the text the
 * screen shows and what the fake server holds for the member Jordan. Each test signs in, or resets
 * with FreshWithout, then taps by label and reads Screen.Show() output. It ends with BackHome, so
 * the next test in the "App" collection starts from the Home tab. Server data is read and edited
 * only while holding app.State.Gate. Tests that add an item to a list first remove any copy an
 * earlier run left there.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using SELLEZO.AndroidHost;
using Xunit;

namespace SELLEZO.Tests
{
    /// <summary>
    /// The Home and Savings tabs as a signed-in user works them: the dashboard and its banners,
    /// featured coupons clipped into the wallet, recommended products, browsing, sorting,
    /// filtering and clipping coupons, coupon and deal details, the weekly ad and the scanner.
    /// </summary>
    [Collection("App")]
    public class HomeAndSavingsTests
    {
        /// <summary>
        /// The fixture comes from the "App" collection, so every test class in that collection
        /// works the same app, screen and server.
        /// </summary>
        readonly AppFixture app;
        Screen Screen => app.Screen;

        public HomeAndSavingsTests(AppFixture app)
        {
            this.app = app;
        }

        #region helpers
        /// <summary>Product codes on all of Jordan's lists on the server.</summary>
        string ListedProducts()
        {
            // Each product becomes "code:TagLine2", so tests can look for a code with a prefix
            // such as "50031:" whatever its tag line is. A list with no Products array counts as
            // empty.
            lock (app.State.Gate)
                return string.Join(",", app.Jordan.Lists.SelectMany(l => (l["Products"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                    .Select(p => p["ProductWDCode"]?.ToString() + ":" + p["TagLine2"]?.ToString()));
        }

        /// <summary>Takes the items whose <paramref name="field"/> reads <paramref name="value"/> off all of Jordan's lists on the server.</summary>
        void DropFromLists(string field, string value)
        {
            // Matches are copied with ToList before any removal, because removing from a JsonArray
            // while enumerating it would throw. Both Products and AdhocProducts are cleared,
            // because deals added from the weekly ad land in AdhocProducts.
            lock (app.State.Gate)
                foreach (var list in app.Jordan.Lists)
                    foreach (var key in new[] { "Products", "AdhocProducts" })
                        if (list[key] is JsonArray items)
                            foreach (var item in items.OfType<JsonObject>().Where(p => p[field]?.ToString() == value).ToList())
                                items.Remove(item);
        }

        /// <summary>Back until a tab root shows, then the Home tab.</summary>
        void BackHome()
        {
            // Show's first line names the top page and its place, so "in MainPage >
            // NavigationPage" marks a tab root. After 8 back presses the Home tab is tapped
            // anyway, wherever the screen is.
            for (int i = 0; i < 8 && !Screen.Show().Split('\n')[0].Contains("in MainPage > NavigationPage"); i++)
            {
                app.WaitOutToast();
                Screen.Back();
            }
            Screen.Tap("Home");
        }

        /// <summary>Signed in, on the Savings tab's coupon list.</summary>
        string OnCoupons()
        {
            app.SignIn();
            Screen.Tap("Savings");
            Screen.Tap("Coupons");
            // The coupon list is built off the main thread.
            return app.WaitFor("Label \"All\"", 10);
        }
        #endregion

        /// <summary>
        /// The quoted figure is the member's points as Show prints them, with a thousands
        /// separator. The older promotion is expected to be left off Home even though it is seeded.
        /// </summary>
        [Fact]
        public void Home_shows_greeting_points_promotions_and_store_and_a_banner_runs_its_action()
        {
            app.SignIn();
            Screen.Tap("Home");
            var home = Screen.Show();
            Assert.Contains("Hello Jordan, your coupons are waiting", home);
            Assert.Contains("\"2,372\"", home);
            Assert.Contains("Double points this weekend", home);
            Assert.DoesNotContain("Last month's promotion", home);
            Assert.Contains("Deal of the week: Fresh Atlantic Salmon, 20% off", home);
            Assert.Contains("Crunchy Oats Cereal", home);
            Assert.Contains("Riverside Plaza", home);

            // The weekly-ad banner goes through RewardsHelper.ExecutePromoAction to the Savings tab's weekly ad.
            Screen.Tap("Your breakfast favourites are on sale");
            var savings = Screen.Show();
            // A trailing "*" after a tab marks the selected tab.
            Assert.Contains("Tab \"Savings\" *", savings);
            Assert.Contains("[Ad view]", savings);
            BackHome();
        }

        [Fact]
        public void A_promo_tile_clips_its_coupon_into_the_wallet_once()
        {
            // FreshWithout is given this coupon's id, so the first tap on the tile clips it and
            // the wallet then reads LOADED.
            app.FreshWithout("607204");
            Screen.Tap("InfiniteTile1");
            Assert.Equal("LOADED", app.WalletState("607204"));
            Assert.Contains("Tab \"Savings\" *", Screen.Show());

            Screen.Tap("View savings");
            Assert.Contains("20% off Fresh Atlantic Salmon fillets.", Screen.Show());
            BackHome();

            // The same tile again: the coupon is already in the wallet, so nothing is clipped twice.
            var printed = AppFixture.Printed(() => Screen.Tap("InfiniteTile1"));
            // On a repeat tap the tile only shows a toast and stays on Home, unlike the first tap,
            // which switched to Savings.
            Assert.Contains("[toast] Coupon Already Added.", printed);
            Assert.Contains("Tab \"Home\" *", Screen.Show());
        }

        [Fact]
        public void The_coupon_of_the_week_is_clipped_from_Home()
        {
            app.FreshWithout("607203");
            Screen.Tap("Home");
            // TapInRow taps the "Add Coupon" button in the row holding that text.
            app.TapInRow("Buy 2, get 1 free: Crunchy Oats Cereal, 18 oz.", "Add Coupon");
            Assert.Equal("LOADED", app.WalletState("607203"));
            var home = Screen.Show();
            // Once clipped, the row's button reads "Coupon Added".
            Assert.Contains("Coupon Added", home);
        }

        [Fact]
        public void Recommended_products_open_from_see_all_and_one_is_added_to_the_list_and_removed()
        {
            app.SignIn();
            Screen.Tap("Home");
            app.TapInRow("Picked For You", "See all");
            var page = Screen.Show();
            Assert.StartsWith("== RecommendedProductsView", page);
            Assert.Contains("3 results", page);
            Assert.Contains("$2.50", page);

            app.TapInRow("Crunchy Oats Cereal 18 Oz, 18 OZ", "+");
            // The toast is waited out before the server is read, and before the next tap.
            app.WaitOutToast();
            // Only the "code:" prefix is checked, so the tag line doesn't matter.
            Assert.Contains("50031:", ListedProducts());

            app.TapInRow("Crunchy Oats Cereal 18 Oz, 18 OZ", "-");
            app.WaitOutToast();
            Assert.DoesNotContain("50031:", ListedProducts());
            BackHome();
        }

        [Fact]
        public void Coupons_filter_by_category_sort_and_clip_on_the_Savings_tab()
        {
            app.FreshWithout("607202", "607204");
            var coupons = OnCoupons();
            Assert.Contains("available coupons", coupons);

            // The filter bar's category shows only that category's coupons.
            Screen.Show();
            // Items is filled by the Show call just before. The last "Bakery" is taken because
            // that text can appear earlier on screen than the filter bar's entry. The same holds
            // for "All" below.
            var bakery = Screen.Items.Where(i => i.Text == "Bakery").Last();
            Screen.Tap(bakery.Number);
            var filtered = Screen.Show();
            Assert.Contains("1 available coupons", filtered);

            Screen.Tap("Sort by");
            Screen.Tap("Expiring soon");
            Screen.Tap("Apply");
            Screen.Show();
            var all = Screen.Items.Where(i => i.Text == "All").Last();
            Screen.Tap(all.Number);
            var sorted = Screen.Show();
            // LastIndexOf finds each coupon's entry in the list, below any earlier mention of the
            // same name. "Expiring soon" must put the salmon coupon before the sourdough one. The
            // screen text is the failure message.
            int salmon = sorted.LastIndexOf("Fresh Atlantic Salmon"), sourdough = sorted.LastIndexOf("Hearth Bakery Sourdough");
            Assert.True(salmon >= 0 && salmon < sourdough, sorted);

            app.TapInRow("$2.00 off one Hearth Bakery Sourdough loaf.", "Add Coupon");
            Assert.Equal("LOADED", app.WalletState("607202"));
            BackHome();
        }

        [Fact]
        public void A_coupons_details_list_its_products_and_one_is_added_to_the_list()
        {
            // Another job may have left the salmon on a list, where the details offer "-" instead of "+".
            DropFromLists("ProductWDCode", "50041");
            app.FreshWithout("607204");
            Screen.Tap("Savings");
            Screen.Tap("20% off Fresh Atlantic Salmon fillets.");
            var details = Screen.Show();
            Assert.StartsWith("== CouponAndDealsDetailsView", details);
            Assert.Contains("Fresh Atlantic Salmon Fillet", details);

            Screen.Tap("+");
            app.WaitOutToast();
            Assert.Contains("50041:", ListedProducts());
            Screen.Tap("-");
            app.WaitOutToast();
            Assert.DoesNotContain("50041:", ListedProducts());
            BackHome();
        }

        [Fact]
        public void A_weekly_ad_deal_is_added_to_the_list()
        {
            // The deal is dropped again at the end, so the lists are left as this test found them.
            DropFromLists("DealId", "990002");
            app.FreshWithout();
            Screen.Tap("Savings");
            Screen.Tap("Weekly Ad");
            Screen.Tap("weeklyad");
            // The flyer opens in ad view, which the native renderer draws; list view shows the deals.
            // The weekly ad covers the coupon list under it, which is neither listed nor tapped.
            var adView = Screen.Show();
            // Neither the deals nor the coupon list under the flyer may show until list view is
            // chosen.
            Assert.DoesNotContain("Valley Large Eggs", adView);
            Assert.DoesNotContain("20% off Fresh Atlantic Salmon fillets.", adView);
            Screen.Tap("List view");
            Assert.Contains("Valley Large Eggs", Screen.Show());

            Screen.Tap("Valley Large Eggs");
            var deal = Screen.Show();
            Assert.StartsWith("== CouponAndDealsDetailsView", deal);
            Assert.Contains("Grade A", deal);
            // Deal details have no "Add Deal" button; the deal is added with "+" instead.
            Assert.DoesNotContain("[Add Deal]", deal);

            Screen.Tap("+");
            app.WaitOutToast();
            // A weekly-ad deal goes into AdhocProducts rather than Products, which ListedProducts
            // doesn't read, so the check is made here directly.
            lock (app.State.Gate)
                Assert.Contains(app.Jordan.Lists.SelectMany(l => (l["AdhocProducts"] as JsonArray ?? new JsonArray()).OfType<JsonObject>()),
                    p => p["DealId"]?.ToString() == "990002");
            BackHome();
            DropFromLists("DealId", "990002");
        }

        [Fact]
        public void The_scanner_finds_a_product_by_barcode_and_a_coupon_by_QR_code()
        {
            app.SignIn();
            Screen.Tap("Savings");
            Screen.Tap("Scan");
            Assert.StartsWith("== SSLUPCScannerView", Screen.Show());

            // A barcode of no product.
            Screen.Scan("999999999993");
            Assert.Contains("We could not find this product.", Screen.Show());
            Screen.Tap("Scan again");

            // A known barcode opens the product's details, named with its size as elsewhere in the
            // app.
            Screen.Scan("041303001011");
            Assert.Contains("Sunrise Orange Juice 52 Oz, 52 OZ", Screen.Show());
            Screen.Tap("Scan again");

            // A QR code whose link names no coupon, then one that does.
            Screen.Scan("https://qr.mellevio.com/c/999999");
            Assert.Contains("Details unavailable", Screen.Show());
            Screen.Tap("Scan again");
            // The last part of the link is read as a coupon id, and 607202 is the sourdough
            // coupon.
            Screen.Scan("https://qr.mellevio.com/c/607202");
            var coupon = Screen.Show();
            Assert.StartsWith("== CouponAndDealsDetailsView", coupon);
            Assert.Contains("$2.00 off one Hearth Bakery Sourdough loaf.", coupon);
            Assert.Contains("Hearth Bakery Sourdough Bread, 24 OZ", coupon);
            BackHome();
        }

        [Fact]
        public void A_weekly_ad_deal_on_a_catalogue_product_is_added_to_the_list()
        {
            // This deal is on a product that is also in the catalogue, so its details show the
            // full product name, as the scanner does.
            DropFromLists("DealId", "990001");
            app.FreshWithout();
            Screen.Tap("Savings");
            Screen.Tap("Weekly Ad");
            Screen.Tap("weeklyad");
            Screen.Tap("List view");
            Screen.Tap("Sunrise Orange Juice");
            Assert.Contains("Sunrise Orange Juice 52 Oz, 52 OZ", Screen.Show());

            Screen.Tap("+");
            app.WaitOutToast();
            lock (app.State.Gate)
                Assert.Contains(app.Jordan.Lists.SelectMany(l => (l["AdhocProducts"] as JsonArray ?? new JsonArray()).OfType<JsonObject>()),
                    p => p["DealId"]?.ToString() == "990001");
            BackHome();
            DropFromLists("DealId", "990001");
        }
    }
}
