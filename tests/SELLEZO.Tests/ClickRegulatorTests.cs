/*
 * Checks the tap guard: SetClicked returns false when a tap may go ahead and true when it must be
 * ignored, and ClickDone frees the name. A plain tap blocks only its own name, while a tap with
 * preventOtherClick blocks every name.
 */
using SELLEZO.Helpers;
using Xunit;

namespace SELLEZO.Tests
{
    /// <summary>
    /// The double-tap guard every command handler runs through.
    /// </summary>
    public class ClickRegulatorTests
    {
        [Fact]
        public void A_second_tap_is_ignored_until_the_first_is_done()
        {
            var regulator = new ClickRegulator();

            Assert.False(regulator.SetClicked("Clip"));
            Assert.True(regulator.SetClicked("Clip"));
            // A plain tap on "Clip" does not block a different name.
            Assert.False(regulator.SetClicked("Share"));

            regulator.ClickDone("Clip");
            Assert.False(regulator.SetClicked("Clip"));
        }

        [Fact]
        public void An_exclusive_tap_blocks_every_other_name()
        {
            var regulator = new ClickRegulator();

            Assert.False(regulator.SetClicked("Save", preventOtherClick: true));
            Assert.True(regulator.SetClicked("Cancel"));

            regulator.ClickDone("Save");
            // Once "Save" is done, "Cancel" is no longer blocked.
            Assert.False(regulator.SetClicked("Cancel"));
        }
    }
}
