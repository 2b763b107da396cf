/*
 * Drives the More tab from its menu: profile editing, password change, interests, store details,
 * legal pages, the pharmacy link, notifications and sign-out. Each test reaches the menu through
 * StartOnMenu and most return there with OpenMenu, so the next test in the serial "App" collection
 * has a known start. Shared state that a test changes is put back: the password and the
 * notification setting in finally blocks, and the Vegan interest by toggling it again. The
 * password test swaps Console.Error for a buffer to count the server's calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using SELLEZO.Settings;
using Xunit;

namespace SELLEZO.Tests
{
    /// <summary>
    /// The More tab (profile, preferences, my store, legal, pharmacy link, sign out), driven
    /// through the host's screen. Each test starts from SignIn or SignOut and ends on a tab root
    /// (the More menu) or onboarding.
    /// </summary>
    [Collection("App")]
    public class MoreTabTests
    {
        readonly AppFixture app;

        public MoreTabTests(AppFixture app)
        {
            this.app = app;
        }

        /// <summary>
        /// The More tab's menu: dialogs and popups are closed, the More tab selected, and its
        /// sub-screens unwound with Android's back button.
        /// </summary>
        void OpenMenu()
        {
            // Each of up to 12 steps takes one action. An open dialog is closed with Back. The
            // loop stops once More is selected and "[Log Out]" shows. A tab root is left by
            // tapping More; any other page gets Back.
            for (int i = 0; i < 12; i++)
            {
                if (app.Screen.Dialog != null) { app.Screen.Back(); continue; }
                var screen = app.Screen.Show();
                if (screen.Contains("Tab \"More\" *") && screen.Contains("[Log Out]"))
                    return;
                // ProfilePage that isn't on its menu is unwound with Back, even though it may be a
                // tab root, which would otherwise have More tapped again.
                if (screen.StartsWith("== ProfilePage"))
                    app.Screen.Back();
                else if (screen.Split('\n')[0].EndsWith("in MainPage > NavigationPage") && app.Screen.TopPage.Navigation.NavigationStack.Count <= 1)
                    app.Screen.Tap("More");
                else
                    app.Screen.Back();
            }
            // If 12 steps weren't enough, the test fails here with the screen text shown.
            Assert.Contains("[Log Out]", app.Screen.Show());
        }

        /// <summary>Signed in, on the More menu.</summary>
        void StartOnMenu()
        {
            app.SignIn();
            OpenMenu();
        }

        [Fact]
        public void My_profile_shows_the_member_and_saves_edited_personal_info()
        {
            StartOnMenu();
            app.Screen.Tap("My Profile");
            var profile = app.Screen.Show();
            Assert.Contains("Jordan Reyes", profile);
            Assert.Contains("jordan.reyes@example.com", profile);

            app.Screen.Tap("Edit personal info");
            // A blank first name is refused without a call.
            app.Screen.Type("Jordan", "");
            app.Screen.Tap("Save");
            Assert.Contains("Please check the highlighted fields.", app.Screen.Show());

            app.Screen.Type("First name", "Jordan");
            app.Screen.Type("Address", "100 Main St");
            var printed = AppFixture.Printed(() => app.Screen.Tap("Save"));
            Assert.Contains("[toast] Your information has been updated.", printed);
            // After its pause the form closes on My Profile; reopened, it shows the saved address.
            app.WaitFor("[Edit personal info]");
            app.Screen.Tap("Edit personal info");
            Assert.Contains("Entry \"100 Main St\"", app.Screen.Show());
            OpenMenu();
        }

        [Fact]
        public void Change_password_refuses_a_new_password_that_breaks_the_rules()
        {
            StartOnMenu();
            app.Screen.Tap("My Profile");
            app.Screen.Tap("Change Password");

            // A new password that breaks the rules is refused before any call.
            app.Screen.Type("Current password", "Grocer#2024");
            app.Screen.Type("New password", "short");
            app.Screen.Type("Confirm new password", "short");
            app.Screen.Show();
            // The page title and the submit button both read "Change Password". The last item with
            // that text is the button, taken from the Items the Show call just filled.
            app.Screen.Tap(app.Screen.Items.Last(i => i.Text == "Change Password").Number);
            Assert.Contains("Must contain 8 to 16 characters", app.Screen.Show());
            OpenMenu();
        }

        [Fact]
        public void Change_password_refuses_a_wrong_current_one_and_saves_the_new_one()
        {
            StartOnMenu();
            // The finally block sets the password back to AppFixture.Password even if an assertion
            // fails, so later sign-ins still work.
            try
            {
                Assert.Contains("Incorrect password", ChangePassword("Wrong#2024", "Newpass#2025"));
                // Taps while the change is out send no second one to the server, which logs each call on standard error.
                var serverLog = new StringWriter();
                var stderr = Console.Error;
                // The buffer is wrapped as synchronized because the server may write from other
                // threads. The failed attempt ran before the swap, so it isn't counted.
                Console.SetError(TextWriter.Synchronized(serverLog));
                try { Assert.Contains("[toast] Your password has been changed.", AppFixture.Printed(() => ChangePassword(AppFixture.Password, "Newpass#2025", taps: 3))); }
                finally { Console.SetError(stderr); }
                // Three quick taps must reach the server as exactly one ValidateSavePassword call.
                Assert.Single(Regex.Matches(serverLog.ToString(), "ValidateSavePassword"));
            }
            finally
            {
                ChangePassword("Newpass#2025", AppFixture.Password);
            }
        }

        /// <summary>Fills the change-password form from the More menu and submits it with quick taps; returns the screen after.</summary>
        string ChangePassword(string current, string updated, int taps = 1)
        {
            OpenMenu();
            app.Screen.Tap("My Profile");
            app.Screen.Tap("Change Password");
            app.Screen.Type("Current password", current);
            app.Screen.Type("New password", updated);
            app.Screen.Type("Confirm new password", updated);
            app.Screen.Show();
            // The button is clicked through IButtonController.SendClicked, bypassing Tap. All
            // clicks are sent back to back in a single Screen.Do, so the later ones arrive while
            // the first change is still out.
            var change = (Xamarin.Forms.IButtonController)app.Screen.Items.Last(i => i.Text == "Change Password").Target;
            app.Screen.Do(() => { for (int i = 0; i < taps; i++) change.SendClicked(); });
            return app.Screen.Show();
        }

        [Fact]
        public void My_interests_are_saved_to_the_server_and_read_back()
        {
            StartOnMenu();
            app.Screen.Tap("My Preferences");
            Assert.Contains("Riverside Plaza - #1234", app.Screen.Show());

            app.Screen.Tap("Vegan");
            app.Screen.Tap("Save interests");
            OpenMenu();

            app.Screen.Tap("My Preferences");
            var screen = app.Screen.Show();
            // The checkbox is printed just before its label, so the 30 characters ahead of "Vegan"
            // must hold "[x]". If the label is missing, IndexOf gives -1 and Substring throws,
            // which fails the test.
            var vegan = screen.IndexOf("Label \"Vegan\"");
            Assert.Contains("CheckBox [x]", screen.Substring(vegan - 30, 30));

            // Toggle it back.
            app.Screen.Tap("Vegan");
            app.Screen.Tap("Save interests");
            OpenMenu();
        }

        [Fact]
        public void My_store_details_show_hours_and_call_the_store()
        {
            StartOnMenu();
            app.Screen.Tap("My Preferences");
            app.Screen.Tap("Store details");
            var details = app.Screen.Show();
            Assert.Contains("18 Riverside Ave", details);
            Assert.Contains("Store hours", details);

            app.Screen.Tap("+1 (904) 555 - 0100");
            // Tapping the number first brings up the dialer popup, and only "Call Now" writes
            // "[dialer]".
            Assert.Contains("PhoneNumberDeviceDialer", app.Screen.Show());
            var printed = AppFixture.Printed(() => app.Screen.Tap("Call Now"));
            Assert.Contains("[dialer]", printed);
            OpenMenu();
        }

        [Fact]
        public void Legal_policies_open_in_the_page_and_the_pharmacy_link_opens_the_store()
        {
            StartOnMenu();
            app.Screen.Tap("Legal");
            app.Screen.Tap("Privacy Policy");
            Assert.Contains("privacypolicy", app.Screen.Show());
            OpenMenu();

            var printed = AppFixture.Printed(() => app.Screen.Tap("Get the pharmacy app"));
            Assert.Contains("[launcher] https://play.google.com/store/apps/details?id=com.example.rx.android", printed);
            OpenMenu();
        }

        [Fact]
        public void Signing_out_returns_to_onboarding_with_the_local_data_cleared()
        {
            StartOnMenu();
            app.Screen.Tap("Log Out");
            Assert.StartsWith("== OnboardingPage", app.Screen.Show());
            // Logging out must also empty the enrollment customer info held in
            // ApplicationSettings.
            Assert.True(string.IsNullOrEmpty(ApplicationSettings.EnrollmentCustomerInfo));
            // Signs back in so the app isn't left on onboarding.
            app.SignIn();
        }

        [Fact]
        public void The_notifications_view_shows_Off_while_they_are_off_in_Android_settings_and_On_again()
        {
            StartOnMenu();
            app.Screen.Tap("Notifications");
            try
            {
                // The page reads the setting again when it next appears.
                app.Screen.Notifications(false);
                app.Screen.Tap("Home");
                app.Screen.Tap("More");
                Assert.Contains("Label \"Off\"", app.Screen.Show());
                app.Screen.Notifications(true);
                app.Screen.Tap("Home");
                app.Screen.Tap("More");
                Assert.Contains("Label \"On\"", app.Screen.Show());
            }
            finally
            {
                // The device flag is set straight back to on even if an assertion above fails.
                Android.App.AndroidDevice.NotificationsEnabled = true;
            }
            OpenMenu();
        }
    }
}
