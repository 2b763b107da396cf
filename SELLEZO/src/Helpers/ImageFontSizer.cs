/*
 * Chooses font and image sizes for the UI from the screen width in ApplicationSettings and writes
 * them into the shared Global theme values. ImageSizer must run after ScreenWidth is set, and only
 * values read after it runs reflect the new sizes, so a later width change needs another call.
 * Eight width bands, each tested by its own if, set the same nine values.
 */
using static SELLEZO.Constants.Themes;
using SELLEZO.Settings;

namespace SELLEZO.Helpers
{
    /// <summary>
    /// Holds no state of its own; all results go to the static Global settings.
    /// </summary>
    public class ImageFontSizer
    {
        public ImageFontSizer()
        {
        }

        /// <summary>
        /// The bands cover 0–321, 322–361, 362–412, 413–481, 482–601, 602–771, 772–801 and 802
        /// upward. Their bounds do not overlap, so at most one block runs. A negative width, or a
        /// value between bounds such as 321.5 if the width can be fractional, matches no band and
        /// leaves the previous Global values in place.
        /// </summary>
        public void ImageSizer()
        {
              if (ApplicationSettings.ScreenWidth <= 321 && ApplicationSettings.ScreenWidth >= 0)
            {
                // Within a band the five font sizes rise in steps of 2, and each wider band adds 2
                // to all of them: 6 to 14 here, 20 to 28 in the widest band.
                Global.MicroFontSize = 6;
                Global.SmallFontSize = 8;
                Global.MediumFontSize = 10;
                Global.LargeFontSize = 12;
                Global.XLargeFontSize = 14;
                // Small images are square and grow through 25, 30, 40, 50, 60, 65, 70 and 75
                // across the bands, while the large image size is 1 by 1 in every band.
                Global.SmallImageWidth = 25;
                Global.SmallImageHeight = 25;
                Global.LargeImageWidth = 1;
                Global.LargeImageHeight = 1;
            }
             if (ApplicationSettings.ScreenWidth <= 361 && ApplicationSettings.ScreenWidth >= 322)
            {
                Global.MicroFontSize = 8;
                Global.SmallFontSize = 10;
                Global.MediumFontSize = 12;
                Global.LargeFontSize = 14;
                Global.XLargeFontSize = 16;
                Global.SmallImageWidth = 30;
                Global.SmallImageHeight = 30;
                Global.LargeImageWidth = 1;
                Global.LargeImageHeight = 1;
            }
             if (ApplicationSettings.ScreenWidth <= 412 && ApplicationSettings.ScreenWidth >= 362)
            {
                Global.MicroFontSize = 10;
                Global.SmallFontSize = 12;
                Global.MediumFontSize = 14;
                Global.LargeFontSize = 16;
                Global.XLargeFontSize = 18;
                Global.SmallImageWidth = 40;
                Global.SmallImageHeight = 40;
                Global.LargeImageWidth = 1;
                Global.LargeImageHeight = 1;
            }
             if (ApplicationSettings.ScreenWidth <= 481 && ApplicationSettings.ScreenWidth >= 413)
            {
                Global.MicroFontSize = 12;
                Global.SmallFontSize = 14;
                Global.MediumFontSize = 16;
                Global.LargeFontSize = 18;
                Global.XLargeFontSize = 20;
                Global.SmallImageWidth = 50;
                Global.SmallImageHeight = 50;
                Global.LargeImageWidth = 1;
                Global.LargeImageHeight = 1;
            }
             if (ApplicationSettings.ScreenWidth <= 601 && ApplicationSettings.ScreenWidth >= 482)
            {
                Global.MicroFontSize = 14;
                Global.SmallFontSize = 16;
                Global.MediumFontSize = 18;
                Global.LargeFontSize = 20;
                Global.XLargeFontSize = 22;
                Global.SmallImageWidth = 60;
                Global.SmallImageHeight = 60;
                Global.LargeImageWidth = 1;
                Global.LargeImageHeight = 1;
            }
             if (ApplicationSettings.ScreenWidth <= 771 && ApplicationSettings.ScreenWidth >= 602)
            {
                Global.MicroFontSize = 16;
                Global.SmallFontSize = 18;
                Global.MediumFontSize = 20;
                Global.LargeFontSize = 22;
                Global.XLargeFontSize = 24;
                Global.SmallImageWidth = 65;
                Global.SmallImageHeight = 65;
                Global.LargeImageWidth = 1;
                Global.LargeImageHeight = 1;
            }
             if (ApplicationSettings.ScreenWidth <= 801 && ApplicationSettings.ScreenWidth >= 772)
            {
                Global.MicroFontSize = 18;
                Global.SmallFontSize = 20;
                Global.MediumFontSize = 22;
                Global.LargeFontSize = 24;
                Global.XLargeFontSize = 26;
                Global.SmallImageWidth = 70;
                Global.SmallImageHeight = 70;
                Global.LargeImageWidth = 1;
                Global.LargeImageHeight = 1;
            }
           // Open-ended: any width from 802 upward gets the largest sizes.
           if (ApplicationSettings.ScreenWidth >= 802)
            {
                Global.MicroFontSize = 20;
                Global.SmallFontSize = 22;
                Global.MediumFontSize = 24;
                Global.LargeFontSize = 26;
                Global.XLargeFontSize = 28;
                Global.SmallImageWidth = 75;
                Global.SmallImageHeight = 75;
                Global.LargeImageWidth = 1;
                Global.LargeImageHeight = 1;
            }
        }
    }
}
