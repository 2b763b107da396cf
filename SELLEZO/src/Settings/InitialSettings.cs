/*
 * Runs at startup to copy screen size and device details into ApplicationSettings. It then picks
 * an application ID from the platform and device idiom, and sets the current banner to 1.
 * Everything is written into shared static settings that other code reads later. The image sizer
 * runs once the screen height and width have been stored.
 */
using System;
using Plugin.DeviceInfo;
using SELLEZO.Helpers;
using Plugin.XamJam.Screen;
using Plugin.XamJam.Screen.Abstractions;

namespace SELLEZO.Settings
{
    public class InitialSettings
    {

        public void Emergency()
        {
        }

        public void DoIntialSettings()
        {
            var settings = CrossScreen.Current.Size;
            ApplicationSettings.ScreenHeight = settings.Height;
            ApplicationSettings.ScreenWidth = settings.Width;

            // The sizer runs after ScreenHeight and ScreenWidth are assigned, so any reads it
            // makes of them see this device's values.
            ImageFontSizer imageSizer = new ImageFontSizer();

            imageSizer.ImageSizer();
            ApplicationSettings.WD_SettingsYN = true;
           
            ApplicationSettings.ModelType = CrossDeviceInfo.Current.Model;
            ApplicationSettings.DeviceGUID = CrossDeviceInfo.Current.GenerateAppId(true);
            // This replaces the model name stored two lines above with the idiom as text. The
            // application ID checks below compare against this idiom value.
            ApplicationSettings.ModelType = Convert.ToString( CrossDeviceInfo.Current.Idiom);
            ApplicationSettings.DeviceOS = Convert.ToString(CrossDeviceInfo.Current.Platform);
            // An ID is assigned only for Android or iOS combined with Phone or Tablet. Any other
            // platform or idiom leaves ApplicationID at whatever value it already held.
            if(ApplicationSettings.DeviceOS == "Android")
            {
                //Set application ID in settings
                if (ApplicationSettings.ModelType == "Phone") ApplicationSettings.ApplicationID = "002012";
                if (ApplicationSettings.ModelType == "Tablet") ApplicationSettings.ApplicationID = "002013";
            }
            if (ApplicationSettings.DeviceOS == "iOS")
            {
                //Set application ID in settings
                if (ApplicationSettings.ModelType == "Phone") ApplicationSettings.ApplicationID = "001010";
                if (ApplicationSettings.ModelType == "Tablet") ApplicationSettings.ApplicationID = "001011";
            }
            ApplicationSettings.CurrentBanner = 1;

        }  //End of method

        
    } //End of class
}
