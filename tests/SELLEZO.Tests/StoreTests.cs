using System.Linq;
using SELLEZO.AndroidHost;
using Xunit;
using AutoSuggestBox = dotMorten.Xamarin.Forms.AutoSuggestBox;

namespace SELLEZO.Tests
{
    /// <summary>
    /// The store locator (city and state, the phone's position, the map's pins and their popup),
    /// directions to a store and the first-run location prompt, driven through the host's screen.
    /// Each test starts from SignIn and ends on a tab root or onboarding; a test that changes my
    /// store gives the seeded store 1234 back in finally.
    /// </summary>
    [Collection("App")]
    public class StoreTests
    {
        const int SeededStore = 1234;
        readonly AppFixture app;

        public StoreTests(AppFixture app)
        {
            this.app = app;
        }

        /// <summary>Signed in, on the store locator opened from My Preferences (the map shows first).</summary>
        void OpenStoreLocator()
        {
            app.SignIn();
            Tab("More");
            app.Screen.Tap("My Preferences");
            app.Screen.Tap("Change my store");
            Assert.StartsWith("== SelectStorePage", app.Screen.Show());
        }

        /// <summary>Selects a tab (tabs are listed last).</summary>
        void Tab(string title)
        {
            app.Screen.Show();
            app.Screen.Tap(app.Screen.Items.Last(i => i.Kind == "Tab" && i.Text == title).Number);
        }

        /// <summary>Closes the locator (and what is over it) back to a tab root, the More tab on its menu.</summary>
        void Leave()
        {
            for (int i = 0; i < 10; i++)
            {
                app.WaitOutToast();
                if (app.Screen.Dialog != null) { app.Screen.Back(); continue; }
                var screen = app.Screen.Show();
                var header = screen.Split('\n')[0];
                if (header.StartsWith("== OnboardingPage")) return;
                if (header.Contains("in MainPage > NavigationPage") && app.Screen.TopPage.Navigation.NavigationStack.Count <= 1
                    && !(header.StartsWith("== ProfilePage") && !screen.Contains("[Log Out]")))
                    return;
                app.Screen.Back();
            }
        }

        /// <summary>Types a place into the search box and picks the suggestion the app offers for it, if any.</summary>
        void Search(string place)
        {
            app.Screen.Show();
            app.Screen.Type(app.Screen.Items.First(i => i.Target is AutoSuggestBox).Number, place);
            app.Screen.Show();
            var suggestion = app.Screen.Items.LastOrDefault(i => i.Kind == "Suggestion" && i.Text == place);
            if (suggestion != null)
                app.Screen.Tap(suggestion.Number);
        }

        void ShowList()
        {
            if (app.Screen.Show().Contains("storelistviewicon"))
                app.Screen.Tap("storelistviewicon.png");
        }

        int MyStoreOnServer()
        {
            lock (app.State.Gate) return (int)app.Jordan.Customer["SelfSelectedStoreWD"];
        }

        /// <summary>The server keeps the seeded store again; signing out drops the app's copy so the next sign-in reads it.</summary>
        void RestoreSeededStore()
        {
            lock (app.State.Gate) app.Jordan.Customer["SelfSelectedStoreWD"] = SeededStore;
            app.SignOut();
        }

        [Fact]
        public void Stores_are_found_by_city_and_state()
        {
            OpenStoreLocator();
            try
            {
                ShowList();
                Search("Orange Park, FL, USA");
                var list = app.Screen.Show();
                Assert.Contains("1520 Park Ave", list);
                Assert.Contains("1522 Park Ave", list);
                Assert.DoesNotContain("18 Riverside Ave", list);
            }
            finally { Leave(); }
        }

        [Fact]
        public void Stores_near_me_are_listed_from_the_phone_position()
        {
            OpenStoreLocator();
            try
            {
                ShowList();
                app.Screen.Tap("locationicon.png");
                var list = app.Screen.Show();
                Assert.Contains("2515 S Florida Ave", list);
                Assert.Contains("400 Cypress Gardens Blvd", list);
                Assert.DoesNotContain("Jacksonville", list);
            }
            finally { Leave(); }
        }

        [Fact]
        public void A_map_pin_opens_its_store_and_makes_it_my_store()
        {
            OpenStoreLocator();
            try
            {
                Search("32246");
                app.Screen.Show();
                app.Screen.Tap(app.Screen.Items.First(i => i.Kind == "Pin" && i.Text.StartsWith("9100 Beach Blvd")).Number);
                var popup = app.Screen.Show();
                Assert.StartsWith("== MapPinDisplayPopUpPage", popup);
                Assert.Contains("9100 Beach Blvd", popup);

                var printed = AppFixture.Printed(() => app.Screen.Tap("Make My Store"));
                Assert.Contains("[toast] Your store has been updated.", printed);
                Assert.Equal(1235, MyStoreOnServer());
                // Made from My Preferences, the store change starts a new MainPage on Home.
                Assert.StartsWith("== HomePage in MainPage", app.Screen.Show());
            }
            finally
            {
                Leave();
                RestoreSeededStore();
            }
        }

        [Fact]
        public void Directions_to_a_listed_store_open_the_maps_app()
        {
            OpenStoreLocator();
            try
            {
                ShowList();
                Search("32073");
                app.Screen.Tap("Store details");
                Assert.StartsWith("== SeeStoreDetailsPage", app.Screen.Show());
                app.Screen.Tap("Get directions");
                var printed = AppFixture.Printed(() => app.Screen.Tap("Google Maps"));
                Assert.Contains("[launcher] geo:0,0?q=1520+Park+Ave%2C+32073", printed);
            }
            finally { Leave(); }
        }

        [Fact]
        public void The_first_run_location_prompt_leads_to_a_store_near_me()
        {
            // A member with no store yet sees the prompt whenever the Home tab is chosen.
            lock (app.State.Gate) app.Jordan.Customer["SelfSelectedStoreWD"] = 0;
            try
            {
                app.SignOut();
                app.SignIn();
                Tab("More");
                Tab("Home");
                Assert.StartsWith("== LocationServicesPopUpPage", app.Screen.Show());

                // Closing the locator without a store puts it off until Home is chosen again.
                app.Screen.Tap("Select my MelleVio store");
                Assert.StartsWith("== SelectStorePage", app.Screen.Show());
                app.Screen.Tap("whitecloseicon.png");
                Assert.StartsWith("== HomePage in MainPage", app.Screen.Show());
                Tab("More");
                Tab("Home");
                Assert.StartsWith("== LocationServicesPopUpPage", app.Screen.Show());

                // Choosing a store opens the locator on the phone's position.
                app.Screen.Tap("Select my MelleVio store");
                Assert.StartsWith("== SelectStorePage", app.Screen.Show());
                ShowList();
                // The permission the locator was given also serves a later search near me.
                var printed = AppFixture.Printed(() => app.Screen.Tap("locationicon.png"));
                Assert.DoesNotContain("[alert]", printed);
                Assert.Contains("2515 S Florida Ave", app.Screen.Show());
                printed = AppFixture.Printed(() => app.TapInRow("2515 S Florida Ave, \nLakeland, Fl,33803", "Make My Store"));
                Assert.Contains("[toast] Your store has been updated.", printed);
                Assert.Equal(1410, MyStoreOnServer());
                app.WaitOutToast();
                var home = app.Screen.Show();
                Assert.Contains("in MainPage", home);
                Assert.DoesNotContain("LocationServicesPopUpPage", home);
            }
            finally
            {
                Leave();
                RestoreSeededStore();
            }
        }

        [Fact]
        public void A_store_search_refuses_a_place_it_cannot_read_and_says_when_none_is_near()
        {
            OpenStoreLocator();
            try
            {
                ShowList();
                // A city and state typed with one comma are searched; without a comma they are refused.
                Search("Orange Park, FL");
                Assert.Contains("1520 Park Ave", app.Screen.Show());
                var printed = AppFixture.Printed(() => Search("Orange Park FL"));
                Assert.Contains("[toast] Please enter a valid city, state or ZIP code.", printed);

                // A zip too short is refused with the same message, without a search.
                app.WaitOutToast();
                printed = AppFixture.Printed(() => Search("3207"));
                Assert.Contains("[toast] Please enter a valid city, state or ZIP code.", printed);

                app.WaitOutToast();
                printed = AppFixture.Printed(() => Search("Nowhere, ZZ, USA"));
                Assert.Contains("[toast] There are no MelleVio stores near Nowhere, ZZ.", printed);
                Assert.Contains("ListView (0 items)", app.Screen.Show());
            }
            finally { Leave(); }
        }
    }
}
