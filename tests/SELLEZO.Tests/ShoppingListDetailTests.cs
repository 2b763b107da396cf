using System;
using System.Linq;
using System.Threading;
using SELLEZO.AndroidHost;
using Xunit;
using Xunit.Abstractions;

namespace SELLEZO.Tests
{
    /// <summary>
    /// A list's finer jobs as a signed-in user works them: favourites, a product's details,
    /// moving items to another list, sorting and filtering a list.
    /// </summary>
    [Collection("App")]
    public class ShoppingListDetailTests
    {
        readonly AppFixture app;
        readonly ITestOutputHelper output;
        Screen Screen => app.Screen;

        public ShoppingListDetailTests(AppFixture app, ITestOutputHelper output)
        {
            this.app = app;
            this.output = output;
        }

        #region helpers
        static string Unique(string name) => name + " " + Guid.NewGuid().ToString("N").Substring(0, 5);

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

        void Back()
        {
            Screen.Back();
            WaitForToast();
        }

        /// <summary>Signed in, a list of its own created on the organizer and opened.</summary>
        string OnNewList()
        {
            app.SignIn();
            Screen.Tap("List");
            var name = Unique("Week");
            Screen.Tap("+");
            Screen.Type("List name", name);
            Screen.Tap("Create");
            WaitForToast();
            Screen.Tap(name);
            Assert.StartsWith("== SSLListDetail", Screen.Show());
            return name;
        }

        /// <summary>Deletes the list from the organizer's edit mode.</summary>
        void DeleteList(string name)
        {
            Assert.StartsWith("== SSLListOrganizer", Screen.Show());
            Screen.Tap("Edit");
            Screen.Show();
            var items = Screen.Items.ToList();
            int at = items.FindIndex(i => i.Text == name);
            Screen.Tap(items.Skip(at).First(i => i.Text == "Delete list").Number);
            Screen.Show();
            Screen.Tap(Screen.Items.Last(i => i.Text == "Delete list").Number);
            WaitForToast();
            Assert.DoesNotContain(name, Screen.Show());
        }

        /// <summary>Searches from the list, opens the product's results and adds the product (the last "+").</summary>
        void AddBySearch(string term, string product)
        {
            Screen.Type("Search products", term);
            Screen.Show();
            var items = Screen.Items.ToList();
            int group = items.FindIndex(i => i.Line == "Group \"Product\"");
            Screen.Tap(items.Skip(group).First(i => i.Text == product).Number);
            Assert.StartsWith("== SSLProductSearchResults", Screen.Show());
            Screen.Tap(Screen.Items.Last(i => i.Text == "+").Number);
            Back();
            Screen.Tap("Cancel");
        }

        /// <summary>Opens the "..." menu and taps <paramref name="item"/>; a tap the click regulator drops is tried again.</summary>
        void FromMenu(string item)
        {
            for (int i = 0; i < 5 && !Screen.Show().Contains("[" + item + "]"); i++)
            {
                if (Screen.Show().Contains("[...]")) Screen.Tap("...");
                if (Screen.Show().Contains("[" + item + "]")) break;
                Thread.Sleep(300);
                Screen.Settle();
            }
            Screen.Tap(item);
        }

        void Dump(string what) => output.WriteLine("---- " + what + "\n" + Screen.Show());
        #endregion

        /// <summary>From a list, opens the product's overview and makes it a favourite.</summary>
        void MakeFavourite(string row)
        {
            Screen.Tap(row);
            Assert.StartsWith("== SSLProductOverview", Screen.Show());
            Screen.Tap("Favorite");
            Assert.Contains("Added to favorites", WaitForToast());
            Assert.Contains("[Unfavorite]", Screen.Show());
            Screen.Tap("Close");
        }

        /// <summary>From the organizer, removes every favourite through the favourites' "Remove" mode.</summary>
        void RemoveAllFavourites()
        {
            Assert.StartsWith("== SSLListOrganizer", Screen.Show());
            if (!Screen.Show().Contains("\"Favorite Items\"")) return;
            Screen.Tap("Favorite Items");
            FromMenu("Remove from favorites");
            Screen.Tap("Select all");
            Screen.Tap("Done");
            Assert.Contains("removed from favorites", WaitForToast(), StringComparison.OrdinalIgnoreCase);
            Back();
        }

        void TapFirstCheckBox()
        {
            Screen.Show();
            Screen.Tap(Screen.Items.First(i => i.Target is Xamarin.Forms.CheckBox).Number);
        }

        #region favourites
        [Fact]
        public void A_product_made_a_favourite_shows_under_favourites_and_is_removed_from_there()
        {
            var list = OnNewList();
            AddBySearch("orange", "Sunrise Orange Juice 52 Oz");
            MakeFavourite("Sunrise Orange Juice 52 Oz, 52 OZ");
            Back();

            Screen.Tap("Favorite Items");
            Assert.StartsWith("== SSLFavoritesListView", Screen.Show());
            Assert.Contains("Sunrise Orange Juice, 52 OZ", Screen.Show());
            FromMenu("Filter and Sort");
            Assert.StartsWith("== SSLFavoriteFilterSortView", Screen.Show());
            Screen.Tap("Apply");
            Assert.Contains("Sunrise Orange Juice, 52 OZ", Screen.Show());

            FromMenu("Remove from favorites");
            // Done with nothing chosen removes nothing.
            Screen.Tap("Done");
            Assert.Contains("An error has occured", WaitForToast());
            Assert.Contains("Sunrise Orange Juice, 52 OZ", Screen.Show());
            TapFirstCheckBox();
            Screen.Tap("Done");
            Assert.Contains("Removed from favorites", WaitForToast());
            Assert.DoesNotContain("Sunrise Orange Juice", Screen.Show());
            Back();
            Assert.DoesNotContain("\"Favorite Items\"", Screen.Show());
            DeleteList(list);
        }

        [Fact]
        public void Favourites_are_added_to_another_list_from_its_plus_menu()
        {
            var first = OnNewList();
            AddBySearch("orange", "Sunrise Orange Juice 52 Oz");
            AddBySearch("eggs", "Valley Large Eggs");
            MakeFavourite("Sunrise Orange Juice 52 Oz, 52 OZ");
            MakeFavourite("Valley Large Eggs, 12 CT");
            // Favourites already on the list are not offered again.
            Screen.Tap("+");
            Screen.Tap("Add from favorites");
            Assert.DoesNotContain("Sunrise Orange Juice", Screen.Show());
            Back();
            Back();

            var second = OnNewList();
            Screen.Tap("+");
            Screen.Tap("Add from favorites");
            output.WriteLine(Screen.Show());
            Assert.Contains("Sunrise Orange Juice, 52 OZ", Screen.Show());
            Assert.Contains("Valley Large Eggs", Screen.Show());
            Screen.Tap("Add all");
            output.WriteLine(Screen.Show());
            Screen.Tap("Add");
            output.WriteLine(WaitForToast() ?? "");
            output.WriteLine(Screen.Show());
            Assert.Contains("Sunrise Orange Juice 52 Oz, 52 OZ", Screen.Show());
            Assert.Contains("Valley Large Eggs, 12 CT", Screen.Show());
            Back();
            RemoveAllFavourites();
            DeleteList(first);
            DeleteList(second);
        }
        #endregion

        #region details
        [Fact]
        public void A_note_is_added_to_a_product_and_an_unchanged_note_saves_nothing()
        {
            var list = OnNewList();
            AddBySearch("orange", "Sunrise Orange Juice 52 Oz");
            Screen.Tap("Sunrise Orange Juice 52 Oz, 52 OZ");
            Screen.Tap("Note");
            Assert.StartsWith("== ProductNoteView", Screen.Show());
            // Nothing typed: Done closes without a call.
            Screen.Tap("Done");
            Assert.Null(WaitForToast());
            Screen.Tap("Note");
            Screen.Type("Note", "Pulp free");
            Screen.Tap("Done");
            Assert.Contains("Note added", WaitForToast() ?? "", StringComparison.OrdinalIgnoreCase);
            output.WriteLine(Screen.Show());
            Assert.Contains("Pulp free", Screen.Show());
            Screen.Tap("Full details");
            Assert.StartsWith("== SSLListProductDetailsView", Screen.Show());
            Assert.Contains("Save $1.00 on one Sunrise Orange Juice", Screen.Show());
            Screen.Back();
            Screen.Tap("Close");
            Back();
            DeleteList(list);
        }

        [Fact]
        public void A_generic_item_gets_another_category_but_a_product_keeps_its_own()
        {
            var list = OnNewList();
            AddBySearch("orange", "Sunrise Orange Juice 52 Oz");
            Screen.Tap("Sunrise Orange Juice 52 Oz, 52 OZ");
            Assert.DoesNotContain("Edit category", Screen.Show());
            Screen.Tap("Close");

            Screen.Tap("+");
            Screen.Tap("Add a generic item");
            Screen.Type("Item name", "Candles");
            Screen.Tap("Add");
            WaitForToast();
            Screen.Tap("Cancel");
            Screen.Tap("Candles");
            Screen.Tap("Edit category");
            Assert.StartsWith("== SSLChooseCategoryListView", Screen.Show());
            Screen.Tap("Dairy");
            Screen.Tap("Save");
            output.WriteLine(WaitForToast() ?? "");
            Assert.Contains("\"Dairy\"", Screen.Show());
            Screen.Tap("Close");
            Back();
            DeleteList(list);
        }
        #endregion

        #region move and filter
        [Fact]
        public void Items_are_moved_to_another_list()
        {
            var target = OnNewList();
            Back();
            var list = OnNewList();
            AddBySearch("orange", "Sunrise Orange Juice 52 Oz");
            AddBySearch("eggs", "Valley Large Eggs");
            FromMenu("Move items");
            Assert.Contains("[Move]", Screen.Show());
            Screen.Tap("Valley Large Eggs, 12 CT");
            Screen.Tap("Move");
            Assert.StartsWith("== SSLChooseListView", Screen.Show());
            Screen.Tap(target);
            output.WriteLine(Screen.Show());
            Screen.Tap("Select");
            output.WriteLine(WaitForToast() ?? "");
            output.WriteLine(Screen.Show());
            for (int k = 0; k < 3 && !Screen.Show().StartsWith("== SSLListDetail"); k++) Screen.Back();
            Assert.DoesNotContain("Valley Large Eggs", Screen.Show());
            Back();
            Screen.Tap(target);
            Assert.Contains("Valley Large Eggs, 12 CT", Screen.Show());
            Back();
            DeleteList(list);
            DeleteList(target);
        }

        [Fact]
        public void Checked_items_are_hidden_by_the_list_filter()
        {
            var list = OnNewList();
            AddBySearch("orange", "Sunrise Orange Juice 52 Oz");
            AddBySearch("eggs", "Valley Large Eggs");
            TapFirstCheckBox();
            Assert.Contains("Checked Items", Screen.Show());
            FromMenu("Filter and Sort");
            Assert.StartsWith("== SSLListFilterSortView", Screen.Show());
            Screen.Show();
            Screen.Tap(Screen.Items.First(i => i.Target is Xamarin.Forms.Switch).Number);
            Screen.Tap("Apply");
            output.WriteLine(Screen.Show());
            Assert.DoesNotContain("Checked Items", Screen.Show());
            FromMenu("Filter and Sort");
            Screen.Show();
            Screen.Tap(Screen.Items.First(i => i.Target is Xamarin.Forms.Switch).Number);
            Screen.Tap("Apply");
            Assert.Contains("Checked Items", Screen.Show());
            Back();
            DeleteList(list);
        }
        #endregion

        #region coupons
        [Fact]
        public void A_coupon_matched_to_a_list_item_is_clipped_from_its_details_and_unclipped_from_the_list()
        {
            var list = OnNewList();
            AddBySearch("cereal", "Crunchy Oats Cereal 18 Oz");
            Screen.Tap("Crunchy Oats Cereal 18 Oz, 18 OZ");
            output.WriteLine(Screen.Show());
            Screen.Tap("Clip coupon");
            Assert.Contains("Coupon added to your wallet", WaitForToast() ?? "");
            Screen.Tap("Close");
            Screen.Tap("Coupons and Deals");
            output.WriteLine(Screen.Show());
            Assert.Contains("Crunchy Oats", Screen.Show());
            Screen.Show();
            var items = Screen.Items.ToList();
            int at = items.FindIndex(i => i.Text != null && i.Text.Contains("Crunchy Oats"));
            Screen.Tap(items.Skip(at).First(i => i.Text == "Remove").Number);
            output.WriteLine(WaitForToast() ?? "");
            output.WriteLine(Screen.Show());
            Assert.DoesNotContain("Crunchy Oats", Screen.Show());
            Screen.Tap("My Products");
            Back();
            DeleteList(list);
        }
        #endregion
    }
}
