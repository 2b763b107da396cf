using Xunit;

namespace SELLEZO.Tests
{
    /// <summary>
    /// The start: the launcher activity brings up the onboarding screen for a signed-out user and
    /// MainPage's Home tab once signed in.
    /// </summary>
    [Collection("App")]
    public class StartTests
    {
        readonly AppFixture app;

        public StartTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void A_signed_out_user_starts_on_the_onboarding_screen_and_a_signed_in_one_on_Home()
        {
            app.SignOut();
            var screen = app.Screen.Show();
            Assert.StartsWith("== OnboardingPage", screen);
            Assert.Contains("Email or phone number", screen);

            app.SignIn();
            Assert.Contains("Tab \"Home\" *", app.Screen.Show());
        }
    }
}
