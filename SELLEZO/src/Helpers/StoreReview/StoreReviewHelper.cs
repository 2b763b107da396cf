/*
 * Asks for a store review at most once per 30-day window. When the last check is over 30 days old
 * it asks the server, and if the server allows it, requests the review one minute later.
 */
using System;
using System.Threading.Tasks;
using SELLEZO.Services;
using SELLEZO.Settings;
using Xamarin.Forms;

namespace SELLEZO.Helpers.StoreReview
{
    public static class StoreReviewHelper
    {
        public static async Task RequestReview()
        {
            var reviewDate = ApplicationSettings.LastAppReviewStatusDate;
            reviewDate = reviewDate.AddDays(30);
            var c = reviewDate.CompareTo(DateTime.Now);

            if (c < 0)
            {
                var appReviewStatus = await new RestServices().GetAppReviewStatus();

                if (appReviewStatus)
                {
                    // The timer returns false so it fires once. iOS uses the in-app review
                    // request, and other platforms open the store.
                    Device.StartTimer(new TimeSpan(0, 1, 0), () =>
                    {
                        Task.Factory.StartNew(async () =>
                        {
                            if (Device.RuntimePlatform == Device.iOS)
                            {
                                await DependencyService.Get<IStoreReviewService>().RequestReview();
                            }
                            else
                            {
                                DependencyService.Get<IStoreReviewService>().ReviewInStore();
                            }
                        });

                        return false;
                    });
                }
                // The date is stamped whether or not the server allowed a review, so the next
                // check waits another 30 days.
                ApplicationSettings.LastAppReviewStatusDate = DateTime.Now;
            }
        }
    }
}
