/*
 * Exercises the Rewards tab and its wallet sheet as the seeded member app.Jordan, by tapping
 * through the Screen and checking both the rendered text and the server's records in app.State.
 * Changes to those records are made under app.State.Gate. OnRewards signs in, optionally resets
 * rewards, and reaches Rewards through More so that the page appears again and reloads.
 * ResetRewards unloads the Mystery Bonus and booster offers and clears the app's stored hash so
 * that reload is not skipped. Since ToggleWallet only flips the one switch, tests that open the
 * wallet close it again in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SELLEZO.AndroidHost;
using SELLEZO.Server;
using Xamarin.Forms;
using Xunit;
using Xunit.Abstractions;

namespace SELLEZO.Tests
{
    /// <summary>
    /// The wallet sheet and the Rewards tab as a signed-in user works them: the card barcode at
    /// checkout, points and their expiry, points history, clipped coupons, Mystery Bonus offers,
    /// boosters with their qualifying products, the congratulations popup and the tutorial.
    /// </summary>
    [Collection("App")]
    public class WalletAndRewardsTests
    {
        readonly AppFixture app;
        readonly ITestOutputHelper output;
        Screen Screen => app.Screen;

        public WalletAndRewardsTests(AppFixture app, ITestOutputHelper output)
        {
            this.app = app;
            this.output = output;
        }

        #region helpers
        /// <summary>Puts rewards back as seeded: no Mystery Bonus or booster active but the earned one, no congratulations seen.</summary>
        void ResetRewards()
        {
            // The server's records are changed under Gate, the lock these tests use around them.
            lock (app.State.Gate)
            {
                // Campaigns starting 7073 or 8074 are the Mystery Bonus and booster offers the
                // tests below activate. 807403 is skipped so it keeps its state, and the
                // congratulations test relies on that booster being earned.
                foreach (var w in app.Jordan.Wallet.Where(w => (w.CampaignId.StartsWith("7073") || w.CampaignId.StartsWith("8074")) && w.CampaignId != "807403"))
                    w.State = "UNLOADED";
                // With Congrats emptied, the earned booster's popup shows again on the next visit.
                app.Jordan.Congrats.Clear();
            }
            // The Rewards tab reloads its offers only when the server's answer differs from the last one the app saw.
            Settings.ApplicationSettings.AllRewardsHash = null;
        }

        /// <summary>Closes congratulations popups (one per earned reward) if any are up.</summary>
        void DismissCongrats()
        {
            // At most five popups are closed, and the loop stops as soon as the top page is
            // neither of the two congratulation pages.
            for (int i = 0; i < 5; i++)
            {
                var header = Screen.Show().Split('\n')[0];
                if (!header.Contains("RewardsCongratsPage") && !header.Contains("ThemedMBOActivationModal")) return;
                Screen.Tap("Awesome!");
            }
        }

        /// <summary>Signed in, on the Rewards tab, freshly appeared (its view model reloads on appearing).</summary>
        string OnRewards(bool dismissCongrats = true, bool reset = false)
        {
            app.SignIn();
            // The reset runs after sign-in and before the tab appears, so the reload sees the
            // reset records.
            if (reset) ResetRewards();
            // Tapping More before Rewards makes Rewards a fresh selection even when it was already
            // the current tab.
            Screen.Tap("More");
            Screen.Tap("Rewards");
            if (dismissCongrats) DismissCongrats();
            return Screen.Show();
        }

        /// <summary>The wallet sheet's switch (the page shows one sheet).</summary>
        void ToggleWallet()
        {
            Screen.Show();
            // First throws when no switch is on screen.
            Screen.Tap(Screen.Items.First(i => i.Target is Switch).Number);
        }

        /// <summary>
        /// Walks the logical tree depth-first, each child before its own children, to reach views
        /// the screen text does not show, such as the barcode image.
        /// </summary>
        static IEnumerable<Element> Descendants(Element e)
        {
            foreach (var child in ((IElementController)e).LogicalChildren)
            {
                yield return child;
                foreach (var d in Descendants(child)) yield return d;
            }
        }

        #endregion

        [Fact]
        public void The_wallet_sheet_shows_the_loyalty_card_barcode_at_checkout()
        {
            OnRewards();
            ToggleWallet();
            try
            {
                var screen = Screen.Show();
                Assert.Contains("Scan this barcode at checkout", screen);
                Assert.Contains("4200100200300", screen);
                // The barcode image encodes the number shown under it.
                var image = Descendants(Screen.TopPage).OfType<ZXing.Net.Mobile.Forms.ZXingBarcodeImageView>().Single();
                // Single fails unless exactly one barcode view is in the page's tree, and its
                // value must contain the card number shown.
                Assert.Contains("4200100200300", image.BarcodeValue);
            }
            finally
            {
                // Closes the sheet again, because ToggleWallet only flips the switch and the next
                // test expects it closed.
                ToggleWallet();
            }
        }

        [Fact]
        public void Points_show_their_balance_dollar_value_and_expiry()
        {
            var screen = OnRewards();
            // The balance label's text is quoted in the rendered screen.
            Assert.Contains("\"2,372\"", screen);
            Assert.Contains("420 points expire on", screen);

            ToggleWallet();
            try
            {
                // A balance with a thousands separator still shows its dollar value in brackets.
                Assert.Contains("2,372 points ($23.7", Screen.Show());
            }
            finally
            {
                ToggleWallet();
            }
        }

        [Fact]
        public void Points_history_lists_the_latest_twenty_and_loads_more()
        {
            OnRewards();
            Screen.Tap("Points History");
            var screen = Screen.Show();
            Assert.StartsWith("== PointsHistoryPage", screen);
            // The first page holds twenty rows.
            Assert.Contains("ListView (20 items)", screen);
            Assert.Contains("+275 points", screen);
            // A redemption shows what it saved as a positive amount.
            Assert.Contains("(Saved $0.50)", screen);

            Screen.Tap("Load more");
            screen = Screen.Show();
            // Load more adds the remaining two, 22 in all.
            Assert.Contains("ListView (22 items)", screen);
            Assert.Contains("+420 points", screen);

            // Everything is loaded: another tap asks for nothing more.
            Screen.Tap("Load more");
            Assert.Contains("ListView (22 items)", Screen.Show());
            Screen.Back();
        }

        [Fact]
        public void A_clipped_coupon_shows_in_my_clipped_savings_and_can_be_removed()
        {
            OnRewards();
            ToggleWallet();
            try
            {
                Screen.Tap("View savings");
                var screen = Screen.Show();
                Assert.StartsWith("== MyClippedSavingPopUpView", screen);
                Assert.Contains("Save $1.00 on one Sunrise Orange Juice, 52 oz.", screen);

                // TapInRow taps the Remove button in the row holding this text; the toast is
                // waited out before the wallet state and the screen are read.
                app.TapInRow("Save $1.00 on one Sunrise Orange Juice, 52 oz.", "Remove");
                app.WaitOutToast();
                // 607201 is the clipped coupon's campaign, and removing it sets its server state
                // to UNLOADED.
                Assert.Equal("UNLOADED", app.WalletState("607201"));
                // The removed row stays until the list is opened again, without its Remove button.
                Assert.DoesNotContain("[Remove]", Screen.Show());

                // With nothing left, the wallet offers to add savings instead.
                Screen.Tap("Close");
                screen = Screen.Show();
                Assert.StartsWith("== RewardsPage", screen);
                Assert.Contains("Button [Add savings]", screen);
            }
            finally
            {
                // Puts the coupon back to LOADED for later tests, then closes any clipped-savings
                // popup still up before the wallet is closed.
                lock (app.State.Gate) app.Jordan.Wallet.First(w => w.CampaignId == "607201").State = "LOADED";
                while (Screen.Show().StartsWith("== MyClippedSavingPopUpView")) Screen.Back();
                ToggleWallet();
            }
        }

        [Fact]
        public void A_Mystery_Bonus_is_activated_and_deactivated_from_the_Rewards_tab()
        {
            OnRewards(reset: true);
            app.TapInRow("Shop 3 times", "Redeem");
            // Redeem loads the offer on the server and the row shows an Active label; Cancel below
            // reverses both.
            Assert.Equal("LOADED", app.WalletState("707301"));
            var screen = Screen.Show();
            Assert.Contains("Label \"Active\"", screen);

            app.TapInRow("Shop 3 times", "Cancel");
            Assert.Equal("UNLOADED", app.WalletState("707301"));
            Assert.DoesNotContain("Label \"Active\"", Screen.Show());
        }

        [Fact]
        public void Only_one_Mystery_Bonus_is_active_at_a_time()
        {
            OnRewards(reset: true);
            app.TapInRow("Shop 3 times", "Redeem");
            app.TapInRow("Spend $100", "Redeem");
            // Redeeming a second Mystery Bonus unloads the first: 707301 is UNLOADED once 707302
            // is LOADED.
            Assert.Equal("UNLOADED", app.WalletState("707301"));
            Assert.Equal("LOADED", app.WalletState("707302"));
            // Puts both offers back to UNLOADED for later tests.
            ResetRewards();
        }

        [Fact]
        public void A_Mystery_Bonus_the_server_refuses_stays_inactive()
        {
            OnRewards(reset: true);
            var reward = app.State.Offer("707301");
            // A deep copy of the end date is kept, then the date is set to yesterday in the
            // server's date-time format so the server refuses the activation.
            var end = reward["CouponEndDate"].DeepClone();
            lock (app.State.Gate) reward["CouponEndDate"] = DateTime.Today.AddDays(-1).ToString("yyyy-MM-ddTHH:mm:ss");
            try
            {
                var printed = AppFixture.Printed(() => app.TapInRow("Shop 3 times", "Redeem"));
                Assert.Contains("[toast] Failed !", printed);
                Assert.DoesNotContain("Label \"Active\"", Screen.Show());
            }
            finally
            {
                // The saved date is put back even when an assertion fails.
                lock (app.State.Gate) reward["CouponEndDate"] = end;
            }
        }

        [Fact]
        public void A_booster_is_activated_and_a_qualifying_product_added_to_the_list()
        {
            OnRewards(reset: true);
            Screen.Tap("Activate Booster");
            var screen = Screen.Show();
            Assert.StartsWith("== RewardsBoosterActivatePage", screen);
            Assert.Contains("Breakfast Booster", screen);
            // Activating loads booster 807401 on the server and opens its page.
            Assert.Equal("LOADED", app.WalletState("807401"));

            Screen.Tap("See qualifying products");
            screen = Screen.Show();
            Assert.StartsWith("== RewardsQualifyingProductsView", screen);
            Assert.Contains("3 results", screen);
            // Progress counts qualifying products on the list, 0 of 2 before any is added.
            Assert.Contains(" 0 of 2", screen);

            // The + adds the product, moving the count to 1 of 2 and putting code 50011 into one
            // of the member's lists.
            app.TapInRow("Sunrise Orange Juice 52 Oz, 52 OZ", "+");
            Assert.Contains(" 1 of 2", Screen.Show());
            lock (app.State.Gate)
                Assert.Contains(app.Jordan.Lists.SelectMany(l => J.Objects(J.Get(l, "Products"))), p => (long)J.D(p, "ProductWDCode") == 50011);

            // The - takes the product off again, leaving the list as it was.
            app.TapInRow("Sunrise Orange Juice 52 Oz, 52 OZ", "-");
            app.WaitOutToast();
            Screen.Tap("Done");
            while (!Screen.Show().StartsWith("== RewardsPage")) Screen.Back();
            // The active booster is listed on the tab, and its details offer the same products.
            Screen.Tap("Breakfast Booster");
            screen = Screen.Show();
            Assert.StartsWith("== RewardsDetailPage", screen);
            Assert.Contains("See qualifying products", screen);
            Screen.Tap("Got it");
            // Unloads the booster for later tests.
            ResetRewards();
        }

        [Fact]
        public void Two_active_boosters_hide_the_activate_button()
        {
            OnRewards(reset: true);
            Screen.Tap("Activate Booster");
            Screen.Back();
            Screen.Tap("Activate Booster");
            Screen.Back();
            // Each Activate Booster loads the next booster, 807401 and then 807402; with both
            // loaded the button is gone.
            Assert.Equal("LOADED", app.WalletState("807401"));
            Assert.Equal("LOADED", app.WalletState("807402"));
            Assert.DoesNotContain("Activate Booster", Screen.Show());
            ResetRewards();
        }

        [Fact]
        public void An_earned_booster_is_congratulated_once()
        {
            // Reset so the earned booster 807403 has no congratulation recorded yet, and popups
            // are left up to be checked.
            var screen = OnRewards(dismissCongrats: false, reset: true);
            Assert.StartsWith("== RewardsCongratsPage", screen);
            Assert.Contains("Shop Twice Booster", screen);
            Assert.Contains("You earned 200 bonus points!", screen);

            Screen.Tap("Awesome!");
            // Awesome! records the congratulation on the server under CampaignID 807403.
            lock (app.State.Gate) Assert.Contains(app.Jordan.Congrats, c => J.S(c, "CampaignID") == "807403");

            // Without a reset that record stays, so the second visit opens straight on
            // RewardsPage.
            screen = OnRewards(dismissCongrats: false);
            Assert.StartsWith("== RewardsPage", screen);
        }

        [Fact]
        public void The_rewards_tutorial_shows_once_and_its_help_steps_on_demand()
        {
            OnRewards();
            // Setting the flag locally and then switching Home and back to Rewards makes the tab
            // appear again with the tutorial due.
            Settings.ApplicationSettings.RewardsTutorialEnabled = true;
            Screen.Tap("Home");
            Screen.Tap("Rewards");
            DismissCongrats();
            // WaitFor returns the screen text once the button shows.
            Assert.Contains("Start saving", app.WaitFor("Start saving"));

            Screen.Tap("Start saving");
            Assert.DoesNotContain("Start saving", Screen.Show());
            // Start saving clears the flag both in the app's settings and in the server's customer
            // record.
            Assert.False(Settings.ApplicationSettings.RewardsTutorialEnabled);
            lock (app.State.Gate) Assert.Equal("false", app.Jordan.Customer["RewardsTutorialEnabled"]?.ToString().ToLowerInvariant());

            // The "?" beside Mystery Bonus shows its steps.
            app.TapInRow("Mystery Bonus", "?");
            var screen = Screen.Show();
            Assert.StartsWith("== TutorialModelPage", screen);
            Assert.Contains("Unlock a Mystery Bonus when you reach the goal.", screen);
            Screen.Tap("Done");
            Assert.StartsWith("== RewardsPage", Screen.Show());
        }

        [Fact]
        public void Mystery_Bonus_progress_counts_purchases_only()
        {
            // Three purchases and one bonus credit since "Shop 3 times" began.
            Assert.Contains("Label \"3/3\"", OnRewards(reset: true));
        }
    }
}
