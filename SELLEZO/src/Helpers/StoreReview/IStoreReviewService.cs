using System.Threading.Tasks;

namespace SELLEZO.Helpers.StoreReview
{
    /// <summary>
    /// Interface to be implemented in IOS and Android for rating the app.
    /// </summary>
    public interface IStoreReviewService
    {
        /// <summary>
        /// Request the review and if the app not installed from the store or did not have internet connection
        /// then actual review popup wont be displayed.
        /// </summary>
        Task RequestReview();
        /// <summary>
        /// Unlike RequestReview, this is synchronous and returns nothing, so callers cannot await
        /// completion.
        /// </summary>
        void ReviewInStore();
    }
}
