/*
 * Uses Google Play Core to check whether a newer build of the app is on the Play Store and, if one
 * is, to start an in-app update of the requested kind. The singleton is filled once by Init with
 * the host activity and request code, and CheckforAppUpdate reads those fields when a check is
 * asked for. The check asks Play Core for update info in the background, and
 * AppUpdateSuccessListener receives the answer. The listener records an analytics event for the
 * outcome and starts the update flow only when the status and the requested kind match. Init must
 * run before any check, or the check does nothing.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using AndroidX.AppCompat.App;
using Com.Google.Android.Play.Core.Appupdate;
using Com.Google.Android.Play.Core.Install;
using Com.Google.Android.Play.Core.Install.Model;
using Com.Google.Android.Play.Core.Tasks;
using System;
using System.Collections.Generic;
using SELLEZO.Helpers;
using SELLEZO.Services;
using SELLEZO.Settings;
using AvailableUpdate = SELLEZO.Helpers.AppUpdate.AvailableUpdate;


namespace SELLEZO.Droid.Helpers
{
    public class AppUpdateManger
    {

        Activity _activity;
        int _request_Update;
        Intent _intent;
        private AvailableUpdate _condition;

        /// <summary>
        /// Lazy builds the only instance the first time Instance is read, and by default it does so
        /// once even if several threads read it at the same time.
        /// </summary>
        private static readonly Lazy<AppUpdateManger> _instanceHolder = new Lazy<AppUpdateManger>(() => new AppUpdateManger());

        private AppUpdateManger()
        {
        }

        public static AppUpdateManger Instance => _instanceHolder.Value;

        /// <summary>
        /// Each call replaces the stored activity, request code and intent, so later checks use
        /// whatever was passed last.
        /// </summary>
        public void Init(Activity activity, int request_Update, Intent intent)
        {
            _activity = activity;
            _request_Update = request_Update;
            _intent = intent;
        }

        public void CheckforAppUpdate(AvailableUpdate condition)
        {
            // The requested kind is stored before the activity check, so it is recorded even when
            // the method returns early.
            _condition = condition;
            try
            {
                // With no activity, no Play Core manager can be created and no update screen can
                // be shown, so the check ends without logging or calling back.
                if (_activity == null)
                {
                    return;
                }

                var appUpdateManager = GetManager();
                var appUpdateInfoTask = appUpdateManager.AppUpdateInfo;
                // The info request is asynchronous, so this method returns before any answer
                // arrives. Only a success listener is attached, so a failed request produces no
                // callback or log here. Only exceptions thrown while setting up the request reach
                // the catch below.
                appUpdateInfoTask.AddOnSuccessListener(new AppUpdateSuccessListener(appUpdateManager, _activity, _request_Update, _intent, _condition));
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }

        private IAppUpdateManager GetManager()
        {
            return AppUpdateManagerFactory.Create(_activity);
        }

        /// <summary>
        /// Takes the manager, activity, request code and kind at the moment of the check, so a
        /// later Init does not change a listener that is still waiting.
        /// </summary>
        class AppUpdateSuccessListener : Java.Lang.Object, IOnSuccessListener
        {
            readonly IAppUpdateManager _appUpdateManager;
            readonly Activity _mainActivity;
            readonly int _update_request;
            private Intent _intent;
            private AvailableUpdate _condition;
            public AppUpdateSuccessListener(IAppUpdateManager appUpdateManager, Activity mainActivity, int update_request,Intent intent, AvailableUpdate condition)
            {
                _appUpdateManager = appUpdateManager;
                _mainActivity = mainActivity;
                _update_request = update_request;
                _intent = intent;
                _condition = condition;
            }

            public void OnSuccess(Java.Lang.Object p0)
            {
                try
                {
                    // Play Core hands the result over as a plain Java object. If the cast fails,
                    // the callback ends without doing anything.
                    var appUpdateInfo = p0 as AppUpdateInfo;

                    if (appUpdateInfo == null)
                    {
                        return;
                    }

                    Android.Util.Log.Debug("AVAILABLE VERSION CODE", $"{appUpdateInfo.AvailableVersionCode()}");
                    var currentVersion = ApplicationSettings.AppVersion;
                    var package_name = ApplicationSettings.ApplicationID;
                    // This flag is reset to false on every successful check, whatever status comes
                    // back.
                    ApplicationSettings.IsFlexiUpdatePrompt = false;
                    var status = appUpdateInfo.UpdateAvailability();
                    // Both "available" and "in progress" lead to the update flow. For example, an
                    // IMMEDIATE check that reports UpdateInProgress still logs
                    // OnSuccessImmediateUpdate and starts the immediate flow.
                    if (status.Equals(UpdateAvailability.UpdateAvailable) || status.Equals(UpdateAvailability.UpdateInProgress))
                    {
                        if (_condition == AvailableUpdate.IMMEDIATE)
                        {

                            var param = new Dictionary<string, string>();
                            param.Add(appUpdateInfo.AvailableVersionCode().ToString(), "AVAILABLE VERSION CODE");
                            param.Add("crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber());
                            param.Add("member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId());
                            param.Add("store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId());
                            FirebaseEventHelper.SendAnalytics(FirebaseEvent.OnSuccessImmediateUpdate, param);

                            // Play Core shows its own update screen from the activity. The result
                            // comes back to that activity's OnActivityResult, tagged with
                            // _update_request.
                            _appUpdateManager.StartUpdateFlowForResult(
                                        appUpdateInfo,
                                        AppUpdateType.Immediate,
                                        _mainActivity,
                                        _update_request);
                        }
                    }

                    // This tests the same statuses as the block above. Because _condition holds
                    // one value, only one of the two flows can start for a single check.
                    if (status.Equals(UpdateAvailability.UpdateAvailable) || status.Equals(UpdateAvailability.UpdateInProgress))
                    {
                        if (_condition == AvailableUpdate.FLEXIBLE)
                        {
                            var param = new Dictionary<string, string>();
                            param.Add(appUpdateInfo.AvailableVersionCode().ToString(), "AVAILABLE VERSION CODE");
                            param.Add("crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber());
                            param.Add("member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId());
                            param.Add("store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId());
                            FirebaseEventHelper.SendAnalytics(FirebaseEvent.OnSuccessFlexibleUpdate, param);

                            _appUpdateManager.StartUpdateFlowForResult(
                                       appUpdateInfo,
                                       AppUpdateType.Flexible,
                                       _mainActivity,
                                       _update_request);

                        }
                    }

                    // Only NotAvailable and Unknown are logged here. Any other status value starts
                    // no flow and sends no event.
                    if (status.Equals(UpdateAvailability.UpdateNotAvailable) || status.Equals(UpdateAvailability.Unknown))
                    {

                        var param = new Dictionary<string, string>();
                        param.Add("OnSuccess", "UPDATE NOT AVAILABLE");
                        param.Add(appUpdateInfo.AvailableVersionCode().ToString(), "AVAILABLE VERSION CODE");
                        param.Add("crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber());
                        param.Add("member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId());
                        param.Add("store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId());
                        FirebaseEventHelper.SendAnalytics(FirebaseEvent.UPDATENOTAVAILABLE, param);
                    }

                }
                catch (Exception ex)
                {
                    // Errors from the analytics calls or from starting the flow are logged and not
                    // rethrown, so the callback always returns to Play Core normally.
                    ErrorHelper.LoggingError(ex);
                }
            }


            private void LaunchRestartDialog(IAppUpdateManager appUpdateManager)
            {
                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(_mainActivity);
                AndroidX.AppCompat.App.AlertDialog alertDialog = alert.Create();
                alertDialog.SetMessage("Application successfully updated! You need to restart the app in order to use this new features");
                alertDialog.SetCancelable(false);

                //Alert Dialog Yes Button
                alertDialog.SetButton((int)(DialogButtonType.Positive), "Restart", (o, args) =>
                {
                    appUpdateManager.CompleteUpdate();
                });
                alertDialog.Show();
            }
        }
    }
}
