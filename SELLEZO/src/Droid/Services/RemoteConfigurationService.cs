/*
 * Wraps Firebase Remote Config. The constructor applies settings and loads defaults from an XML
 * resource, FetchAndActivateAsync pulls and activates server values, and GetAsync reads one value
 * as a string and converts it to the requested type.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Firebase.RemoteConfig;
using SELLEZO;
using SELLEZO.Droid.Services;
using Android.Gms.Extensions;
using SELLEZO.Services;

[assembly: Xamarin.Forms.Dependency(typeof(SELLEZO.Droid.Services.RemoteConfigurationService))]
namespace SELLEZO.Droid.Services
{
    public class RemoteConfigurationService : IRemoteConfigurationService
    {
        public RemoteConfigurationService()
        {
            var manualFetch = new FirebaseRemoteConfigSettings.Builder()
                .SetDeveloperModeEnabled(false)
                .Build();
            
            FirebaseRemoteConfig.Instance.SetConfigSettings(manualFetch);
            // These defaults answer every GetAsync call until a fetch has been activated, and they
            // remain the answer for keys the server does not send.
            FirebaseRemoteConfig.Instance.SetDefaults(Resource.Xml.remote_config_defaults);
        }

        public async Task FetchAndActivateAsync()
        {

            try
            {
                // Fetch or activation errors are swallowed, so the app keeps using the defaults or
                // the last activated values.
                await FirebaseRemoteConfig.Instance.FetchAsync();
                FirebaseRemoteConfig.Instance.ActivateFetched();
            }
            catch (Exception)
            {

            }
        }
        
        public async Task<T> GetAsync<T>(string key)
        {
            try
            {
                var value = FirebaseRemoteConfig.Instance.GetString(key);
                // Convert.ChangeType parses the stored string. For example, "true" read as bool
                // gives true, while "abc" read as int throws a FormatException and the method
                // returns 0.
                var convertedValue = (T)Convert.ChangeType(value, typeof(T));
                return convertedValue;
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
