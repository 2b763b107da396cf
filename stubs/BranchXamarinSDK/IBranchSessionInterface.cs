// Stands in for BranchXamarinSDK.IBranchSessionInterface and BranchError (BranchXamarinSDK package).
using System.Collections.Generic;

namespace BranchXamarinSDK
{
    /// <summary>The app's callbacks for a Branch session.</summary>
    public interface IBranchSessionInterface
    {
        /// <summary>The session started; data holds the link that opened the app, if any.</summary>
        void InitSessionComplete(Dictionary<string, object> data);
        void CloseSessionComplete();
        void SessionRequestError(BranchError error);
    }

    public class BranchError
    {
        public BranchError(int errorCode, string errorMessage)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }

        public int ErrorCode { get; }
        public string ErrorMessage { get; }

        public override string ToString() => $"{ErrorCode}: {ErrorMessage}";
    }
}
