/*
 * Drives the one-off prompts through the shared app: the list and savings tutorials, the review
 * check after a clip, and the update offer on coming back. Each test sets a local setting or a
 * server value, acts on the screen, then checks the local setting, the server's customer record or
 * the printed output. The fixture is shared by the "App" collection, so every read or write of the
 * server state is locked on app.State.Gate. Tests that change the review date, the wallet or the
 * version put them back in finally blocks so later tests start from known values.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using Android.App;
using Com.Google.Android.Play.Core.Appupdate;
using SELLEZO.AndroidHost;
using SELLEZO.Helpers.StoreReview;
using SELLEZO.Settings;
using Xamarin.Forms;
using Xunit;

namespace SELLEZO.Tests
{
    /// <summary>
    /// The system prompts: the list and savings tutorials on first visit of their tab, the
    /// rate-the-app request after a clip, and the app-update check when the app comes back.
    /// </summary>
    [Collection("App")]
    public class PromptTests
    {
        /// <summary>
        /// The two coupons the review test clips; they are left out of the wallet when it starts
        /// and removed again when it ends, so each can be clipped.
        /// </summary>
        const string OatsCoupon = "607203", SalmonCoupon = "607204";

        readonly AppFixture app;
        Screen Screen => app.Screen;

        public PromptTests(AppFixture app)
        {
            this.app = app;
        }

        #region helpers
        /// <summary>The seeded customer's flag on the server, lower-cased.</summary>
        string CustomerFlag(string name)
        {
            // Reads the flag under the same lock as every other server-state access; a missing
            // flag gives null, and a stored false reads "false".
            lock (app.State.Gate) return app.Jordan.Customer[name]?.ToString().ToLowerInvariant();
        }
        #endregion

        [Fact]
        public void The_list_tutorial_shows_on_first_visit_back_only_hides_it_and_got_it_ends_it()
        {
            app.SignIn();
            // Forcing the flag on makes the tutorial show even if an earlier test already ended
            // it.
            ApplicationSettings.ShoppingListTutorialEnabled = true;
            Screen.Tap("Home");
            Screen.Tap("List");
            // Waits for the button rather than reading the screen once.
            Assert.Contains("Welcome to your shopping list from MelleVio!", app.WaitFor("Got it"));

            // Back hides the tutorial but keeps it for the next visit.
            Screen.Back();
            Assert.DoesNotContain("Got it", Screen.Show());
            // Back leaves the setting on, so the tutorial comes back on the next visit.
            Assert.True(ApplicationSettings.ShoppingListTutorialEnabled);
            Screen.Tap("Home");
            Screen.Tap("List");
            app.WaitFor("Got it");

            Screen.Tap("Got it");
            Assert.DoesNotContain("Got it", Screen.Show());
            Assert.False(ApplicationSettings.ShoppingListTutorialEnabled);
            // "Got it" also clears the flag in the server's customer record, not only the local
            // setting.
            Assert.Equal("false", CustomerFlag("ShoppingListTutorialEnabled"));
            Screen.Tap("Home");
            Screen.Tap("List");
            // The pause gives a tutorial that would come late the time to appear before its
            // absence is checked.
            Thread.Sleep(1200);
            Screen.Settle();
            Assert.DoesNotContain("Got it", Screen.Show());
            Screen.Tap("Home");
        }

        [Fact]
        public void The_savings_tutorial_shows_on_first_visit_and_start_saving_ends_it()
        {
            app.SignIn();
            ApplicationSettings.SavingsTutorialEnabled = true;
            Screen.Tap("Home");
            Screen.Tap("Savings");
            var savings = app.WaitFor("Start saving");
            Assert.Contains("MelleVio Savings", savings);

            Screen.Tap("Start saving");
            Assert.DoesNotContain("Start saving", Screen.Show());
            Assert.False(ApplicationSettings.SavingsTutorialEnabled);
            // As with the list tutorial, the server's customer record is updated too.
            Assert.Equal("false", CustomerFlag("SavingsTutorialEnabled"));
            Screen.Tap("Home");
            Screen.Tap("Savings");
            Thread.Sleep(1200);
            Screen.Settle();
            Assert.DoesNotContain("Start saving", Screen.Show());
            Screen.Tap("Home");
        }

        [Fact]
        public void A_clip_asks_the_server_about_a_review_at_most_once_in_30_days()
        {
            // The finally block restores the review date and wallet even when an assertion fails.
            try
            {
                app.FreshWithout(OatsCoupon, SalmonCoupon);
                Screen.Tap("Savings");
                Screen.Tap("Coupons");
                // The coupon list is waited for with a longer limit, because the clip needs the
                // coupons listed first.
                app.WaitFor("Label \"All\"", 10);

                // The last check was 31 days ago: the clip checks again and records today.
                ApplicationSettings.LastAppReviewStatusDate = DateTime.Now.AddDays(-31);
                app.TapInRow("Buy 2, get 1 free: Crunchy Oats Cereal, 18 oz.", "Add Coupon");
                app.WaitOutToast();
                // A date within the last minute shows the clip ran the check and recorded it.
                Assert.True(ApplicationSettings.LastAppReviewStatusDate > DateTime.Now.AddMinutes(-1));

                // Checked 10 days ago: a clip does not ask before 30 days are up.
                ApplicationSettings.LastAppReviewStatusDate = DateTime.Now.AddDays(-10);
                app.TapInRow("20% off Fresh Atlantic Salmon fillets.", "Add Coupon");
                app.WaitOutToast();
                // Set 10 days back, the date is still older than 9 days, so the clip left it
                // untouched.
                Assert.True(ApplicationSettings.LastAppReviewStatusDate < DateTime.Now.AddDays(-9));
            }
            finally
            {
                // Today's date keeps clips in later tests from asking again within 30 days.
                ApplicationSettings.LastAppReviewStatusDate = DateTime.Now;
                // Removes the two clips from the server's wallet so the coupons can be clipped
                // again.
                lock (app.State.Gate) app.Jordan.Wallet.RemoveAll(w => w.CampaignId == OatsCoupon || w.CampaignId == SalmonCoupon);
                app.SignOut();
            }
        }

        [Fact]
        public void The_review_request_launches_the_review_card_once()
        {
            app.SignIn();
            var printed = AppFixture.Printed(() => Screen.Do(() => DependencyService.Get<IStoreReviewService>().ReviewInStore()));
            // Exactly one printed line starts with "[review]", so the card is launched once per
            // request.
            Assert.Single(printed.Split('\n'), line => line.StartsWith("[review]"));
        }

        [Fact]
        public void Coming_back_to_the_app_offers_a_store_update_only_when_the_server_has_a_newer_version()
        {
            app.SignIn();
            string latest;
            // Keeps the server's latest version so the finally block can put it back.
            lock (app.State.Gate) latest = app.State.AppVersion["AndroidLatestVersion"]?.ToString();
            try
            {
                // The store always reports a version one above the installed one, so only the
                // server's value decides whether an update is offered.
                AppUpdateManagerFactory.StoreVersionCode = AndroidDevice.VersionCode + 1;

                // The server's latest version is the installed one: no update is offered.
                var printed = AppFixture.Printed(() => Screen.Do(() => { ActivityHost.Sleep(); ActivityHost.Wake(); }));
                Assert.DoesNotContain("[store] update", printed);

                // "99.0" is above the installed version, so the next return offers the update.
                lock (app.State.Gate) app.State.AppVersion["AndroidLatestVersion"] = "99.0";
                printed = AppFixture.Printed(() => Screen.Do(() => { ActivityHost.Sleep(); ActivityHost.Wake(); }));
                Assert.Contains("[store] update", printed);
            }
            finally
            {
                // Zero puts the store's version code back for other tests.
                AppUpdateManagerFactory.StoreVersionCode = 0;
                lock (app.State.Gate) app.State.AppVersion["AndroidLatestVersion"] = latest;
            }
        }
    }
}
