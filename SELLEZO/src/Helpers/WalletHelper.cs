using System.Threading.Tasks;
using SELLEZO.Models.AccountSettings;
using SELLEZO.Models.MVVMModels;

namespace SELLEZO.Helpers
{
    /// <summary>
    /// What the wallet sheet loads: the clipped savings bar, the customer's mobile info and the
    /// stored points.
    /// </summary>
    public static class WalletHelper
    {
        /// <summary>
        /// Whether the clipped savings were loaded this session; false makes InitSavingsBar load
        /// them again.
        /// </summary>
        public static bool IsInitClippedSavings
        {
            get => SavingsHelper.IsInitComplete;
            set => SavingsHelper.IsInitComplete = value;
        }

        public static Task InitSavingsBar()
        {
            return SavingsHelper.InitSavingsBar();
        }

        public static Task<AzureCustomerSaveResponse> SearchMobileCustomerInfoAsync()
        {
            return CustomerInfoHelper.Instance.SearchMobileCustomerInfoAsync();
        }

        public static Task<WalletPoints> GetWalletPointsFromDatabase()
        {
            return new RewardsHelper().GetWalletPointsFromDatabase();
        }
    }
}
