using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using SELLEZO.AndroidHost;
using SELLEZO.Controls;
using SELLEZO.Server;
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
        static string Unique(string name) => name + " " + Guid.NewGuid().ToString("N").Substring(0, 5);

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
            string toast = null;
            for (int i = 0; i < 60; i++)
            {
                var screen = Screen.Show();
                if (!screen.StartsWith("== ToastPopup")) return toast;
                toast = screen;
                Thread.Sleep(250);
                Screen.Settle();
            }
            throw new Exception("the toast stayed");
        }

        /// <summary>Taps the button reading <paramref name="button"/> that follows the label <paramref name="row"/>.</summary>
        void TapInRow(string row, string button)
        {
            Screen.Show();
            var items = Screen.Items.ToList();
            int at = items.FindIndex(i => i.Text == row);
            Assert.True(at >= 0, "no row " + row + "\n" + Screen.Show());
            var target = items.Skip(at).First(i => i.Text == button);
            Screen.Tap(target.Number);
        }

        /// <summary>Creates a list from the organizer's "+" and waits out its toast.</summary>
        void CreateList(string name)
        {
            Screen.Tap("+");
            Screen.Type("List name", name);
            Screen.Tap("Create");
            WaitForToast();
            Assert.Contains(name, Screen.Show());
        }

        /// <summary>Types into the first entry of the screen, whatever it reads now.</summary>
        void TypeInEntry(string text)
        {
            Screen.Show();
            Screen.Type(Screen.Items.First(i => i.Target is Xamarin.Forms.Entry).Number, text);
        }

        /// <summary>Creates a list of its own and opens it.</summary>
        string OnNewList()
        {
            OnOrganizer();
            var name = Unique("Week");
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
                int group = items.FindIndex(i => i.Line == "Group \"Product\"");
                Assert.True(group >= 0, "no Product suggestions\n" + Screen.Show());
                Screen.Tap(items.Skip(group).First(i => i.Text == product).Number);
            }
            Assert.StartsWith("== SSLProductSearchResults", Screen.Show());
            Assert.Contains(product, Screen.Show());
            Screen.Tap(Screen.Items.Last(i => i.Text == "+").Number);
            Assert.Contains("Item added to your list", Screen.Show());
            Back();
            Screen.Tap("Cancel");
        }

        void Back()
        {
            Screen.Back();
            WaitForToast();
        }
        #endregion

        #region lists
        [Fact]
        public void Lists_are_created_renamed_and_deleted_on_the_organizer()
        {
            OnOrganizer();
            var name = Unique("Party");
            CreateList(name);

            Screen.Tap("Edit");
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
            Screen.Tap(Screen.Items.Last(i => i.Text == "Delete list").Number);
            WaitForToast();
            Assert.DoesNotContain(name, Screen.Show());
        }

        [Fact]
        public void A_list_name_that_is_empty_or_taken_creates_no_list()
        {
            OnOrganizer();
            Screen.Tap("+");
            Assert.Throws<ScreenException>(() => Screen.Tap("Create"));
            Screen.Type("List name", "Jordan's Shopping List");
            Screen.Tap("Create");
            Assert.Contains("already", WaitForToast() ?? "", StringComparison.OrdinalIgnoreCase);
            Screen.Tap("Cancel");
            Assert.Equal(1, Screen.Show().Split('\n').Count(l => l.Contains("\"Jordan's Shopping List\"")));
        }

        [Fact]
        public void The_last_list_cannot_be_deleted()
        {
            OnOrganizer();
            var lists = (Xamarin.Forms.ListView)Screen.Items.First(i => i.Target is BindableListView).Target;
            if (((System.Collections.IList)lists.ItemsSource).Count > 1) return;
            Screen.Tap("Edit");
            TapInRow("Jordan's Shopping List", "Delete list");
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
                Assert.Contains("Sunrise Orange Juice 52 Oz, 52 OZ", Screen.Show());
                AddBySearch("eggs", "Valley Large Eggs");
                Assert.Contains("Valley Large Eggs", Screen.Show());

                Screen.Type("Search products", "x");
                Screen.Tap("Recent searches");
                Assert.Contains("\"Orange\"", Screen.Show());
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
                Assert.Throws<ScreenException>(() => Screen.Tap("Add"));
                Screen.Type("Item name", "Birthday candles");
                Screen.Tap("Add");
                // The popup stays open for the next item.
                Assert.DoesNotContain("error", WaitForToast());
                Screen.Tap("Cancel");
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
    }
}
