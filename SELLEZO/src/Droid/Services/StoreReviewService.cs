/*
 * Requests the Google Play in-app review. ReviewInStore creates a review manager for
 * MainActivity.Instance, starts a review-flow request and attaches a listener that holds that
 * manager. When the request task completes successfully, the listener takes the ReviewInfo out of
 * its result and launches the review flow; an unsuccessful task is ignored. RequestReview does no
 * work and returns null.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Google.Android.Play.Core.Review;
using Com.Google.Android.Play.Core.Tasks;
using Java.Lang;
using System;
using System.Threading.Tasks;
using SELLEZO.Droid.Services;
using SELLEZO.Helpers.StoreReview;
using Task = Com.Google.Android.Play.Core.Tasks.Task;

[assembly: Xamarin.Forms.Dependency(typeof(SELLEZO.Droid.Services.StoreReviewService))]
namespace SELLEZO.Droid.Services
{
    public class StoreReviewService : IStoreReviewService
    {
        public System.Threading.Tasks.Task RequestReview()
        {
            return null;
        }

        public void ReviewInStore()
        {
          
            var manager = ReviewManagerFactory.Create(MainActivity.Instance);
            var request = manager.RequestReviewFlow();
            request.AddOnCompleteListener(new OnCompleteListener(manager));
        }

        /// <summary>
        /// Launches the review flow once the request task completes; the launch task gets no
        /// listener, so the flow is launched once. Exceptions from LaunchReview are only written
        /// to the console.
        /// </summary>
        public class OnCompleteListener : Java.Lang.Object, IOnCompleteListener
        {
            /// <summary>
            /// Kept so that the flow is launched through the same manager that issued the request.
            /// </summary>
            private IReviewManager _reviewManager;

            public void OnComplete(Task p0)
            {
                // An unsuccessful request has no ReviewInfo to read, so nothing is launched.
                if (!p0.IsSuccessful)
                {
                    return;
                }

                try
                {

                    LaunchReview(p0);
                  

                }
                catch (System.Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }

            private void LaunchReview(Task p0)
            {
                // GetResult needs the Java class of the expected result, and the Java object it
                // returns is then cast to ReviewInfo.
                var reviewInfo = p0.GetResult(Class.FromType(typeof(ReviewInfo)));
                _reviewManager.LaunchReviewFlow(MainActivity.Instance, (ReviewInfo)reviewInfo);
            }

            public OnCompleteListener(IReviewManager reviewManager)
            {
                _reviewManager = reviewManager;
            }
        }


    }
}
