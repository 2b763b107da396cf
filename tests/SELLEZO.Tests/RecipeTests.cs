/*
 * Exercises recipes and list starters on screen: browsing by category, detail pages, favourites,
 * filters, sorting, ratings, and adding ingredients to the shopping list. The helpers read the
 * shown screen as text and as numbered items, find items by their order on screen, and tap them by
 * number. Effects on the list are checked against the server's stored lists as JSON, read under
 * app.State.Gate. Most tests end with BackToTab so the shared app is left on a tab root.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SELLEZO.AndroidHost;
using Xunit;

namespace SELLEZO.Tests
{
    /// <summary>
    /// Recipes and list starters as a signed-in user reaches them: Home's recommended recipes and
    /// its "See all" (the recipes page), the list organizer's list-starter carousel, and deep links.
    /// </summary>
    [Collection("App")]
    public class RecipeTests
    {
        readonly AppFixture app;
        Screen Screen => app.Screen;

        public RecipeTests(AppFixture app)
        {
            this.app = app;
        }

        #region Helpers

        /// <summary>Signed in, on the Home tab.</summary>
        void Home()
        {
            app.SignIn();
            Screen.Tap("Home");
        }

        /// <summary>
        /// Signed in, on the List tab once it shows a shopping list (the app makes a first list
        /// for a new member while it starts).
        /// </summary>
        void ListTab()
        {
            app.SignIn();
            // Up to 20 tries half a second apart, about ten seconds, tapping List each time
            // because the first list may appear only after sign-in.
            for (int i = 0; i < 20; i++)
            {
                Screen.Tap("List");
                if (Screen.Show().Contains("Jordan's Shopping List"))
                    return;
                System.Threading.Thread.Sleep(500);
            }
            // Stops the test here instead of going on without a list.
            Assert.Fail("the List tab shows no shopping list");
        }

        /// <summary>Home's "Recommended Recipes" section: its "See all" opens the recipes page.</summary>
        void OpenRecipes()
        {
            Home();
            Screen.Show();
            var items = Screen.Items.ToList();
            // Index of the section header in the item list, or -1 when Home has no such section.
            var header = items.FindIndex(i => i.Text == "Recommended Recipes");
            Assert.True(header >= 0, "Home shows no recommended recipes");
            // Skipping to the header makes this the "See all" of the recipes section, not of an
            // earlier section.
            Screen.Tap(items.Skip(header).First(i => i.Text == "See all").Number);
            // The recipes page shows as a MainPage popup.
            Assert.StartsWith("== MainPage (popup)", Screen.Show());
        }

        /// <summary>
        /// The number of the line reading the last text, found after the lines reading the texts
        /// before it, in order (e.g. a recipe's button after the recipe after a section header).
        /// </summary>
        int After(params string[] texts)
        {
            Screen.Show();
            var items = Screen.Items.ToList();
            // Starting at -1 makes the first search begin at item 0; each later search starts just
            // past the last match, so the texts must appear in the given order.
            int at = -1;
            foreach (var text in texts)
            {
                // For example, After("Breakfast", "See all") skips every "See all" before the
                // Breakfast header and takes the first one after it.
                at = items.FindIndex(at + 1, i => i.Text == text);
                Assert.True(at >= 0, $"nothing reads \"{text}\" after {string.Join(" > ", texts)}");
            }
            // Returns the item's screen number, not its index in the list.
            return items[at].Number;
        }

        /// <summary>The recipe names in the shown list, in order (the line under each "Item #n").</summary>
        string[] ListedRecipes()
        {
            var lines = Screen.Show().Split('\n');
            var result = new System.Collections.Generic.List<string>();
            // Stops one line early because each step reads the line after it.
            for (int i = 0; i < lines.Length - 1; i++)
            {
                var m = Regex.Match(lines[i + 1], "Label \"(.*)\"");
                // A name counts only when the line after an "Item #" line is a Label; any other
                // line is skipped.
                if (lines[i].Contains("Item #") && m.Success)
                    result.Add(m.Groups[1].Value);
            }
            return result.ToArray();
        }

        /// <summary>The sort button of the recipe list: the button after the filter button.</summary>
        void TapSort()
        {
            Screen.Show();
            var filters = Screen.Items.First(i => i.Kind == "Button" && i.Text.StartsWith("Filters"));
            // The sort button's text is the current sort ("Newest" or "Cooking time"), so it is
            // found as the item numbered right after the Filters button.
            Screen.Tap(filters.Number + 1);
        }

        /// <summary>Closes popups (toasts included) until a tab root shows.</summary>
        void BackToTab()
        {
            // At most ten Backs; stops as soon as no popup shows.
            for (int i = 0; i < 10 && Screen.Show().Contains("(popup)"); i++)
                Screen.Back();
        }

        static int Number(string screen, string before)
        {
            // Finds "before]" ending a line, then a numbered Label holding only digits on the next
            // line, and returns those digits: a "Yes]" line followed by a line reading 12 Label
            // "5" gives 5.
            var m = Regex.Match(screen, Regex.Escape(before) + @"\]\s*\n\s*\d+\s+Label ""(\d+)""");
            Assert.True(m.Success, $"no count after [{before}]");
            return int.Parse(m.Groups[1].Value);
        }

        string ListJson()
        {
            // The server's lists, one JSON string per line, read under the gate the server state
            // shares.
            lock (app.State.Gate)
                return string.Join("\n", app.Jordan.Lists.Select(l => l.ToJsonString()));
        }

        #endregion

        #region Jobs

        [Fact]
        public void Browse_recipes_by_category_carousel_and_see_all()
        {
            OpenRecipes();
            var page = Screen.Show();
            // Category buttons: "All" plus the categories of the carousel type.
            Assert.Contains("Label \"All Recipes\"", page);
            Assert.Contains("Label \"Quick & Easy\"", page);
            Assert.Contains("Label \"Recipe of the month\"", page);
            Assert.Contains("Label \"Lemon Garlic Salmon\"", page);
            Assert.Contains("Label \"Dinner\"", page);

            Screen.Tap("Quick & Easy");
            page = Screen.Show();
            Assert.StartsWith("== RecipeCategoryView (popup)", page);
            Assert.Contains("Label \"2 recipes\"", page);
            // Sorted on both sides so the check ignores the order the category lists its recipes
            // in.
            Assert.Equal(new[] { "Veggie Stir-Fry", "Shrimp Tacos" }.OrderBy(x => x), ListedRecipes().OrderBy(x => x));
            Screen.Back();

            // Several sections have a "See all"; After picks the one following the Breakfast
            // header.
            Screen.Tap(After("Breakfast", "See all"));
            page = Screen.Show();
            Assert.Contains("Label \"Breakfast\"", page);
            Assert.Equal(new[] { "Overnight Oats with Banana", "Spinach Omelette" }.OrderBy(x => x), ListedRecipes().OrderBy(x => x));
            BackToTab();
        }

        [Fact]
        public void View_a_recipe_with_ingredients_steps_nutrition_and_similar_recipes_then_share_it()
        {
            OpenRecipes();
            Screen.Tap("All Recipes");
            Screen.Tap("Spinach Omelette");
            var page = Screen.Show();
            Assert.StartsWith("== SingleRecipeDetailView (popup)", page);
            Assert.Contains("\"1 cup Baby spinach\"", page);
            Assert.Contains("\"Whisk the eggs with a pinch of salt.\"", page);
            Assert.Contains("Calories 240", page);
            Assert.Contains("\"Similar Recipes\"", page);
            Assert.Contains("\"Overnight Oats with Banana\"", page);

            var shared = AppFixture.Printed(() => Screen.Tap("Share"));
            Assert.Contains("[share] Spinach Omelette", shared);
            Assert.Contains("Whisk the eggs", shared);

            // A similar recipe opens its own detail.
            Screen.Tap("Overnight Oats with Banana");
            Assert.Contains("\"Refrigerate overnight.\"", Screen.Show());
            BackToTab();
        }

        [Fact]
        public void Save_a_recipe_as_a_favourite_from_Home_and_remove_it_on_the_recipes_page()
        {
            Home();
            var heart = After("Recommended Recipes", "Veggie Stir-Fry", "Save to favorites");
            Screen.Tap(heart);
            Screen.Show();
            // The same item number now reads "Remove from favorites", so the heart switched in
            // place.
            Assert.Equal("Remove from favorites", Screen.Items.First(i => i.Number == heart).Text);

            // The recipes page lists it among the favourites; its heart there removes it.
            OpenRecipes();
            // Only the text between the favourites header and the "Dinner" label is searched,
            // which is the favourites section.
            Assert.Contains("Veggie Stir-Fry", Screen.Show().Split("Favorite Recipes")[1].Split("\"Dinner\"")[0]);
            Screen.Tap(After("Favorite Recipes", "Veggie Stir-Fry", "Remove from favorites"));
            // After removal the recipe is gone from everything above the "Dinner" section.
            Assert.DoesNotContain("Veggie Stir-Fry", Screen.Show().Split("\"Dinner\"")[0]);
            BackToTab();
        }

        [Fact]
        public void Save_a_recipe_as_a_favourite_from_its_detail_and_from_a_category_list()
        {
            OpenRecipes();
            Screen.Tap("All Recipes");
            var heart = After("Spinach Omelette", "Save to favorites");
            Screen.Tap(heart);
            Screen.Show();
            Assert.Equal("Remove from favorites", Screen.Items.First(i => i.Number == heart).Text);

            Screen.Tap("Spinach Omelette");
            // The part after the first label with the recipe's name is the detail's content,
            // including its heart button.
            Assert.Contains("Button [Remove from favorites]", Screen.Show().Split("Label \"Spinach Omelette\"")[1]);
            // Starting from Back picks the heart under the detail's title.
            Screen.Tap(After("Back", "Spinach Omelette", "Remove from favorites"));
            Assert.Contains("Button [Save to favorites]", Screen.Show().Split("Label \"Spinach Omelette\"")[1]);
            BackToTab();
        }

        [Fact]
        public void Add_a_recipes_ingredients_to_the_shopping_list()
        {
            ListTab();
            Screen.Open("https://mellevio.example/recipes?recipeid=R103");
            Screen.Tap("Add ingredients to list");
            var popup = Screen.Show();
            Assert.StartsWith("== RecipeAddToShopinglistView (popup)", popup);
            // The item numbered just before the "1  Lime" line unselects it, so three ingredients
            // remain to add.
            Screen.Tap(After("Deselect all", "1  Lime") - 1);
            Screen.Tap("Add 3 items");
            Assert.Contains("Ingredients added to your list", Screen.Show());
            var lists = ListJson();
            Assert.Contains("1 lb Raw shrimp, peeled", lists);
            Assert.Contains("8  Corn tortillas", lists);
            // The unselected ingredient never reaches the server's list.
            Assert.DoesNotContain("1  Lime", lists);
            BackToTab();
        }

        [Fact]
        public void Start_a_list_from_a_list_starter_in_the_list_organizer_carousel()
        {
            ListTab();
            Screen.Tap("Salmon Dinner");
            var page = Screen.Show();
            Assert.StartsWith("== ListStarterDetailView", page);
            Assert.Contains("Fresh Atlantic Salmon Fillet, 1 LB", page);
            // As in the recipe popup, the item before the spinach line unselects it, leaving two
            // items.
            Screen.Tap(After("Salmon Dinner", "Greenfield Baby Spinach, 5 OZ") - 1);
            Screen.Tap("Add 2 items to list");
            Assert.Contains("Ingredients added to your list", Screen.Show());
            var lists = ListJson();
            Assert.Contains("Fresh Atlantic Salmon", lists);
            BackToTab();

            // The carousel's last item opens every list starter.
            Screen.Tap("See all");
            page = Screen.Show();
            Assert.StartsWith("== SSLListStarterSeeAllPage (popup)", page);
            Screen.Tap("Breakfast Basics");
            Assert.Contains("Valley 2% Milk, 1 GAL", Screen.Show());
            BackToTab();
        }

        #endregion

        #region Rules and error paths

        [Fact]
        public void Filters_narrow_the_list_to_recipes_in_every_chosen_category_and_none_fit_two_meals()
        {
            OpenRecipes();
            Screen.Tap("All Recipes");
            Screen.Tap("Filters");
            Screen.Tap("Dietary Need");
            Screen.Tap("Vegetarian");
            // The button shows the count before the filter is applied.
            Assert.Contains("Button [Show 2 recipes]", Screen.Show());
            Screen.Tap("Show 2 recipes");
            Assert.Equal(new[] { "Overnight Oats with Banana", "Veggie Stir-Fry" }.OrderBy(x => x), ListedRecipes().OrderBy(x => x));
            Assert.Contains("Button [Filters (1)]", Screen.Show());

            // Breakfast and Dinner together: nothing is both.
            Screen.Tap("Filters (1)");
            Screen.Tap("Meal");
            Screen.Tap("Dinner");
            // A recipe must be in every chosen category, and none is both breakfast and dinner, so
            // the count drops to zero.
            Screen.Tap("Breakfast");
            Assert.Contains("Button [Show 0 recipes]", Screen.Show());
            Screen.Tap("Show 0 recipes");
            Assert.Contains("Label \"0 recipes\"", Screen.Show());
            Assert.Empty(ListedRecipes());
            BackToTab();
        }

        [Fact]
        public void Sorting_by_cooking_time_puts_the_quickest_first_and_is_kept()
        {
            OpenRecipes();
            Screen.Tap("All Recipes");
            TapSort();
            Screen.Tap("Cooking time");
            Screen.Tap("Close");
            var listed = ListedRecipes();
            Assert.Equal("Overnight Oats with Banana", listed.First());
            // The slowest recipe ends the list.
            Assert.Equal("Lemon Garlic Salmon", listed.Last());
            Screen.Back();

            // Reopened, the list keeps the chosen order; then it goes back to newest first.
            Screen.Tap("All Recipes");
            // On reopening, the sort button still shows the chosen order.
            Assert.Contains("Button [Cooking time]", Screen.Show());
            TapSort();
            Screen.Tap("Newest");
            Screen.Tap("Close");
            // The oats recipe is also first when sorted by newest, so the button text is what
            // shows the sort changed.
            Assert.Equal("Overnight Oats with Banana", ListedRecipes().First());
            Assert.Contains("Button [Newest]", Screen.Show());
            BackToTab();
        }

        [Fact]
        public void A_rating_counts_once_per_device_and_switches_between_yes_and_no()
        {
            OpenRecipes();
            Screen.Tap("All Recipes");
            Screen.Tap("Shrimp Tacos");
            Screen.Tap("No");
            var page = Screen.Show();
            // Counts after the first No, which is the device's one vote.
            int yes = Number(page, "Yes"), no = Number(page, "No");
            // A second No from the same device changes neither count.
            Screen.Tap("No");
            page = Screen.Show();
            Assert.Equal((yes, no), (Number(page, "Yes"), Number(page, "No")));
            Screen.Tap("Yes");
            page = Screen.Show();
            // Switching to Yes moves the device's vote, so the total stays the same.
            Assert.Equal((yes + 1, no - 1), (Number(page, "Yes"), Number(page, "No")));
            // Integer percentage of the unchanged total: with yes 3 and no 2 after the first No,
            // the switch gives 4 of 5, so "80% would make this again".
            Assert.Contains($"{100 * (yes + 1) / (yes + no)}% would make this again", page);
            BackToTab();
        }

        [Fact]
        public void Printing_without_a_print_engine_ends_in_the_apps_error_toast()
        {
            app.SignIn();
            Screen.Open("https://mellevio.example/recipes?recipeid=R100");
            Assert.StartsWith("== SingleRecipeDetailView (popup)", Screen.Show());
            Screen.Tap("Print");
            // The toast's text is matched as the app spells it.
            Assert.Contains("An error has occured.", Screen.Show());
            BackToTab();
        }

        [Fact]
        public void Adding_no_ingredients_or_no_list_starter_items_adds_nothing()
        {
            ListTab();
            // Snapshot of the server's lists, compared at the end to prove nothing was added.
            var before = ListJson();
            Screen.Open("https://mellevio.example/recipes?recipeid=R102");
            Screen.Tap("Add ingredients to list");
            Screen.Tap("Deselect all");
            Screen.Tap("Add 0 items");
            // With nothing selected, the recipe popup shows its failure message.
            Assert.Contains("We could not add the ingredients.", Screen.Show());
            BackToTab();

            Screen.Tap("List");
            Screen.Tap("Breakfast Basics");
            Screen.Tap("Deselect all");
            // With nothing selected the list starter has no "Add 0 items to list" button to tap,
            // so Tap throws ScreenException.
            Assert.Throws<ScreenException>(() => Screen.Tap("Add 0 items to list"));
            Assert.Equal(before, ListJson());
            BackToTab();
        }

        [Fact]
        public void A_second_yes_on_a_recipe_is_not_sent_again()
        {
            app.SignIn();
            Screen.Open("https://mellevio.example/recipes?recipeid=R102");
            Screen.Tap("Yes");
            // The first Yes was sent; a second Yes prints no SaveRecipeLikes call.
            Assert.DoesNotContain("SaveRecipeLikes", AppFixture.Printed(() => Screen.Tap("Yes")));
            BackToTab();
        }

        #endregion
    }
}
