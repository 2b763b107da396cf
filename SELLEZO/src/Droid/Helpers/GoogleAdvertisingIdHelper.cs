/*
 * Reads the device's Google advertising ID on the AsyncTask background thread and keeps it in a
 * shared static that AnalyticsService attaches to events.
 */
using System;
using Android.OS;
using Android.Gms.Ads.Identifier;
using SELLEZO.Droid;
using SELLEZO.Constants;
using SELLEZO.Helpers;

namespace SELLEZO.Droid.Helpers
{
    
    public class GoogleAdvertisingIdHelper : AsyncTask<string, Java.Lang.Object, string>
    {
        readonly MainActivity mainactivity;
        public GoogleAdvertisingIdHelper(MainActivity amainactivity)
        {
            mainactivity = amainactivity;
        }

        protected override string RunInBackground(params string[] @params)
        {
            try
            {
                AdvertisingIdClient.Info adInfo = AdvertisingIdClient.GetAdvertisingIdInfo(mainactivity);
                var google_advertisingId = adInfo.Id;
                // AnalyticsService.LogEvent reads this static. Until it is set, events carry no
                // advertising ID.
                HTTPStrings.googleAdvertisingId = google_advertisingId;
                return google_advertisingId.ToString();
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
                // On any failure the shared static is left as it was, and the task returns an
                // empty string.
                return "";
            }
        }
    }
}
