/*
 * Checks TranslateExtension both through its static ProvideValue(string) and through an instance
 * with Text set. In both, a key found in the resources returns its text and a missing key returns
 * the key itself.
 */
using SELLEZO.Localization;
using Xunit;

namespace SELLEZO.Tests
{
    /// <summary>
    /// The string resources that TranslateExtension loads from the Languages assembly.
    /// </summary>
    [Collection("App")]
    public class TranslateExtensionTests
    {
        public TranslateExtensionTests(AppFixture app)
        {
        }

        [Fact]
        public void A_known_key_gives_its_text_and_an_unknown_key_falls_back_to_the_key()
        {
            Assert.Equal("Home", TranslateExtension.ProvideValue("MainPage1HomeTab"));
            Assert.Equal("NoSuchKey", TranslateExtension.ProvideValue("NoSuchKey"));

            // ProvideValue(null) passes no service provider, and the instance path must give what
            // the static one gives.
            Assert.Equal("Home", new TranslateExtension { Text = "MainPage1HomeTab" }.ProvideValue(null));
            Assert.Equal("NoSuchKey", new TranslateExtension { Text = "NoSuchKey" }.ProvideValue(null));
        }
    }
}
