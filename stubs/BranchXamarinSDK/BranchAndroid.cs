// Stands in for BranchXamarinSDK.BranchAndroid (BranchXamarinSDK package, Android part).
namespace BranchXamarinSDK
{
    /// <summary>Android set-up of Branch. The activity is taken as a plain object.</summary>
    public static class BranchAndroid
    {
        /// <summary>Creates the Branch instance for the key and starts the app's session.</summary>
        public static void Init(object activity, string branchKey, IBranchSessionInterface callback)
        {
            Branch.Create(branchKey, callback).StartSession(null);
        }

        public static Branch getInstance() => Branch.GetInstance();
    }
}
