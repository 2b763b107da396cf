/*
 * Drives the List tab through the screen tree as the fixture's signed-in account, checking what
 * the screen shows and, through the in-process server state, what the app sent. Helpers open the
 * organizer, a fresh list made in the app, or a list made on the server and pulled in. The tests
 * then tap, type and drag, waiting for toasts, busy indicators or queued updates to settle before
 * they assert. Most tests that make a list take it off the server in finally and sign out, and
 * tests that change the list's filter or sort set it back first. One test goes below the screens
 * to the caching service and holds an HTTP answer back so that two list loads finish out of order.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Flurl.Http;
using SELLEZO.AndroidHost;
using SELLEZO.Controls;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Server;
using SELLEZO.Services.SmartShoppingList.Caching;
using Xunit;
using Xunit.Abstractions;

namespace SELLEZO.Tests
{
    /// <summary>
    /// The List tab as a signed-in user works it: lists on the organizer, items on a list, search,
    /// free-text items, favourites, a product's details, moving items and the list's coupons.
    /// </summary>
    [Collection("App")]
    public class ShoppingListTests
    {
        readonly AppFixture app;
        readonly ITestOutputHelper output;
        Screen Screen => app.Screen;

        public ShoppingListTests(AppFixture app, ITestOutputHelper output)
        {
            this.app = app;
            this.output = output;
        }

        #region helpers
        /// <summary>Signed in, on the List tab's organizer.</summary>
        void OnOrganizer()
        {
            app.SignIn();
            Screen.Tap("List");
            Assert.Contains("SSLListOrganizer", Screen.Show());
        }

        /// <summary>The toast stays its length in seconds and swallows back; waits until it is gone.</summary>
        string WaitForToast()
        {
            // Returns the last toast seen, or null when none was showing. It polls up to 60 times
            // at 250 ms, about 15 s plus settling, and then throws.
            string toast = null;
            for (int i = 0; i < 60; i++)
            {
                var screen = Screen.Show();
                // Returns as soon as the top screen is no longer a toast. The caller can read the
                // message the toast held, since toast is kept from the previous pass.
                if (!screen.StartsWith("== ToastPopup")) return toast;
                toast = screen;
                Thread.Sleep(250);
                // Settle after each sleep lets the app finish its pending work before the next
                // Show reads the screen.
                Screen.Settle();
            }
            throw new Exception("the toast stayed");
        }

        /// <summary>Waits while a busy indicator or a toast is the top popup, as a user waits for it to go.</summary>
        void Quiet()
        {
            // The popup stack is read on the main thread through OnMain. An empty stack gives
            // null, which matches neither type and ends the loop. After 60 tries it gives up
            // silently, unlike WaitForToast, and leaves the outcome to the caller's assertions.
            for (int i = 0; i < 60 && Screen.OnMain(() => Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.LastOrDefault()) is ToastPopup or SSLBusyIndicator; i++)
            {
                Thread.Sleep(250);
                Screen.Settle();
            }
        }

        /// <summary>Taps the button reading <paramref name="button"/> that follows the label <paramref name="row"/>.</summary>
        void TapInRow(string row, string button)
        {
            Quiet();
            // A row's counter opens a moment after the tap that asks for it.
            ScreenItem target = null;
            // Up to 20 tries, 100 ms apart from the second try on, about 2 s in all, wait for the
            // row and its button to appear.
            for (int i = 0; i < 20 && target == null; i++)
            {
                if (i > 0) { Thread.Sleep(100); Screen.Settle(); }
                Screen.Show();
                var items = Screen.Items.ToList();
                int at = items.FindIndex(x => x.Text == row);
                // The button is the first match at or after the row's label, so rows above that
                // read the same are skipped.
                target = at < 0 ? null : items.Skip(at).FirstOrDefault(x => x.Text == button);
            }
            Assert.True(target != null, "no " + button + " in row " + row + "\n" + Screen.Show());
            Screen.Tap(target.Number);
        }

        /// <summary>Creates a list from the organizer's "+" and waits out its toast.</summary>
        void CreateList(string name)
        {
            Screen.Tap("+");
            Screen.Type("List name", name);
            Screen.Tap("Create");
            // The toast is waited out before the organizer is read, since it covers the screen
            // until it goes.
            WaitForToast();
            Assert.Contains(name, Screen.Show());
        }

        /// <summary>Types into the first entry of the screen, whatever it reads now.</summary>
        void TypeInEntry(string text)
        {
            Screen.Show();
            // The entry is found by its type, not its text, because its text may already have
            // changed.
            Screen.Type(Screen.Items.First(i => i.Target is Xamarin.Forms.Entry).Number, text);
        }

        /// <summary>Creates a list of its own and opens it.</summary>
        string OnNewList()
        {
            OnOrganizer();
            var name = AppFixture.Unique("Week");
            CreateList(name);
            Screen.Tap(name);
            Assert.StartsWith("== SSLListDetail", Screen.Show());
            return name;
        }

        /// <summary>
        /// Takes the list off Jordan's lists on the server and signs out, so the app keeps no copy
        /// of it and the next job finds the lists as they were.
        /// </summary>
        void DropList(string name)
        {
            // The server state is reached through BackendServer and the account is found by the
            // fixture's email; First throws if that account is missing.
            var state = BackendServer.State(app.Server);
            lock (state.Gate)
                state.Accounts.First(a => a.Email == AppFixture.Email).Lists.RemoveAll(l => l["Name"]?.ToString() == name);
            app.SignOut();
        }

        /// <summary>Searches from the list, opens the product's results and adds it with the row's "+".</summary>
        void AddBySearch(string term, string product)
        {
            Screen.Type("Search products", term);
            // The typing ends with Enter, which opens the results of the Product group itself when
            // the suggestions are already in; otherwise the suggestion under "Product" is tapped.
            if (!Screen.Show().StartsWith("== SSLProductSearchResults"))
            {
                // Rows bought before may read the same as the suggestion.
                var items = Screen.Items.ToList();
                // Rows bought before sit above the suggestion groups, so the search starts at the
                // Product group's line.
                int group = items.FindIndex(i => i.Line == "Group \"Product\"");
                Assert.True(group >= 0, "no Product suggestions\n" + Screen.Show());
                Screen.Tap(items.Skip(group).First(i => i.Text == product).Number);
            }
            Assert.StartsWith("== SSLProductSearchResults", Screen.Show());
            Assert.Contains(product, Screen.Show());
            Screen.Tap(Screen.Items.Last(i => i.Text == "+").Number);
            Assert.Contains("Item added to your list", Screen.Show());
            // Back closes the results and Cancel ends the search, leaving the list screen showing.
            Back();
            Screen.Tap("Cancel");
        }

        void Back()
        {
            Screen.Back();
            // Leaving a screen can raise a toast, which is waited out before the caller goes on.
            WaitForToast();
        }

        /// <summary>Signed in, with a list of the given products made on the server and synced in, opened.</summary>
        string OnServerList(params long[] codes)
        {
            // The list is made on the server after the organizer is open, so PullToRefresh has to
            // fetch it before its name can be tapped.
            OnOrganizer();
            var name = AppFixture.Unique("Server");
            app.ServerList(name, DateTimeOffset.Now, codes);
            app.PullToRefresh();
            Screen.Tap(name);
            Assert.StartsWith("== SSLListDetail", Screen.Show());
            return name;
        }
        #endregion

        #region lists
        [Fact]
        public void Lists_are_created_renamed_and_deleted_on_the_organizer()
        {
            OnOrganizer();
            var name = AppFixture.Unique("Party");
            CreateList(name);

            Screen.Tap("Edit");
            // The row's Rename list button is only offered in edit mode, which is why Edit is
            // tapped first.
            TapInRow(name, "Rename list");
            Assert.Contains("Rename list", Screen.Show());
            TypeInEntry(name + " 2");
            Screen.Tap("Update");
            WaitForToast();
            Assert.Contains(name + " 2", Screen.Show());

            // The organizer reloads after a rename and leaves edit mode.
            Screen.Tap("Edit");
            TapInRow(name + " 2", "Delete list");
            Assert.Contains(name + " 2", Screen.Show());
            // The row's Delete list opens a confirmation, and this taps the last Delete list on
            // the screen to confirm it.
            Screen.Tap(Screen.Items.Last(i => i.Text == "Delete list").Number);
            WaitForToast();
            Assert.DoesNotContain(name, Screen.Show());
        }

        [Fact]
        public void A_list_name_that_is_empty_or_taken_creates_no_list()
        {
            OnOrganizer();
            Screen.Tap("+");
            // With the name empty, Create cannot be tapped, so Tap throws ScreenException.
            Assert.Throws<ScreenException>(() => Screen.Tap("Create"));
            Screen.Type("List name", "Jordan's Shopping List");
            Screen.Tap("Create");
            // The toast text must contain "already" in any case. The ?? "" turns a missing toast
            // into a failed assertion rather than a null argument.
            Assert.Contains("already", WaitForToast() ?? "", StringComparison.OrdinalIgnoreCase);
            Screen.Tap("Cancel");
            // The name must appear on exactly one line, so the taken name made no second list.
            Assert.Equal(1, Screen.Show().Split('\n').Count(l => l.Contains("\"Jordan's Shopping List\"")));
        }

        [Fact]
        public void The_last_list_cannot_be_deleted()
        {
            OnOrganizer();
            var lists = (Xamarin.Forms.ListView)Screen.Items.First(i => i.Target is BindableListView).Target;
            // The rule is tested only when the account has a single list; with more, the test ends
            // early without asserting.
            if (((System.Collections.IList)lists.ItemsSource).Count > 1) return;
            Screen.Tap("Edit");
            TapInRow("Jordan's Shopping List", "Delete list");
            // Trying to delete the only list leaves the organizer showing, and Done then leaves
            // edit mode.
            Assert.StartsWith("== SSLListOrganizer", Screen.Show());
            Screen.Tap("Done");
        }
        #endregion

        #region items
        [Fact]
        public void Products_found_by_search_are_added_and_the_search_is_kept_as_recent()
        {
            var list = OnNewList();
            try
            {
                AddBySearch("orange", "Sunrise Orange Juice 52 Oz");
                // The list row shows the product's name followed by its size.
                Assert.Contains("Sunrise Orange Juice 52 Oz, 52 OZ", Screen.Show());
                AddBySearch("eggs", "Valley Large Eggs");
                Assert.Contains("Valley Large Eggs", Screen.Show());

                Screen.Type("Search products", "x");
                Screen.Tap("Recent searches");
                // The recent search "Orange" reopens the results for the term typed earlier as
                // "orange".
                Screen.Tap("Orange");
                var screen = Screen.Show();
                Assert.StartsWith("== SSLProductSearchResults", screen);
                Assert.Contains("Sunrise Orange Juice 52 Oz, 52 OZ", screen);
                // Back closes the results, Cancel ends the search, and the last Back leaves the
                // list.
                Back();
                Screen.Tap("Cancel");
                Back();
            }
            finally
            {
                DropList(list);
            }
        }

        [Fact]
        public void A_free_text_item_is_added_from_the_plus_menu_but_not_without_a_name()
        {
            var list = OnNewList();
            try
            {
                Screen.Tap("+");
                Screen.Tap("Add a generic item");
                // Add cannot be tapped while the item name is empty, so Tap throws.
                Assert.Throws<ScreenException>(() => Screen.Tap("Add"));
                Screen.Type("Item name", "Birthday candles");
                Screen.Tap("Add");
                // The popup stays open for the next item.
                Assert.DoesNotContain("error", WaitForToast());
                Screen.Tap("Cancel");
                // The comparison ignores case because the list may show the name in a different
                // case than it was typed.
                Assert.Contains("Birthday candles", Screen.Show(), StringComparison.OrdinalIgnoreCase);
                Back();
            }
            finally
            {
                DropList(list);
            }
        }

        [Fact]
        public void The_coupons_tab_shows_the_clipped_savings_and_returns_to_the_products()
        {
            var list = OnNewList();
            try
            {
                Screen.Tap("Coupons and Deals");
                Assert.StartsWith("== SSLListDetail", Screen.Show());
                Assert.Contains("Clipped Savings", Screen.Show());
                Screen.Tap("My Products");
                Back();
            }
            finally
            {
                DropList(list);
            }
        }
        #endregion

        #region sync and reorder
        [Fact]
        public void A_list_made_elsewhere_shows_after_a_pull_to_refresh()
        {
            OnOrganizer();
            var name = AppFixture.Unique("Elsewhere");
            try
            {
                app.ServerList(name, DateTimeOffset.Now, 50011);
                // Before the refresh the organizer still shows the lists as loaded at sign-in,
                // without the new one.
                Assert.DoesNotContain(name, Screen.Show());
                app.PullToRefresh();
                Assert.Contains(name, Screen.Show());
            }
            finally
            {
                DropList(name);
            }
        }

        [Fact]
        public void A_list_load_that_ends_after_a_newer_one_leaves_the_newer_lists()
        {
            OnOrganizer();
            var cache = Xamarin.Forms.DependencyService.Get<ISSLCachingService>();
            var member = app.Jordan.MemberId;
            var name = AppFixture.Unique("Late");
            // The older load's answer, read before the list was made, is held until the newer
            // load has been stored.
            var held = new AsyncLocal<bool>();
            var answered = new SemaphoreSlim(0);
            var release = new TaskCompletionSource<bool>();
            // Flurl's AfterCallAsync runs after each response has been received. For the held call
            // it signals answered and then waits on release, so the older load has its answer but
            // cannot store it yet; every other call goes on at once.
            FlurlHttp.GlobalSettings.AfterCallAsync = call => held.Value ? Task.Run(() => { answered.Release(); return release.Task; }) : Task.CompletedTask;
            try
            {
                var older = Task.Run(() => { held.Value = true; return cache.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, 7, true, member); });
                // The older load has been answered, with the lists as they were, before the new
                // list exists on the server.
                Assert.True(answered.Wait(10000), "the older load was not sent");
                app.ServerList(name, DateTimeOffset.Now, 50011);
                // The newer load runs on its own task so that held is false for it, and it fetches
                // the lists including the new one.
                var newer = Task.Run(() => cache.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, 7, true, member)).Result;
                Assert.Contains(newer, l => l.Name == name);

                release.SetResult(true);
                // Although its answer was read before the list existed, the older load must come
                // back with the newer lists, because they were stored after it was answered.
                Assert.Contains(older.Result, l => l.Name == name);
                // A third load that differs only in passing false where the others pass true must
                // also return the new list.
                Assert.Contains(Task.Run(() => cache.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, 7, false, member)).Result, l => l.Name == name);
            }
            finally
            {
                // The hook is global to Flurl, so it is cleared here; otherwise it would hold
                // calls in later tests.
                FlurlHttp.GlobalSettings.AfterCallAsync = null;
                // Releasing here lets the older load finish even when the test failed before
                // SetResult was reached.
                release.TrySetResult(true);
                DropList(name);
            }
        }

        [Fact]
        public void Lists_dragged_into_a_new_order_keep_it_after_a_sync()
        {
            OnOrganizer();
            var name = AppFixture.Unique("Top");
            try
            {
                app.ServerList(name, DateTimeOffset.Now, 50011);
                app.PullToRefresh();
                Screen.Tap("Edit");
                // The new list is dragged onto the seeded one's row.
                Screen.Show();
                // The new list's row is dragged onto the row of the list seeded for the account.
                Screen.Drag(Screen.Items.First(i => i.Text == name).Number, Screen.Items.First(i => i.Text == "Jordan's Shopping List").Number);
                Screen.Tap("Done");
                app.PullToRefresh();
                var screen = Screen.Show();
                // After another sync the dragged list must still come before the seeded one.
                Assert.True(screen.IndexOf(name) < screen.IndexOf("Jordan's Shopping List"), screen);
            }
            finally
            {
                DropList(name);
            }
        }
        #endregion

        #region working a list
        /// <summary>Ticks the check box of the row <paramref name="product"/>.</summary>
        void Check(string product)
        {
            Quiet();
            var items = Screen.Items.ToList();
            int at = items.FindIndex(i => i.Text == product);
            Assert.True(at >= 0, "no row " + product + "\n" + Screen.Show());
            // A row's check box comes before its label, so the last CheckBox ahead of the label is
            // the row's own.
            Screen.Tap(items.Take(at).Last(i => i.Target is Xamarin.Forms.CheckBox).Number);
        }

        [Fact]
        public void An_item_is_moved_to_another_list_once_one_is_chosen()
        {
            var list = OnServerList(50011, 50031);
            var other = AppFixture.Unique("Other");
            try
            {
                Screen.Tap("...");
                Screen.Tap("Move items");
                Assert.StartsWith("== SSLListMoveProductView", Screen.Show());
                Check("Crunchy Oats Cereal 18 Oz, 18 OZ");
                Screen.Tap("Move");
                Assert.StartsWith("== SSLChooseListView", Screen.Show());
                // Select with no list chosen does nothing.
                Screen.Tap("Select");
                Assert.StartsWith("== SSLChooseListView", Screen.Show());
                Screen.Tap("Add new list");
                Screen.Type("List name", other);
                Screen.Tap("Create");
                WaitForToast();
                // Creating a list from the chooser moves the checked item into it, so the cereal
                // leaves the source list.
                Assert.DoesNotContain("Crunchy Oats", Screen.Show());
                lock (app.State.Gate)
                    Assert.Contains("50031", app.Jordan.Lists.First(l => l["Name"]?.ToString() == other).ToJsonString());
                Back();
            }
            finally
            {
                lock (app.State.Gate) app.Jordan.Lists.RemoveAll(l => l["Name"]?.ToString() == other);
                DropList(list);
            }
        }

        /// <summary>The server's copy of the product <paramref name="code"/> on the list <paramref name="name"/>, null when it is not there.</summary>
        JsonNode OnServer(string name, long code)
        {
            lock (app.State.Gate)
                return app.Jordan.Lists.First(l => l["Name"]?.ToString() == name)["Products"]?.AsArray()
                    .FirstOrDefault(p => (long)p["ProductWDCode"] == code)?.DeepClone();
        }

        /// <summary>Waits for the app's queued product updates to reach the server.</summary>
        void WaitForServer(Func<bool> done)
        {
            // It polls up to 40 times at 250 ms, about 10 s, because the app sends item changes to
            // the server some time after the tap.
            for (int i = 0; i < 40 && !done(); i++)
            {
                Thread.Sleep(250);
                Screen.Settle();
            }
            Quiet();
            // The final check fails with the screen dump when the change never reached the server.
            Assert.True(done(), Screen.Show());
        }

        /// <summary>Opens Filter and Sort from the list's "..." menu.</summary>
        void OpenFilterAndSort()
        {
            Quiet();
            Assert.True(Screen.Show().StartsWith("== SSLListDetail"), Screen.Show());
            Screen.Tap("...");
            Screen.Tap("Filter and Sort");
            Assert.StartsWith("== SSLListFilterSortView", Screen.Show());
        }

        /// <summary>Flips the "Hide checked items" switch of Filter and Sort.</summary>
        void ToggleHideChecked()
        {
            Screen.Show();
            var items = Screen.Items.ToList();
            int at = items.FindIndex(i => i.Text == "Hide checked items");
            // The switch taken is the first one after the "Hide checked items" label, the one that
            // belongs to it.
            Screen.Tap(items.Skip(at).First(i => i.Target is Xamarin.Forms.Switch).Number);
        }

        [Fact]
        public void Checked_items_are_hidden_shown_again_and_cleared()
        {
            var list = OnServerList(50011, 50031, 50061);
            try
            {
                Check("Crunchy Oats Cereal 18 Oz, 18 OZ");
                Quiet();
                Assert.Contains("Checked Items", Screen.Show());
                // The tick must reach the server as IsChecked true before the filter is changed.
                WaitForServer(() => (bool?)OnServer(list, 50031)?["IsChecked"] == true);

                OpenFilterAndSort();
                ToggleHideChecked();
                Screen.Tap("Apply");
                Assert.DoesNotContain("Crunchy Oats", Screen.Show());
                // Checked items can be brought back from the list itself without reopening Filter
                // and Sort.
                Screen.Tap("Show checked items");
                Assert.Contains("Crunchy Oats", Screen.Show());

                // Cancel keeps the checked item; Remove takes it off the list and the server.
                Screen.Tap("Remove checked");
                Screen.Tap("Cancel");
                Assert.Contains("Crunchy Oats", Screen.Show());
                Screen.Tap("Remove checked");
                Screen.Tap("Remove");
                WaitForToast();
                Assert.DoesNotContain("Crunchy Oats", Screen.Show());
                Assert.Contains("Sunrise Orange Juice", Screen.Show());
                Assert.Null(OnServer(list, 50031));
                Back();
            }
            finally
            {
                // The setting is the app's, not the list's: it is set back before the list goes.
                try
                {
                    // If the test stopped on another screen, the setting is left as it is and only
                    // the list is dropped.
                    Quiet();
                    if (Screen.Show().StartsWith("== SSLListDetail"))
                    {
                        OpenFilterAndSort();
                        // The switch is flipped back only when a toggled switch sits above the
                        // "Hide images" label, so a test that failed before hiding does not turn
                        // hiding on.
                        if (Screen.Items.Any(i => i.Target is Xamarin.Forms.Switch sw && sw.IsToggled && Screen.Items.ToList().IndexOf(i) < Screen.Items.ToList().FindIndex(x => x.Text == "Hide images")))
                            ToggleHideChecked();
                        Screen.Tap("Apply");
                    }
                }
                finally
                {
                    DropList(list);
                }
            }
        }

        [Fact]
        public void Quantities_change_on_the_counter_and_the_list_sorts_by_category()
        {
            var list = OnServerList(50011, 50031, 50061);
            try
            {
                // Tapping the quantity "1" opens the row's counter; two plus taps then make 1 + 2
                // = 3 on the server, and one minus makes 2.
                TapInRow("Crunchy Oats Cereal 18 Oz, 18 OZ", "1");
                TapInRow("Crunchy Oats Cereal 18 Oz, 18 OZ", "plus");
                TapInRow("Crunchy Oats Cereal 18 Oz, 18 OZ", "plus");
                WaitForServer(() => (int?)OnServer(list, 50031)?["Quantity"] == 3);
                TapInRow("Crunchy Oats Cereal 18 Oz, 18 OZ", "minus");
                WaitForServer(() => (int?)OnServer(list, 50031)?["Quantity"] == 2);

                // By aisle the cereal (aisle 5) leads; by category Beverages comes before Breakfast.
                var screen = Screen.Show();
                Assert.True(screen.IndexOf("Crunchy Oats") < screen.IndexOf("Sunrise Orange"), screen);
                OpenFilterAndSort();
                // The sort picker, which reads "Aisle", is set to "Category" by typing into it.
                Screen.Type("Aisle", "Category");
                Screen.Tap("Apply");
                screen = Screen.Show();
                Assert.True(screen.IndexOf("Sunrise Orange") < screen.IndexOf("Crunchy Oats"), screen);
                Assert.Contains("\"Beverages\"", screen);
            }
            finally
            {
                try
                {
                    Quiet();
                    if (Screen.Show().StartsWith("== SSLListDetail"))
                    {
                        OpenFilterAndSort();
                        // The picker is found by its type and set back to Aisle, since the sort
                        // would otherwise carry into later tests.
                        Screen.Type(Screen.Items.First(i => i.Target is Xamarin.Forms.Picker).Number, "Aisle");
                        Screen.Tap("Apply");
                    }
                }
                finally
                {
                    DropList(list);
                }
            }
        }

        [Fact]
        public void A_new_term_entered_at_once_shows_its_own_products_not_the_last_ones()
        {
            var list = OnNewList();
            try
            {
                Screen.Type("Search products", "eggs");
                Assert.StartsWith("== SSLProductSearchResults", Screen.Show());
                Back();
                // The entry is found by its type because it still holds the earlier term "eggs".
                Screen.Type(Screen.Items.First(i => i.Target is Xamarin.Forms.Entry).Number, "milk");
                var screen = Screen.Show();
                Assert.StartsWith("== SSLProductSearchResults", screen);
                Assert.Contains("Valley 2% Milk", screen);
                // The results must be the new term's alone, with none of the egg products left
                // from before.
                Assert.DoesNotContain("Eggs", screen);
                Back();
                Screen.Tap("Cancel");
                Back();
            }
            finally
            {
                DropList(list);
            }
        }

        [Fact]
        public void The_clean_up_prompt_shows_for_a_list_untouched_over_375_days()
        {
            var old = AppFixture.Unique("Old");
            try
            {
                // Each pass makes the old list afresh and answers the prompt one way: first
                // Cancel, then Manage List.
                foreach (var answer in new[] { "Cancel", "Manage List" })
                {
                    // Signing out before the list is made means the next sign-in loads it with a
                    // last change 400 days back, past the 375 days the prompt waits for.
                    app.SignOut();
                    app.ServerList(old, DateTimeOffset.Now.AddDays(-400), 50011);
                    app.SignIn();
                    Screen.Tap("List");
                    var screen = app.WaitFor("SSLCleanUpPromptView");
                    Screen.Tap(answer);
                    screen = Screen.Show();
                    Assert.StartsWith("== SSLListOrganizer", screen);
                    // Manage puts the organizer in edit mode, where the lists can be deleted.
                    Assert.Equal(answer == "Manage List", screen.Contains("Delete list"));
                    if (answer == "Manage List")
                        Screen.Tap("Done");
                    // The list is removed at the end of each pass, so the next pass makes it again
                    // under the same name.
                    lock (app.State.Gate)
                        app.Jordan.Lists.RemoveAll(l => l["Name"]?.ToString() == old);
                }
            }
            finally
            {
                DropList(old);
            }
        }

        [Fact]
        public void All_items_moved_into_a_list_holding_one_of_them_add_up_its_quantity()
        {
            var list = OnServerList(50011, 50031);
            var target = AppFixture.Unique("Target");
            try
            {
                // The target list already holds 50031, so moving both items must merge the cereal
                // rather than add it twice.
                app.ServerList(target, DateTimeOffset.Now, 50031);
                app.PullToRefresh();
                Screen.Tap("...");
                Screen.Tap("Move items");
                Screen.Tap("Select all");
                Screen.Tap("Move");
                // The list the items come from cannot take them.
                Screen.Tap(list);
                Screen.Tap("Select");
                Assert.StartsWith("== SSLChooseListView", Screen.Show());
                Screen.Tap(target);
                Screen.Tap("Select");
                WaitForToast();
                Assert.DoesNotContain("Crunchy Oats", Screen.Show());
                // The target's 1 cereal plus the moved 1 make a quantity of 2 on the server.
                WaitForServer(() => (int?)OnServer(target, 50031)?["Quantity"] == 2);
                lock (app.State.Gate)
                    Assert.Equal(2, app.Jordan.Lists.First(l => l["Name"]?.ToString() == target)["Products"].AsArray().Count);
                Back();
            }
            finally
            {
                lock (app.State.Gate) app.Jordan.Lists.RemoveAll(l => l["Name"]?.ToString() == target);
                DropList(list);
            }
        }

        [Fact]
        public void An_items_note_is_edited_in_its_details()
        {
            var list = OnServerList(50031);
            try
            {
                Screen.Tap("Crunchy Oats Cereal 18 Oz, 18 OZ");
                Assert.StartsWith("== SSLProductOverview", Screen.Show());
                Screen.Tap("Note");
                Screen.Type("Note", "Two boxes");
                Screen.Tap("Done");
                // Saving the note raises a toast, which is waited out before the details are read.
                WaitForToast();
                Assert.Contains("Two boxes", Screen.Show());

                Back();
                // The first Back leaves the details and the second leaves the list.
                Back();
            }
            finally
            {
                DropList(list);
            }
        }
        #endregion
    }
}
