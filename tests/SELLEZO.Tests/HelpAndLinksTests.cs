using System;
using System.Linq;
using System.Threading.Tasks;
using Plugin.AppShortcuts;
using Xunit;

namespace SELLEZO.Tests
{
    /// <summary>
    /// Help from the More tab, the inbox from its bell and the More menu, the deep links and the
    /// three app shortcuts, driven through the host's screen. Each test ends on a tab root.
    /// </summary>
    [Collection("App")]
    public class HelpAndLinksTests
    {
        readonly AppFixture app;

        public HelpAndLinksTests(AppFixture app)
        {
            this.app = app;
        }

        #region helpers
        /// <summary>Android's back button until a tab's root shows.</summary>
        void BackToTab()
        {
            for (int i = 0; i < 8; i++)
            {
                if (app.Screen.Dialog == null && app.Screen.Show().Split('\n')[0].EndsWith("in MainPage > NavigationPage")
                    && app.Screen.TopPage.Navigation.NavigationStack.Count <= 1)
                    return;
                app.Screen.Back();
            }
        }

        /// <summary>Taps the toolbar's bell (its image shows whether unread messages wait).</summary>
        void TapBell()
        {
            app.Screen.Show();
            var bell = app.Screen.Items.FirstOrDefault(i => i.Kind == "ImageButton" && i.Text != null && i.Text.StartsWith("notification"));
            Assert.True(bell != null, "no bell on\n" + app.Screen.Show());
            app.Screen.Tap(bell.Number);
        }
        #endregion

        [Fact]
        public void Help_shows_the_faqs_the_rewards_help_and_the_contact()
        {
            app.SignIn();
            app.Screen.Tap("More");
            app.Screen.Tap("Help");
            var help = app.Screen.Show();
            Assert.StartsWith("== HelpView", help);
            Assert.Contains("What can I do with this app?", help);
            Assert.Contains("[dialer]", AppFixture.Printed(() => app.Screen.Tap("Call Now")));

            app.Screen.Tap("Coupons and Weekly Ad");
            Assert.Contains("How do I clip digital coupons?", app.Screen.Show());
            app.Screen.Back();

            // The rewards tile opens its own page of FAQ lists; a link in an answer opens the browser.
            app.Screen.Tap("Rewards");
            Assert.StartsWith("== RewardsView", app.Screen.Show());
            app.Screen.Tap(app.Screen.Items.First(i => i.Text != null && i.Text.StartsWith("Getting to know")).Number);
            Assert.Contains("Is there a fee to join?", app.Screen.Show());
            var link = app.Screen.Items.First(i => i.Text != null && i.Text.StartsWith("http"));
            Assert.Contains("[browser] " + link.Text, AppFixture.Printed(() => app.Screen.Tap(link.Number)));
            BackToTab();
            Assert.Contains("[Log Out]", app.Screen.Show());
        }

        [Fact]
        public void The_bell_on_the_savings_tab_opens_the_inbox_and_a_message_opens_its_link()
        {
            app.SignIn();
            app.Screen.Push("https://mellevio.example/profile", "Check your profile details");
            // The tab, not the Savings page's own title, which another test may have left showing.
            app.Screen.Show();
            app.Screen.Tap(app.Screen.Items.Last(i => i.Kind == "Tab" && i.Text == "Savings").Number);
            TapBell();
            // The inbox reads its messages from the app's database off the main thread.
            var inbox = app.WaitFor("Check your profile details");
            Assert.Contains("Tab \"Savings\" *", inbox);

            // The message is marked read off the main thread before its link opens My Profile.
            app.Screen.Tap("Check your profile details");
            var screen = app.WaitFor(AppFixture.Email);
            Assert.Contains("Tab \"More\" *", screen);
            // Back closes My Profile, on the More menu, whose Inbox shows the same message.
            app.Screen.Back();
            app.Screen.Tap("Inbox");
            app.WaitFor("Check your profile details");
            app.Screen.Tap("Close");
            Assert.Contains("[Log Out]", app.Screen.Show());
        }

        [Fact]
        public void A_push_while_the_app_is_on_savings_sets_the_bells_dot_at_once_and_reading_the_inbox_clears_it()
        {
            // Signing out empties the inbox, so the bell starts without its dot.
            app.SignOut();
            app.SignIn();
            app.Screen.Tap("Savings");
            Assert.Contains("ImageButton [notificationicon.png]", app.Screen.Show());

            app.Screen.Push("https://mellevio.example/home", "Fresh deals this week");
            Assert.Contains("ImageButton [notificationawarenessdot.png]", app.Screen.Show());

            // Reading the inbox marks its messages read and takes them out of the phone's inbox.
            TapBell();
            app.WaitFor("Fresh deals this week");
            app.Screen.Tap("Close");
            Assert.Contains("ImageButton [notificationicon.png]", app.Screen.Show());
            app.Screen.Tap("Home");
            Assert.Contains("ImageButton [notificationicon.png]", app.Screen.Show());

            app.Screen.Push("https://mellevio.example/home", "More deals this week");
            Assert.Contains("ImageButton [notificationawarenessdot.png]", app.Screen.Show());
        }

        [Fact]
        public void A_link_of_another_host_is_refused_by_the_phone()
        {
            app.SignIn();
            app.Screen.Tap("More");
            var refused = Assert.Throws<AndroidHost.ScreenException>(() => app.Screen.Open("https://mellevio.example.com/rewards"));
            Assert.Contains("no app on the phone opens", refused.Message);
            Assert.Contains("Tab \"More\" *", app.Screen.Show());
        }

        [Fact]
        public void Deep_links_without_an_id_open_home_and_the_coupon_recipe_and_list_starter_lists()
        {
            app.SignIn();
            app.Screen.Tap("More");
            app.Screen.Open("https://mellevio.example/home");
            Assert.Contains("Tab \"Home\" *", app.Screen.Show());

            app.Screen.Open("https://mellevio.example/recipes");
            app.WaitFor("All Recipes");
            BackToTab();

            app.Screen.Open("https://mellevio.example/liststarters");
            var starters = app.WaitFor("== SSLListStarterSeeAllPage (popup)");
            Assert.Contains("Breakfast Basics", starters);
            BackToTab();

            app.Screen.Open("https://mellevio.example/coupons");
            var coupons = app.WaitFor("Label \"All\"", 10);
            Assert.Contains("Tab \"Savings\" *", coupons);
            BackToTab();
        }

        [Fact]
        public async Task The_three_app_shortcuts_open_the_wallet_the_mystery_bonus_and_the_shopping_list()
        {
            app.SignIn();
            var shortcuts = (await CrossAppShortcuts.Current.GetShortcuts()).Select(s => s.Uri).ToList();
            Assert.Equal(new[] { App.ShortcutOption1, App.ShortcutOption2, App.ShortcutOption3 }.Select(o => App.AppShortcutUriBase + o), shortcuts);

            // Each shortcut's view opens after the app's pause once Home shows.
            app.Screen.Tap("More");
            app.Screen.Open(shortcuts[0]);
            var wallet = app.WaitFor("Switch on", 10);
            Assert.Contains("Tab \"Home\" *", wallet);
            Assert.DoesNotContain("Available Bonuses", wallet);
            // Back folds the wallet away.
            app.Screen.Back();

            app.Screen.Tap("More");
            app.Screen.Open(shortcuts[1]);
            app.WaitFor("Available Bonuses", 10);
            app.Screen.Back();

            app.Screen.Tap("More");
            app.Screen.Open(shortcuts[2]);
            app.WaitFor("== SSLListDetail (popup)", 10);
            BackToTab();
        }

        [Fact]
        public void Links_with_an_id_clip_the_coupon_or_open_the_list_starter_and_unknown_ids_stay_put()
        {
            app.FreshWithout("607202");
            app.Screen.Tap("More");
            // Savings lists the coupons, then clips the linked one into the wallet.
            app.Screen.Open("https://mellevio.example/coupons?cid=607202");
            app.WaitFor("Coupon Added", 10);
            Assert.Equal("LOADED", app.WalletState("607202"));

            // Signed in afresh, Savings has not listed its coupons yet; it finds no such coupon and says so.
            app.FreshWithout();
            app.Screen.Tap("More");
            app.Screen.Open("https://mellevio.example/coupons?cid=999999");
            app.WaitFor("This coupon has expired.", 10);
            app.Screen.Answer("OK");
            Assert.Contains("Tab \"Savings\" *", app.Screen.Show());
            BackToTab();

            // No recipe opens for an id the server does not know: Home stays.
            app.Screen.Open("https://mellevio.example/recipes?recipeid=R999");
            var screen = app.Screen.Show();
            Assert.StartsWith("== HomePage", screen);
            Assert.Contains("Tab \"Home\" *", screen);

            // A Branch link: the session's deep link path and its id route it.
            app.Screen.Open("https://link.mellevio.example/liststarters?liststarterid=LS1");
            Assert.Contains("Breakfast Basics", app.WaitFor("== ListStarterDetailViewAndroid (popup)"));
            BackToTab();
        }
    }
}
