/*
 * Drives the app through its screen tree as the fixture's signed-in account, checking both what
 * the screen shows and what the in-process server state holds. Each test first puts its data on
 * the server side, either as a list synced in by pull-to-refresh or as favourites stored straight
 * into the account. It then taps through the item's screens and reads the server state back under
 * its Gate lock. Every finally block removes the test's list and favourites and signs out, so
 * tests sharing the App collection fixture find the server data as it was. Toasts are waited out
 * after the actions that raise them, before the next tap.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using SELLEZO.AndroidHost;
using Xunit;

namespace SELLEZO.Tests
{
    /// <summary>
    /// A list item's details as a signed-in user works them: favourites (add, remove, the
    /// favourites list with its filter and sort, adding them to a list), the item's note and
    /// category, and the coupons matched to it.
    /// </summary>
    [Collection("App")]
    public class ShoppingListFavoritesTests
    {
        /// <summary>
        /// The xUnit collection fixture is shared with every other test class in the App
        /// collection, so its signed-in session and server data carry from test to test unless a
        /// test cleans them up.
        /// </summary>
        readonly AppFixture app;
        Screen Screen => app.Screen;

        public ShoppingListFavoritesTests(AppFixture app)
        {
            this.app = app;
        }

        #region helpers
        /// <summary>Signed in, with a list of the given products made on the server and synced in, opened.</summary>
        string OnServerList(params long[] codes)
        {
            // The list is made on the server after sign-in, so the app only has it once
            // PullToRefresh reloads the lists; tapping its name depends on that reload.
            app.SignIn();
            Screen.Tap("List");
            // A unique name keeps this list apart from lists left by other tests, and the finally
            // blocks look it up by that name.
            var name = AppFixture.Unique("Fav");
            app.ServerList(name, DateTimeOffset.Now, codes);
            app.PullToRefresh();
            Screen.Tap(name);
            Assert.StartsWith("== SSLListDetail", Screen.Show());
            return name;
        }

        /// <summary>Takes the list and Jordan's favourites off the server and signs out, so the app keeps no copy of them.</summary>
        void DropListAndFavorites(string name)
        {
            // Both the server's request handling and this test read the account's lists and
            // favourites, so changes are made only under the Gate lock.
            lock (app.State.Gate)
            {
                app.Jordan.Lists.RemoveAll(l => l["Name"]?.ToString() == name);
                app.Jordan.Favorites.Clear();
            }
            app.SignOut();
        }

        /// <summary>Makes the catalogue products <paramref name="codes"/> Jordan's favourites on the server, as the favourite route stores them.</summary>
        void ServerFavorites(params long[] codes)
        {
            lock (app.State.Gate)
                foreach (var code in codes)
                {
                    var f = new JsonObject();
                    // Each favourite starts as a copy of the catalogue entry with that code; First
                    // throws when the code is not in the catalogue. Images is left out, and keys
                    // holding an underscore get their first letter lowercased, so "Ab_c" becomes
                    // "ab_c" while "Name" stays "Name".
                    foreach (var kv in app.State.Products.OfType<JsonObject>().First(x => (long)x["ProductWDCode"] == code))
                        if (kv.Key != "Images")
                            f[kv.Key.Contains('_') ? char.ToLowerInvariant(kv.Key[0]) + kv.Key.Substring(1) : kv.Key] = kv.Value?.DeepClone();
                    // The UPC is stored as text, so a number 123 becomes "123"; a missing UPC
                    // stays null through the null-conditional.
                    f["PrimaryUPC"] = f["PrimaryUPC"]?.ToString();
                    // A fresh Guid gives each favourite its own id; the app removes a favourite
                    // under the id it holds.
                    f["Id"] = Guid.NewGuid().ToString();
                    f["CustomerId"] = app.Jordan.MemberId;
                    f["IsFavorite"] = true;
                    f["CreatedDate"] = DateTimeOffset.Now.ToString("o");
                    app.Jordan.Favorites.Add(f);
                }
        }

        /// <summary>Signed in afresh with the favourites on the server, on the favourites list.</summary>
        void OnFavorites(params long[] codes)
        {
            // The favourites are written while the app is signed out, so the sign-in that follows
            // loads them rather than keeping an earlier set.
            app.SignOut();
            ServerFavorites(codes);
            app.SignIn();
            Screen.Tap("List");
            Screen.Tap("Favorite Items");
            Assert.StartsWith("== SSLFavoritesListView", Screen.Show());
        }

        void Back()
        {
            Screen.Back();
            // A toast raised by leaving a screen would otherwise still cover the next screen when
            // the caller taps.
            app.WaitOutToast();
        }

        /// <summary>Jordan's favourites on the server, as product codes.</summary>
        long[] FavoriteCodes()
        {
            // Codes are sorted so that assertions can compare them with an ordered array, whatever
            // order the favourites were stored in.
            lock (app.State.Gate)
                return app.Jordan.Favorites.Select(f => (long)f["ProductWDCode"]).OrderBy(c => c).ToArray();
        }

        /// <summary>The items of Jordan's list <paramref name="name"/> on the server.</summary>
        JsonObject[] ListItems(string name)
        {
            lock (app.State.Gate)
            {
                var list = app.Jordan.Lists.First(l => l["Name"]?.ToString() == name);
                // A list keeps catalogue items under Products and free-text items under
                // AdhocProducts; a missing array counts as empty. First throws if no list has that
                // name.
                return new[] { "Products", "AdhocProducts" }.SelectMany(k => (list[k] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                    .Select(p => (JsonObject)p.DeepClone()).ToArray();
            }
        }

        /// <summary>The number of the list's "show coupons" switch.</summary>
        int ShowCoupons()
        {
            Screen.Show();
            // Show comes first so Items holds the current screen; the first Switch on the list
            // screen is taken as the coupons switch.
            return Screen.Items.First(i => i.Target is Xamarin.Forms.Switch).Number;
        }

        /// <summary>
        /// The cast throws when an item has no ProductWDCode.
        /// </summary>
        static long Code(JsonObject p) => (long)p["ProductWDCode"];
        #endregion

        #region favourites
        [Fact]
        public void An_item_from_the_server_is_made_a_favourite_and_unfavourited_in_its_details()
        {
            var list = OnServerList(50031);
            try
            {
                Screen.Tap("Crunchy Oats Cereal 18 Oz, 18 OZ");
                var screen = Screen.Show();
                Assert.StartsWith("== SSLProductOverview", screen);
                // An item synced from the server shows its heart and its matched coupon.
                Assert.Contains("Buy 2, get 1 free: Crunchy Oats Cereal, 18 oz.", screen);

                // Tapping Favorite stores exactly this product's code on the server, as the next
                // assertion checks.
                Screen.Tap("Favorite");
                app.WaitOutToast();
                Assert.Equal(new long[] { 50031 }, FavoriteCodes());
                // The favourite is removed under the id the app gave it.
                Screen.Tap("Unfavorite");
                app.WaitOutToast();
                Assert.Empty(FavoriteCodes());
                Assert.Contains("Button [Favorite]", Screen.Show());

                // The first Back leaves the details and the second leaves the list.
                Back();
                Back();
            }
            finally
            {
                DropListAndFavorites(list);
            }
        }

        [Fact]
        public void Favourites_are_sorted_by_category_and_only_the_ticked_ones_are_removed()
        {
            try
            {
                OnFavorites(50031, 50011);
                var screen = Screen.Show();
                // By default the cereal comes before the juice, and after the Category sort the
                // Beverages group puts the juice first, so the order check fails if the sort is
                // not applied.
                Assert.True(screen.IndexOf("Crunchy Oats") < screen.IndexOf("Sunrise Orange"), screen);
                // A favourite on sale shows its sale price above its regular price.
                var juice = screen.Substring(screen.IndexOf("Sunrise Orange"));
                // The search starts at the juice's name, so both prices are the juice's own. The
                // sale price must be found after that start and before the regular price.
                Assert.True(juice.IndexOf("Label \"$2.99\"") is > 0 and var sale && sale < juice.IndexOf("Label \"$3.99\""), juice);

                Screen.Tap("...");
                Screen.Tap("Filter and Sort");
                Screen.Show();
                // The sort picker is found by its type, and the sort is chosen by typing its
                // option text into it.
                Screen.Type(Screen.Items.First(i => i.Target is Xamarin.Forms.Picker).Number, "Category");
                Screen.Tap("Apply");
                screen = Screen.Show();
                Assert.Contains("Group \"Beverages\"", screen);
                Assert.True(screen.IndexOf("Sunrise Orange") < screen.IndexOf("Crunchy Oats"), screen);

                Screen.Tap("...");
                Screen.Tap("Remove from favorites");
                // Done stays disabled until a favourite is ticked.
                Assert.Throws<ScreenException>(() => Screen.Tap("Done"));
                Screen.Show();
                var items = Screen.Items.ToList();
                // The juice's check box is the last CheckBox before its label, so only the items
                // ahead of the label are searched.
                Screen.Tap(items.Take(items.FindIndex(i => i.Text == "Sunrise Orange Juice, 52 OZ")).Last(i => i.Target is Xamarin.Forms.CheckBox).Number);
                Screen.Tap("Done");
                app.WaitOutToast();
                Assert.Equal(new long[] { 50031 }, FavoriteCodes());
                Assert.DoesNotContain("Sunrise Orange", Screen.Show());
                Back();
            }
            finally
            {
                // No list was made in this test, so the call serves to clear the favourites and
                // sign out.
                DropListAndFavorites("");
            }
        }

        [Fact]
        public void Favourites_are_added_to_a_list_one_at_a_time_and_all_at_once()
        {
            // Declared before try, so the finally block can pass whatever list was made, or null
            // if OnServerList failed.
            string list = null;
            try
            {
                // The favourites are stored before OnServerList signs in, so the app loads them
                // with the session.
                ServerFavorites(50031, 50011, 50061);
                list = OnServerList(50051);
                Screen.Tap("+");
                Screen.Tap("Add from favorites");
                Assert.StartsWith("== SSLAddFromFavoritesView", Screen.Show());
                app.TapInRow("Crunchy Oats Cereal, 18 OZ", "+");
                app.WaitOutToast();
                // One "+" adds only the tapped favourite next to the list's own 50051.
                Assert.Equal(new long[] { 50031, 50051 }, ListItems(list).Select(Code).OrderBy(c => c));

                Screen.Tap("Add all");
                // Three favourites were stored and 50031 is already on the list, so "Add all"
                // offers 3 − 1 = 2 items.
                Assert.Contains("\u201c2\u201d items to your list?", Screen.Show());
                Screen.Tap("Add");
                app.WaitOutToast();
                // The items already on the list stay.
                Assert.Equal(new long[] { 50011, 50031, 50051, 50061 }, ListItems(list).Select(Code).OrderBy(c => c));
                Assert.StartsWith("== SSLListDetail", Screen.Show());
                Assert.Contains("Valley 2% Milk", Screen.Show());
                Back();
            }
            finally
            {
                DropListAndFavorites(list);
            }
        }
        #endregion

        #region details and coupons
        [Fact]
        public void A_free_text_items_category_and_note_are_edited_in_its_details()
        {
            var list = OnServerList(50061);
            try
            {
                Screen.Tap("+");
                Screen.Tap("Add a generic item");
                Screen.Type("Item name", "Birthday candles");
                Screen.Tap("Add");
                app.WaitOutToast();
                // The generic-item popup stays open after Add, so Cancel closes it. The item typed
                // as "Birthday candles" is then tapped as "Birthday Candles", the way the list
                // shows it.
                Screen.Tap("Cancel");
                Screen.Tap("Birthday Candles");
                Assert.StartsWith("== SSLProductOverview", Screen.Show());

                Screen.Tap("Edit category");
                // Saving the category it has already changes nothing.
                Screen.Tap("Save");
                Assert.StartsWith("== SSLChooseCategoryListView", Screen.Show());
                Screen.Tap("Bakery");
                Screen.Tap("Save");
                app.WaitOutToast();
                Assert.Contains("Label \"Bakery\"", Screen.Show());
                // The free-text item is found by its IsAdhoc flag; Single holds because the list
                // started with just one catalogue product.
                Assert.Equal("Bakery", ListItems(list).Single(p => p["IsAdhoc"]?.GetValue<bool>() == true)["CatDesc"]?.ToString());

                Screen.Tap("Note");
                Screen.Type("Note", "Blue ones");
                Screen.Tap("Done");
                app.WaitOutToast();
                Assert.Contains("Blue ones", Screen.Show());
                Assert.Equal("Blue ones", ListItems(list).Single(p => p["IsAdhoc"]?.GetValue<bool>() == true)["Notes"]?.ToString());
                Back();
                Back();
            }
            finally
            {
                DropListAndFavorites(list);
            }
        }

        [Fact]
        public void A_coupon_matched_to_a_list_item_is_clipped_from_its_row()
        {
            // The wallet entry of the clipped coupon is looked up and, in finally, removed by this
            // campaign id.
            const string Bananas = "607205";
            var list = OnServerList(50051, 50061);
            try
            {
                // The switch is turned on here and tapped again before the test leaves the list,
                // so it ends as it was found.
                Screen.Tap(ShowCoupons());
                Screen.Show();
                // Only the item with a coupon offers it.
                Assert.Single(Screen.Items, i => i.Text == "Coupon");
                Screen.Tap("Coupon");
                Assert.Contains("$0.50 off Greenfield Bananas, 3 lb or more.", Screen.Show());
                Screen.Tap("Add Coupon");
                app.WaitOutToast();
                lock (app.State.Gate)
                    Assert.Equal("LOADED", app.Jordan.Wallet.FirstOrDefault(w => w.CampaignId == Bananas)?.State);
                Assert.DoesNotContain("[Add Coupon]", Screen.Show());

                // The item's details know it is clipped too.
                Screen.Tap("Greenfield Bananas, 1 LB");
                Assert.Contains("$0.50 off Greenfield Bananas", Screen.Show());
                Assert.DoesNotContain("[Clip coupon]", Screen.Show());
                Back();
                Screen.Tap(ShowCoupons());
                Back();
            }
            finally
            {
                // The clipped coupon is taken out of the wallet so a later test can clip it again.
                lock (app.State.Gate) app.Jordan.Wallet.RemoveAll(w => w.CampaignId == Bananas);
                DropListAndFavorites(list);
            }
        }
        #endregion
    }
}
