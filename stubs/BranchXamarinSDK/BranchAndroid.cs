// Stands in for BranchXamarinSDK.BranchAndroid (BranchXamarinSDK package, Android part).
using Android.App;

namespace BranchXamarinSDK
{
    /// <summary>Android set-up of Branch. The activity is taken as a plain object.</summary>
    public static class BranchAndroid
    {
        /// <summary>
        /// Creates the Branch instance for the key and starts the app's session for the activity's intent. As the SDK's
        /// activity lifecycle callbacks do, each new intent the activity resumes with starts a session for its link.
        /// </summary>
        public static void Init(object activity, string branchKey, IBranchSessionInterface callback)
        {
            var branch = Branch.Create(branchKey, callback);
            var opened = (activity as Activity)?.Intent;
            ActivityHost.ActivityResumed += (sender, resumed) =>
            {
                if (resumed != activity || resumed.Intent == opened) return;
                opened = resumed.Intent;
                branch.OpenLink(opened?.DataString);
            };
            branch.StartSession(opened?.DataString);
        }

        public static Branch getInstance() => Branch.GetInstance();
    }
}
