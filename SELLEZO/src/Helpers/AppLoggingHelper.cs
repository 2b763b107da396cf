/*
 * Routes app diagnostics to App Center, to a platform analytics service and toast service obtained
 * through DependencyService, and to the console, and shows toasts or alerts to the user. The two
 * main entry points are async void, so callers cannot await them or catch their exceptions. Two
 * static flags gate ordinary toasts until both are set, while success and failure toasts are
 * always shown. Every toast is marshalled onto the UI thread before it is displayed.
 */
using System;
using System.Collections.Generic;
using SELLEZO.Localization;
using SELLEZO.Services;
using SELLEZO.Settings;
using Xamarin.Forms;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System.Threading.Tasks;

namespace SELLEZO.Helpers
{
    public static class AppLogging
    {
        /// <summary>
        /// Together with InitPageAppeared, gates Toast: plain toasts are dropped until both flags
        /// are true, unless forceToast is passed.
        /// </summary>
        public static bool InitAPICompleted { get; set; }
        public static bool InitPageAppeared { get; set; }

        /// <summary>
        /// Reports the exception to App Center Crashes only for ErrorType.Error when both ex and
        /// dictionary are non-null; Warning and Information report nothing. Separately, it shows
        /// message either as a toast or as an alert with message as the title and details as the
        /// body, then writes details and the exception message to the console. Any failure along
        /// the way goes to ErrorHelper instead of escaping this async void method.
        /// </summary>
        public static async void TrackErrorAndAlertUser(
            ErrorType errorType,
            string details,
            Exception ex,
            IDictionary<string, string> dictionary,
            MessageType msgType,
            string message)
        {

            try
            {
                switch (errorType)
                {
                    case ErrorType.Error:
                        if (ex != null && dictionary != null)
                        {
                            await Task.Run(() => { Crashes.TrackError(ex, dictionary); });
                        }
                        break;

                    case ErrorType.Warning:
                        break;

                    case ErrorType.Information:
                        break;
                }

                switch (msgType)
                {
                    
                    case MessageType.Toast:
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            DependencyService.Get<IToastService>().ShortAlert(message);
                        });
                        break;

                    case MessageType.Alert:
                        // Awaited, so the console lines below run only after the user dismisses
                        // the alert; with no MainPage set, the resulting exception lands in the
                        // catch.
                        await Application.Current.MainPage.DisplayAlert(message, details, "OK");
                        break;
                }


                System.Console.WriteLine("******************************************************************");
                // ex may be null here, so ?. leaves the exception part of the line empty.
                System.Console.WriteLine("TRACKING ERRORS FOR : "+details+" . The exception message is: "+ex?.Message+" ");
                System.Console.WriteLine("******************************************************************");
            }
            catch (Exception ex2)
            {
                ErrorHelper.LoggingError(ex2);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. It always logs through the platform analytics service, and
        /// also to App Center when ApplicationSettings enables it. A null or empty dictionary sends
        /// the App Center event without properties, e.g. a dictionary with zero entries becomes
        /// TrackEvent(eventId).
        /// </summary>
        public static async void SendAnalytics(string eventId, IDictionary<string, string> dictionary)
        {
            await Task.Run(() =>
            {
                DependencyService.Get<Services.IAnalyticsService>().LogEvent(eventId, dictionary);


                if (ApplicationSettings.IsAppCenterAnalyticsEnabled)
                {
                    if (dictionary != null && dictionary.Count > 0)
                    {
                        Analytics.TrackEvent(eventId, dictionary);
                    }
                    else
                    {
                        Analytics.TrackEvent(eventId);
                    }
                }
                System.Console.WriteLine("******************************************************************");
                System.Console.WriteLine("SENDING ANALYTICS FOR : "+ eventId);
                System.Console.WriteLine("******************************************************************");
            }).ConfigureAwait(false);
        }

        public static void TrackEvent(string message)
        {
            Analytics.TrackEvent(message);
        }

        /// <summary>
        /// Same property rule as SendAnalytics, but synchronous, App Center only, and with no
        /// settings check.
        /// </summary>
        public static void TrackEvent(string message, IDictionary<string, string> dictionary)
        {
            if (dictionary != null && dictionary.Count > 0)
            {
                Analytics.TrackEvent(message, dictionary);
            }
            else
            {
                Analytics.TrackEvent(message);
            }
        }


        /// <summary>
        /// Shows a short toast only when forceToast is set or both init flags are true; otherwise
        /// the message is silently dropped.
        /// </summary>
        public static void Toast(string message, bool forceToast = false)
        {

            if (forceToast || (InitAPICompleted && InitPageAppeared))
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    DependencyService.Get<IToastService>().ShortAlert(message);
                }); 
            }
        }

        /// <summary>
        /// Unlike Toast, this and FailureToast are not gated by the init flags.
        /// </summary>
        public static void SuccessToast(string message)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                DependencyService.Get<IToastService>().GreenToast(message);
            }); 
        }

        public static void FailureToast(string message)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                DependencyService.Get<IToastService>().RedToast(message);

            }); 
        }
    }

    /// <summary>
    /// Static screen values shared across the app; the instance constructor does nothing, so
    /// readers use the static properties directly.
    /// </summary>
    public class AppDimension
    {
        public AppDimension()
        {
            
        }
        public static int Width { get; set; }

        public static int Height { get; set; }

        public static int DPI { get; set; }
    }


}
