/*
 * Android activity that hosts the Xamarin.Forms app and wires up the platform SDKs it depends on.
 * OnCreate sets layout resources, records itself in Instance, initializes the UI and SDK
 * libraries, and only then loads the App; afterwards it follows a push message URL from the
 * launching intent and starts the store update check. Most Marketing Cloud helpers hand a callback
 * to RequestSdk that runs once the SDK is ready, turning on geofence or beacon messaging or
 * logging location status. Permission answers come back through OnRequestPermissionsResult, which
 * turns on geofencing after a location grant and forwards every result to the permission
 * libraries. Update results set a settings flag, OnRestart re-checks for updates, and back presses
 * are filtered by whichever popup is on top.
 */
using System;
using System.Linq;
using AndroidX.Core.Content;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Content.PM;
using Android.Net;
using Android.Net.Wifi;
using AndroidX.AppCompat.App;
using Android.Gms.Common;
using Android.Runtime;
using Android.Util;
using Plugin.CurrentActivity;
using Rg.Plugins.Popup.Services;
using SELLEZO.Droid.Helpers;
using SELLEZO.Droid.MobilePush;
using SELLEZO.Helpers;
using SELLEZO.Helpers.AppUpdate;
using SELLEZO.Settings;
using Xamarin.Essentials;
using FormsApp = Xamarin.Forms.Application;
using BranchXamarinSDK;
using Action = System.Action;
using System.Net.Http;
using Org.Json;
using CarouselView.FormsPlugin.Android;
using FFImageLoading.Forms.Platform;
using Java.Interop;
using Xamarin.Forms;
using SELLEZO.Views.SmartShoppingList;
using System.Net.Http.Headers;
using Rg.Plugins.Popup.Pages;
using SELLEZO.Controls;

namespace SELLEZO.Droid
{
    /// <summary>
    /// Portrait only; orientation and screen size changes are handled without recreating the
    /// activity, and MainLauncher is false, so another activity starts the app and opens this one.
    /// </summary>
    [Activity(Label = "SELLEZO", Icon = "@drawable/icon", Theme = "@style/main", MainLauncher = false,
      ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        /// <summary>
        /// Set at the start of OnCreate so other code can reach the running activity; it holds the
        /// most recently created instance and is null before the first OnCreate.
        /// </summary>
        internal static MainActivity Instance { get; private set; }
        static readonly string TAG = "MainActivity";

        /// <summary>
        /// Passed to AppUpdateManger.Init and matched again in OnActivityResult, so both places
        /// must keep using this same constant.
        /// </summary>
        private const int REQUEST_UPDATE_CODE = 500;
        private const int APP_UPDATE_TYPE_SUPPORTED = 1;
        /// <summary>
        /// Only answers to this code enable geofencing in OnRequestPermissionsResult; the
        /// storage-only request uses code 0 and is just passed on to the libraries.
        /// </summary>
        static readonly int REQUEST_LOCATION = 100;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Set before base.OnCreate so the Forms activity has the tab and toolbar layouts when
            // it builds its views.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;
            Instance = this;

            // API 28 is the first level with display cutout modes; ShortEdges lets the window draw
            // into the cutout on the short screen edges.
            if ((int)Build.VERSION.SdkInt >= 28)
            {
                Window.Attributes.LayoutInDisplayCutoutMode = Android.Views.LayoutInDisplayCutoutMode.ShortEdges;
            }

            base.OnCreate(savedInstanceState);

            GoogleAdvertisingIdHelper task = new GoogleAdvertisingIdHelper(this);
            task.Execute();

            Rg.Plugins.Popup.Popup.Init(this);

            Forms.Init(this, savedInstanceState);
            Xamarin.FormsMaterial.Init(this, savedInstanceState);
            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            CachedImageRenderer.Init(true);
            // Sizes are stored in density-independent units: a 1080x2340 px screen at density 2.75
            // gives Width 392 and Height 850, since the casts truncate. DPI is the density
            // truncated the same way, so 2.75 becomes 2.
            AppDimension.Height = (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density);
            AppDimension.Width = (int)(Resources.DisplayMetrics.WidthPixels / Resources.DisplayMetrics.Density);
            AppDimension.DPI = (int)(Android.App.Application.Context.Resources.DisplayMetrics.Density);

            // Firebase is started before InitControls, whose steps and later analytics calls run
            // after it.
            Firebase.FirebaseApp.InitializeApp(this);

            // Runs after Forms.Init so the renderers and SDK callbacks it registers exist before
            // the App is loaded.
            InitControls();

            Acr.UserDialogs.UserDialogs.Init(this);
            Xamarin.FormsGoogleMaps.Init(this, savedInstanceState);
            Platform.Init(this, savedInstanceState);
            ZXing.Net.Mobile.Forms.Android.Platform.Init();
            Plugin.AppShortcuts.CrossAppShortcuts.Current.Init();

            // One App instance goes to both Branch and LoadApplication, so Branch is tied to the
            // same App that is displayed.
            var branchApp = new App();
            BranchAndroid.Init(this, "BRANCH_KEY_PLACEHOLDER", branchApp); //Set with your own app's Branch Key
            ((Branch)BranchAndroid.getInstance()).SetTrackingDisabled(false);
            LoadApplication(branchApp);


            // A push notification that opens the activity carries the target in the "MessageURL"
            // extra; a missing or blank value skips the redirect.
            string MessageUrl = Intent.GetStringExtra("MessageURL");
            if (!string.IsNullOrWhiteSpace(MessageUrl))
            {
                InboxHelper.RedirectView(MessageUrl, IntentMode.PushNotification);
            }

            // Runs after LoadApplication, so the update flow starts with the Forms app already
            // loaded.
            CheckForAppUpdatesFromStore();

        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // Replaces the stored Intent so later reads of Intent see the newest one; without this
            // the activity keeps returning the intent it was created with. The MessageURL redirect
            // in OnCreate is not run again here.
            Intent = intent;
        }

        #region Init


        /// <summary>
        /// Init all SDK requirements
        /// </summary>
        void InitControls()
        {
            // The carousel renderer is registered first; each Marketing Cloud step below only
            // queues a ready callback, while the permission request asks the user at once.
            CarouselViewRenderer.Init();

            GetSubscriberKey();
            RegisterInboxResponseListener();
            ArePlayServicesAvailable();
            RequestLocationAndStoragePermission();
            EnableBeacon();
            CheckLocationStatus();
        }

        void GetSubscriberKey()
        {
            string vkey = string.Empty;
            Com.Salesforce.Marketingcloud.MarketingCloudSdk.RequestSdk(new MarketingCloudSdkDelegate
            {
                OnReady = sdk =>
                {
                    vkey = sdk.RegistrationManager.ContactKey;
                }
            });
        }

        /// <summary>
        /// Registers ResponseListener with the inbox, so a push that arrives while the app is
        /// open sets the bell's dot at once.
        /// </summary>
        void RegisterInboxResponseListener()
        {
            // Each ready callback registers a new ResponseListener with the inbox message manager.
            Com.Salesforce.Marketingcloud.MarketingCloudSdk.RequestSdk(new MarketingCloudSdkDelegate
            {
                OnReady = sdk =>
                {
                    sdk.InboxMessageManager.RegisterInboxResponseListener(new ResponseListener());
                }
            });
        }

        void CheckForAppUpdatesFromStore()
        {
            // The launching Intent and REQUEST_UPDATE_CODE are handed to the update manager, whose
            // result comes back to OnActivityResult with that code.
            AppUpdateManger.Instance.Init(this, REQUEST_UPDATE_CODE, Intent);
            // Sends the update-check analytics event with an empty value.
            FirebaseEventHelper.SendAnalytics(FirebaseEvent.CheckForAppUpdatesFromStore, "");
        }

        /// <summary>
        /// Enable or Disable geofencing in app from device settings
        /// </summary>
        public void CheckLocationStatus()
        {
            Com.Salesforce.Marketingcloud.MarketingCloudSdk.RequestSdk(new MarketingCloudSdkDelegate
            {
                OnReady = sdk =>
                {
                    // The SDK's initialization status reports whether the locations feature failed
                    // and the Play Services status code behind it.
                    Com.Salesforce.Marketingcloud.InitializationStatus initStatus = sdk.InitializationStatus;
                    GoogleApiAvailability googleApiAvailability = GoogleApiAvailability.Instance;

                    // Basic check to verify that Geofencing can function
                    if (initStatus.LocationsError())
                    {
                        Log.Error(TAG,
                            $"MarketingCloudSdk Locations error: {initStatus.PlayServicesStatus()}");
                        Log.Info(TAG,
                            $"Google Play Services Availability: {googleApiAvailability.GetErrorString(initStatus.PlayServicesStatus())}");

                        // A user-resolvable status gets a system notification the user can act on;
                        // any other status is only logged with its code and message.
                        if (googleApiAvailability.IsUserResolvableError(initStatus.PlayServicesStatus()))
                        {
                            Log.Error(TAG, "User resolvable error");
                            googleApiAvailability.ShowErrorNotification(this, initStatus.PlayServicesStatus());
                        }
                        else
                        {
                            Log.Error(TAG, "Unresolvable error ");
                            Log.Error(TAG, "Play Service status: " + initStatus.PlayServicesStatus());
                            Log.Error(TAG, "Play Service message: " + initStatus.PlayServicesMessage());
                        }
                    }//if ends..
                    else
                    {
                        Log.Debug(TAG, "MarketingCloudSdk Geofencing Success");
                    }

                }
            });
        }

        /// <summary>
        /// Public function to subscribe geofence messaging and capture all geofence messages
        /// </summary>
        public void EnableGeofencing()
        {
            Com.Salesforce.Marketingcloud.MarketingCloudSdk.RequestSdk(new MarketingCloudSdkDelegate
            {
                OnReady = sdk =>
                {
                    // Called when fine location is already granted in
                    // RequestLocationAndStoragePermission, and again after a grant in
                    // OnRequestPermissionsResult.
                    sdk.RegionMessageManager.EnableGeofenceMessaging();
                }
            });
        }

        /// <summary>
        /// Public function to subscribe proximity messaging and capture all beacon messages
        /// </summary>
        public void EnableBeacon()
        {
            Com.Salesforce.Marketingcloud.MarketingCloudSdk.RequestSdk(new MarketingCloudSdkDelegate
            {
                OnReady = sdk =>
                {
                    // Called from InitControls on every OnCreate without any permission check.
                    sdk.RegionMessageManager.EnableProximityMessaging();
                }
            });
        }

        /// <summary>
        /// Google's API availability check function
        /// </summary>
        /// <returns></returns>
        public bool ArePlayServicesAvailable()
        {
            // Anything other than Success asks GoogleApiAvailability to make Play Services
            // available, which can prompt the user, and returns false; InitControls ignores the
            // return value.
            var resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != ConnectionResult.Success)
            {
                GoogleApiAvailability.Instance.MakeGooglePlayServicesAvailable(this);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Request Access location & Storage permission from user
        /// </summary>
        public void RequestLocationAndStoragePermission()
        {
            // Fine location granted: geofencing is enabled and storage is requested with code 0 if
            // either storage permission is missing. Not granted: all three permissions are
            // requested together under REQUEST_LOCATION.
            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted)
            {
                Log.Debug(TAG, "Location permissions granted");
                EnableGeofencing();

                if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.ReadExternalStorage) != Android.Content.PM.Permission.Granted
                    || ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted
                    )
                {
                    Log.Debug(TAG, "Requesting storage permissions");

                    AndroidX.Core.App.ActivityCompat.RequestPermissions(this, new String[]
                    { Android.Manifest.Permission.WriteExternalStorage, Android.Manifest.Permission.ReadExternalStorage }, 0);
                }
            }
            else
            {
                Log.Debug(TAG, "Requesting location and storage permissions");
                AndroidX.Core.App.ActivityCompat.RequestPermissions(this, new String[]
                { Android.Manifest.Permission.AccessFineLocation,
                    Android.Manifest.Permission.WriteExternalStorage,
                    Android.Manifest.Permission.ReadExternalStorage }, REQUEST_LOCATION);
            }
        }

        /// <summary>
        /// Captures location permission request status
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, String[] permissions,
            [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode == REQUEST_LOCATION)
            {
                Log.Info(MainActivity.TAG, "Received response for Location permission request.");

                // Check if the only required permission has been granted
                if (grantResults.Length != 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
                {
                    // Location permission has been granted, preview can be displayed
                    Log.Debug(TAG, "Location permission was granted.");
                    EnableGeofencing();
                }
                else
                {
                    Log.Debug(TAG, "Location permission was NOT granted.");
                }
            }
            // Every result, whatever its request code, is forwarded to Xamarin.Essentials, the
            // Permissions plugin and the base class, so requests those libraries made themselves
            // can complete.
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // Had to add this or Permission Plugin would break. Affects calendar event creating in splash.
            Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            //for notifications permission.
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
        #endregion

        /// <summary>
        /// In app update action check
        /// </summary>
        /// <param name="requestCode"></param>
        /// <param name="resultCode"></param>
        /// <param name="data"></param>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            #region Handling FLEXIBLE app update result
            // Only the update request code is handled, and the flexible-update flag is set for any
            // result code, including ones no case below matches.
            if (REQUEST_UPDATE_CODE.Equals(requestCode))
            {
                ApplicationSettings.IsFlexiUpdatePrompt = true;

                switch (resultCode)
                {
                    case Result.Ok:
                        //update success
                        Android.Util.Log.Info(MainActivity.TAG, "App updated");
                        break;

                    case Result.Canceled:
                        //update canceled by user
                        Android.Util.Log.Info(MainActivity.TAG, "In app update cancelled");
                        break;

                    // FirstUser is treated as a failed update; result codes with no case only set
                    // the flag.
                    case Result.FirstUser:
                        //if update fails
                        Android.Util.Log.Info(MainActivity.TAG, "In app update failed");
                        break;
                }
            }
            #endregion
        }

        private async void ManageUpdate()
        {
            try
            {
                // The update service is resolved through DependencyService and asked whether an
                // update exists, and its answer and message are passed straight back to UpdateApp.
                IAppUpdateService DsAppUpdateService = Xamarin.Forms.DependencyService.Get<IAppUpdateService>();
                (AvailableUpdate updateIsAvailable, string updateMessage) = await DsAppUpdateService.CheckForUpdate();
                DsAppUpdateService.UpdateApp(updateIsAvailable, updateMessage);
            }
            catch (Exception ex)
            {
                // Being async void, the method cannot be awaited by OnRestart, so any exception,
                // such as a missing service, is caught and logged here.
                ErrorHelper.LoggingError(ex, string.Empty, string.Empty, string.Empty, nameof(ManageUpdate));
            }
        }

        /// <summary>
        /// On app restart check for new update
        /// </summary>
        protected override void OnRestart()
        {
            base.OnRestart();
            // OnRestart runs when the activity comes back from being stopped, not on first launch,
            // which goes through CheckForAppUpdatesFromStore instead.
            ManageUpdate();
        }

        /// <summary>
        /// On and Off wifi ,from clicking on alert message option.
        /// </summary>
        /// <param name="state"></param>
        [Export("ChangeWifiState")]
        public void ChangeWifiState(bool state)
        {
            Context context = Android.App.Application.Context;
            WifiManager wifi = (WifiManager)context.GetSystemService(Android.Content.Context.WifiService);

            // for this version of the API the WifiManager.SetWifiEnabled() method is disabled, therefore the "App Settings" screen will be launched for the user to turn the Wi-Fi on.
            if ((int)Build.VERSION.SdkInt >= 29)
            {
                Intent intent = new Intent(Android.Provider.Settings.Panel.ActionInternetConnectivity);
                StartActivityForResult(intent, 0);
            }
            else
            {
                wifi.SetWifiEnabled(state);
            }
        }

        /// <summary>
        /// Captures device's back button event
        /// </summary>
        public override void OnBackPressed()
        {
            // While a ToastPopup is on top, the press is swallowed and nothing closes.
            if (PopupNavigation.Instance.PopupStack.Any() && PopupNavigation.Instance.PopupStack.Last() is ToastPopup)
            {
                return;//On back button press issue : avoiding the back button when toast is visible
            }

            // For an SSLPopupPage on top, a busy indicator swallows the press; any other such
            // popup gets it through the popup plugin, with base.OnBackPressed as the fallback.
            if (PopupNavigation.Instance.PopupStack.Count > 0 && PopupNavigation.Instance.PopupStack.Last() is SSLPopupPage)
            {
                var topPage = PopupNavigation.Instance.PopupStack.Last() as SSLPopupPage;
                if (topPage != null)
                {
                    if (topPage is SSLBusyIndicator)
                        return;
                    Rg.Plugins.Popup.Popup.SendBackPressed(base.OnBackPressed);
                }
                else
                {
                    base.OnBackPressed();
                }
            }
            else if (PopupNavigation.Instance.PopupStack.Any() && (PopupNavigation.Instance.PopupStack.Last() is RewardsPopupPage))
            {
                Rg.Plugins.Popup.Popup.SendBackPressed(base.OnBackPressed);
            }
            else
            {
                base.OnBackPressed();
            }

        }
    }
}
