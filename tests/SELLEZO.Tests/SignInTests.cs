/*
 * Drives the app's sign-in, password reset and enrollment flows through the shared fixture's
 * Screen. Each step types into labelled or indexed entries, then reads the first line of
 * Screen.Show() to see which page is on top, or checks the console for the toasts the app prints.
 * Codes the flow sends are also read from the console: Capture copies stdout and stderr while an
 * action runs, and CodeIn takes the last six-digit number after a label in that copy. Every test
 * begins with app.SignOut. Each ends, in finally where it has one, by signing out, walking back to
 * onboarding or restoring the seeded password, so later tests in the "App" collection start from
 * the same state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SELLEZO.AndroidHost;
using SELLEZO.Services;
using Xunit;
using static SELLEZO.Services.OffersServices;

namespace SELLEZO.Tests
{
    /// <summary>
    /// Signing in from the onboarding screen with email and password or phone and texted code,
    /// resetting a forgotten password, and enrolling for rewards; the mistakes these steps check.
    /// </summary>
    [Collection("App")]
    public class SignInTests
    {
        /// <summary>
        /// Signs in by texted code in the phone test, and in the enrollment refusal test it is the
        /// phone whose Submit ends in the failure toast.
        /// </summary>
        const string Phone = "5551234567";
        /// <summary>
        /// Typed on onboarding, this phone opens EnrollmentUserInfoPage filled with stored details
        /// instead of signing in.
        /// </summary>
        const string PreEnrolledPhone = "5559876543";
        /// <summary>
        /// Sent with the restored password in RestoreSeededPassword to name the account being
        /// saved.
        /// </summary>
        const string MemberId = "100200300";

        /// <summary>
        /// Shared by every class in the "App" collection; xUnit runs the tests of one collection
        /// one at a time, so they take turns on the same screen and server state.
        /// </summary>
        readonly AppFixture app;

        public SignInTests(AppFixture app)
        {
            this.app = app;
        }

        Screen Screen => app.Screen;

        /// <summary>
        /// Show() renders the screen with the top page named on its first line as "== PageName
        /// ..."; each read renders again, so the value reflects the screen at that moment.
        /// </summary>
        string Header => Screen.Show().Split('\n')[0];

        // ---- the jobs ----

        [Fact]
        public void Email_and_password_sign_in_lands_on_Home()
        {
            app.SignOut();
            Screen.Type("Email or phone number", AppFixture.Email);
            // An email with an account moves to the password page rather than signing in at once.
            Assert.StartsWith("== LoginPasswordPage", Header);

            Screen.Type("Password", AppFixture.Password);
            Assert.Contains("Tab \"Home\" *", Screen.Show());
        }

        [Fact]
        public void Phone_sign_in_with_the_texted_code_lands_on_Home()
        {
            app.SignOut();
            // The code is printed while the phone is typed, so the capture has to wrap that step;
            // reading the console afterwards would miss it.
            var log = Capture(() => Screen.Type("Email or phone number", Phone));
            Assert.StartsWith("== LoginVerficationPage", Header);

            // CodeIn returns the last match, so the newest code in the captured text is the one
            // typed.
            Screen.Type("Verification code", CodeIn(log, "SMS code"));
            Assert.Contains("Tab \"Home\" *", Screen.Show());
        }

        [Fact]
        public void A_forgotten_password_is_reset_with_the_emailed_code_and_the_new_one_signs_in()
        {
            const string newPassword = "Renewed#2025";
            app.SignOut();
            try
            {
                Screen.Type("Email or phone number", AppFixture.Email);
                Screen.Tap("Forgot password?");
                Assert.StartsWith("== ResetPasswordInfo", Header);
                // The emailed code is printed when Resend email is tapped, which is why that tap
                // is the captured one.
                var log = Capture(() => Screen.Tap("Resend email"));
                Assert.StartsWith("== ResetPasswordVerificationPage", Header);

                // The label here is "code", so CodeIn matches any "code " followed by six digits
                // in this log.
                Screen.Type("SMS verification code", CodeIn(log, "code"));
                Assert.StartsWith("== UpdatePasswordPage", Header);
                Screen.Type("New password", newPassword);
                Screen.Type("Confirm password", newPassword);
                // After the new password is confirmed, the app asks for it once more to sign in.
                Assert.StartsWith("== UpdatePasswordLoginPage", Header);

                Screen.Type("Enter password", newPassword);
                Assert.Contains("Tab \"Home\" *", Screen.Show());
            }
            finally
            {
                // Runs even when an assertion fails, since other tests sign in with
                // AppFixture.Password.
                RestoreSeededPassword();
            }
        }

        [Fact]
        public void Enrolling_a_new_customer_signs_them_in()
        {
            app.SignOut();
            // Ticks modulo 10000 gives 0 to 9999, padded to four digits below; for example 37
            // makes the phone 5553000037. Emails and phones differ from run to run, though two
            // runs can still draw the same value.
            var id = DateTime.Now.Ticks % 10000;
            try
            {
                Screen.Tap("Sign Up");
                Assert.StartsWith("== EnrollmentUserInfoPage", Header);
                // Entries are addressed by their position on the page, here email, phone, first
                // name, last name and zip code in turn.
                Fill(0, $"new.shopper{id}@example.com");
                Fill(1, $"555300{id:0000}");
                Fill(2, "Robin");
                Fill(3, "Shopper");
                Fill(4, "32204");
                Screen.Tap("Next");
                Assert.StartsWith("== EnrollmentPasswordPage", Header);

                Screen.Type("Password", "Robin#2025");
                Screen.Type("Confirm password", "Robin#2025");
                // Terms must be ticked before Submit; the refusal test expects Submit to throw
                // ScreenException without it.
                AcceptTerms();
                Screen.Tap("Submit");
                Assert.Contains("Tab \"Home\" *", Screen.Show());
            }
            finally
            {
                // Signs the new customer out so the next test starts on onboarding.
                app.SignOut();
            }
        }

        // ---- the mistakes the steps check ----

        [Fact]
        public void A_wrong_or_empty_password_keeps_the_user_on_the_password_page()
        {
            app.SignOut();
            try
            {
                Screen.Type("Email or phone number", AppFixture.Email);

                Screen.Type("Password", "");
                // An empty password leaves the page's greeting in place instead of moving on.
                Assert.Contains("Welcome back!", Screen.Show());

                Screen.Type("Password", "Wrong#2024");
                var screen = Screen.Show();
                Assert.StartsWith("== LoginPasswordPage", screen);
                Assert.Contains("Oops! That password is not right.", screen);
            }
            finally
            {
                // The user is left on the password page, so the page stack is walked back rather
                // than only signing out.
                BackToOnboarding();
            }
        }

        [Fact]
        public void A_wrong_texted_code_keeps_the_user_on_the_code_page_and_resend_says_a_new_code_was_sent()
        {
            app.SignOut();
            try
            {
                Screen.Type("Email or phone number", Phone);

                // A wrong code must leave the verification page on top.
                Screen.Type("Verification code", "000000");
                Assert.StartsWith("== LoginVerficationPage", Header);

                var output = Capture(() => Screen.Tap("Resend code"));
                Assert.Contains("[toast] We sent you a new code.", output);
                Assert.StartsWith("== LoginVerficationPage", Header);
            }
            finally
            {
                BackToOnboarding();
            }
        }

        [Fact]
        public async Task Reset_refuses_a_wrong_code_a_mismatched_confirmation_and_a_weak_password()
        {
            app.SignOut();
            try
            {
                Screen.Type("Email or phone number", AppFixture.Email);
                Screen.Tap("Forgot password?");
                // Captured here because the right code used further down comes from this resend.
                var log = Capture(() => Screen.Tap("Resend email"));

                // On the verification page the code entry is the first entry.
                var output = Capture(() => Fill(0, "000000"));
                Assert.Contains("[toast] The verification code is not valid.", output);
                Assert.StartsWith("== ResetPasswordVerificationPage", Header);

                // The right code opens UpdatePasswordPage, whose entry 0 is the new password and
                // entry 1 its confirmation; the one-digit difference below is refused with a
                // toast.
                Fill(0, CodeIn(log, "code"));
                Fill(0, "Renewed#2025");
                output = Capture(() => Fill(1, "Renewed#2026"));
                Assert.Contains("[toast] Passwords do not match.", output);
                Assert.StartsWith("== UpdatePasswordPage", Header);

                Fill(0, "weak");
                Fill(1, "weak");
                Assert.StartsWith("== UpdatePasswordPage", Header);
                // Also asks the server directly; the assertion passes when either the response or
                // its Object is null.
                Assert.Null((await new RestServices().ValidatePasswordTokenFromEmail(AppFixture.Email, "weak"))?.Object);
            }
            finally
            {
                // Runs whether or not a password got saved, so the seeded one holds for later
                // tests.
                RestoreSeededPassword();
                BackToOnboarding();
            }
        }

        [Fact]
        public void Enrollment_refuses_a_missing_field_unaccepted_terms_and_a_phone_already_enrolled()
        {
            app.SignOut();
            try
            {
                Screen.Tap("Sign Up");
                Fill(0, "second.account@example.com");
                Fill(1, Phone);
                Fill(2, "Jordan");
                // The last name is left empty, so Next shows a toast and the page stays.
                var output = Capture(() => Screen.Tap("Next"));
                Assert.Contains("[toast] Please enter your last name.", output);
                Assert.StartsWith("== EnrollmentUserInfoPage", Header);

                Fill(3, "Reyes");
                Screen.Tap("Next");
                Screen.Type("Password", "Second#2025");
                Screen.Type("Confirm password", "Second#2025");
                // Tapping Submit before the terms are accepted throws ScreenException, which the
                // test expects.
                Assert.Throws<ScreenException>(() => Screen.Tap("Submit"));

                AcceptTerms();
                output = Capture(() => Screen.Tap("Submit"));
                // With terms accepted, the already-used Phone gets a generic failure toast and the
                // user stays on the password step.
                Assert.Contains("[toast] Something went wrong. Please try again.", output);
                Assert.StartsWith("== EnrollmentPasswordPage", Header);
            }
            finally
            {
                BackToOnboarding();
            }
        }

        [Fact]
        public void An_unknown_email_is_offered_sign_up_and_a_pre_enrolled_phone_continues_it_with_the_stored_details()
        {
            app.SignOut();
            try
            {
                Screen.Type("Email or phone number", "nobody@example.com");
                Assert.StartsWith("== EnrollmentLoginPage", Header);
                // A second unknown email typed on EnrollmentLoginPage prints some toast and keeps
                // the page; only the toast prefix is checked.
                var output = Capture(() => Screen.Type("Email or phone number", "still.nobody@example.com"));
                Assert.Contains("[toast] ", output);
                Assert.StartsWith("== EnrollmentLoginPage", Header);
                Screen.Tap("Sign Up");
                // Sign Up carries the first unknown email, not the second, into the enrollment
                // form.
                Assert.Contains("Entry \"nobody@example.com\"", Screen.Show());
                // Walks back mid-test so the pre-enrolled phone is typed on a fresh onboarding
                // page.
                BackToOnboarding();

                Screen.Type("Email or phone number", PreEnrolledPhone);
                var screen = Screen.Show();
                Assert.StartsWith("== EnrollmentUserInfoPage", screen);
                Assert.Contains("Entry \"sam.patel@example.com\"", screen);
                Assert.Contains("Entry \"Patel\"", screen);
            }
            finally
            {
                BackToOnboarding();
            }
        }

        [Fact]
        public void A_newly_enrolled_member_sees_the_savings_tutorial_once()
        {
            app.SignOut();
            // Kept in a variable so the member's server record can be found by this email at the
            // end.
            var email = $"tutorial.shopper{DateTime.Now.Ticks % 10000}@example.com";
            try
            {
                Screen.Tap("Sign Up");
                Fill(0, email);
                Fill(1, $"555301{DateTime.Now.Ticks % 10000:0000}");
                Fill(2, "Robin");
                Fill(3, "Shopper");
                Fill(4, "32204");
                Screen.Tap("Next");
                Screen.Type("Password", "Robin#2025");
                Screen.Type("Confirm password", "Robin#2025");
                AcceptTerms();
                Screen.Tap("Submit");

                Screen.Tap("Savings");
                // The tutorial button appears only after loading, so the test waits for it before
                // tapping.
                app.WaitFor("Start saving");
                Screen.Tap("Start saving");
                // Server records are read under Gate. A bool false prints as "False", and
                // lowercasing makes it match whether the value is stored as a bool or as a string.
                lock (app.State.Gate)
                    Assert.Equal("false", app.State.ByEmail(email).Customer["SavingsTutorialEnabled"]?.ToString().ToLowerInvariant());
            }
            finally
            {
                app.SignOut();
            }
        }

        // ---- helpers ----

        /// <summary>Back to the onboarding screen, its entry emptied for the next sign-in.</summary>
        void BackToOnboarding()
        {
            // At most eight Back presses, stopping as soon as onboarding is on top; if it never
            // is, the entry is left alone.
            for (int i = 0; i < 8 && !Header.StartsWith("== OnboardingPage"); i++)
                Screen.Back();
            if (Header.StartsWith("== OnboardingPage"))
                Fill(0, "");
        }

        /// <summary>Types into the <paramref name="index"/>th entry of the screen (from 0).</summary>
        void Fill(int index, string text)
        {
            // Show comes first so that Items lists the screen as it is now, not as last rendered.
            Screen.Show();
            // ElementAt throws when the screen has fewer than index + 1 entries, which fails the
            // test.
            Screen.Type(Screen.Items.Where(i => i.Kind == "Entry").ElementAt(index).Number, text);
        }

        /// <summary>Ticks the terms check box, the first one of the password step.</summary>
        void AcceptTerms()
        {
            Screen.Show();
            // First throws if the screen has no check box.
            Screen.Tap(Screen.Items.First(i => i.Kind == "CheckBox").Number);
        }

        /// <summary>The seeded password again, saved the way the reset step saves a new one.</summary>
        static void RestoreSeededPassword()
        {
            // Blocks on the async save with GetAwaiter().GetResult(), because this helper is
            // called from finally blocks of both synchronous and async tests.
            var saved = new AccountSettingsServices().SaveMobileCustomerInfo(new Dictionary<string, object>
            {
                { "AccountPassword", AppFixture.Password }, { "MemberId", MemberId }, { "LastUpdateSource", "mobile" }
            }, false, true).GetAwaiter().GetResult();
            // saved?.IsSuccess is null when there is no response, and Assert.True fails on a null
            // bool?, so a missing response fails as an unsuccessful one does.
            Assert.True(saved?.IsSuccess);
        }

        /// <summary>The last six-digit code after <paramref name="label"/> in the log.</summary>
        static string CodeIn(string log, string label)
        {
            // Regex.Escape makes the label match literally. Example: a log containing "SMS code
            // 123456" and later "SMS code 654321" gives both, and the second is returned.
            var codes = Regex.Matches(log, Regex.Escape(label) + @" (\d{6})").Select(m => m.Groups[1].Value).ToList();
            // Fails with a clear assertion when no code was printed, before Last would throw.
            Assert.NotEmpty(codes);
            return codes.Last();
        }

        /// <summary>What the app, the host and the server print (stdout and stderr) while <paramref name="action"/> runs.</summary>
        static string Capture(Action action)
        {
            var seen = new StringWriter();
            TextWriter out0 = Console.Out, err0 = Console.Error;
            // Both writers are wrapped in synchronized Tees, so output from other threads during
            // the action is copied as well.
            Console.SetOut(TextWriter.Synchronized(new Tee(out0, seen)));
            Console.SetError(TextWriter.Synchronized(new Tee(err0, seen)));
            try { action(); }
            finally { Console.SetOut(out0); Console.SetError(err0); }
            // Locking seen, as Tee does around each copy, makes the read wait for a write still in
            // progress.
            lock (seen) return seen.ToString();
        }

        /// <summary>Writes to the console as before and to a copy.</summary>
        sealed class Tee : TextWriter
        {
            /// <summary>
            /// Only a few overloads are overridden. TextWriter's other Write and WriteLine
            /// overloads route by default into Write(char), which also copies.
            /// </summary>
            readonly TextWriter console, copy;
            public Tee(TextWriter console, TextWriter copy) { this.console = console; this.copy = copy; }
            public override Encoding Encoding => console.Encoding;
            public override void Write(char value) { console.Write(value); lock (copy) copy.Write(value); }
            public override void Write(string value) { console.Write(value); lock (copy) copy.Write(value); }
            public override void WriteLine(string value) { console.WriteLine(value); lock (copy) copy.WriteLine(value); }
        }
    }
}
