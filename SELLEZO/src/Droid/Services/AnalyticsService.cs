/*
 * Sends app events to Firebase Analytics. The two shorter overloads wrap their input and call the
 * dictionary overload, which builds a Bundle of string parameters. When other parameters are
 * present, that overload also adds the advertising ID stored by GoogleAdvertisingIdHelper.
 */
using System.Collections.Generic;
using Firebase.Analytics;
using Android.OS;
using SELLEZO.Services;
using SELLEZO.Constants;

[assembly: Xamarin.Forms.Dependency(typeof(SELLEZO.Droid.Services.AnalyticsService))]
namespace SELLEZO.Droid.Services
{
    public class AnalyticsService : IAnalyticsService
    {
        public AnalyticsService()
        {
        }

        public void LogEvent(string eventId)
        {
            // No parameters means the event is sent with a null bundle.
            LogEvent(eventId, null);
        }


        public void LogEvent(string eventId, string paramName, string eventValue)
        {
            LogEvent(eventId, new Dictionary<string, string> { { paramName, eventValue } });
        }

        public void LogEvent(string eventId, IDictionary<string, string> parameters)
        {
            var analytics = FirebaseAnalytics.GetInstance(Android.App.Application.Context);
            // A null or empty dictionary skips the bundle. The advertising ID is therefore
            // attached only to events that already carry at least one parameter.
            if (parameters != null && parameters.Count > 0)
            {
                if(!string.IsNullOrEmpty(HTTPStrings.googleAdvertisingId))
                {
                    // The entry is added to the caller's own dictionary, so the caller sees
                    // GoogleAdvertisingId in it after the call.
                    parameters.Add("GoogleAdvertisingId", HTTPStrings.googleAdvertisingId);       
                }
               
                Bundle bundle = new Bundle();
                foreach (var parameter in parameters)
                    bundle.PutString(parameter.Key, parameter.Value);

                analytics.LogEvent(eventId, bundle);
            }
            else
                analytics.LogEvent(eventId, null);
        }
    }
}
