/*
 * Exposes the update check to shared code through DependencyService and forwards it to the
 * AppUpdateManger singleton.
 */
using Com.Google.Android.Play.Core.Appupdate;
using SELLEZO.Droid.Helpers;
using SELLEZO.Helpers;
using AvailableUpdate = SELLEZO.Helpers.AppUpdate.AvailableUpdate;

[assembly: Xamarin.Forms.Dependency(typeof(SELLEZO.Droid.Services.CheckforAppUpdateService))]
namespace SELLEZO.Droid.Services
{
    public class CheckforAppUpdateService : ICheckforAppUpdateService
    {
        public void CheckforAppUpdate(AvailableUpdate condition)
        {
            // This does nothing unless AppUpdateManger.Instance.Init has already been given an
            // activity.
            AppUpdateManger.Instance.CheckforAppUpdate(condition);
        }
    }
}
