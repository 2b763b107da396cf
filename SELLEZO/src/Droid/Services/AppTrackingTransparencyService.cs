/*
 * Provides the App Tracking Transparency service for Android with no real checks: the check does
 * nothing, authorization is always false and no prompt is ever requested.
 */
using System.Threading.Tasks;
using SELLEZO.Services;

[assembly: Xamarin.Forms.Dependency(typeof(SELLEZO.Droid.Services.AppTrackingTransparencyService))]
namespace SELLEZO.Droid.Services
{
    public class AppTrackingTransparencyService : IAppTrackingTransparencyService
    {
        public AppTrackingTransparencyService()
        {
        }

        public void CheckAuthorizationStatus()
        {

        }

        public async Task<bool> GetATTAuthorization()
        {
            return false;
        }

        public bool ShouldShowPrompt()
        {
            return false;
        }
    }
}
