using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using SELLEZO.Views.SmartShoppingList;
using Rg.Plugins.Popup.Services;
using System.Collections.Generic;

namespace SELLEZO.Helpers
{
    /// <summary>
    /// Exception Helper Class
    /// </summary>
    public static class ErrorHelper
    {
        /// <summary>
        /// Set the extra properties for reporting the error in AppCenter.
        /// Pass in bool isNavigateErrorPage if you want the unhandled exception error for Normal Screens
        /// Pass in string details if you want details inside the AppCenter.
        /// Pass in string message if you want to display a toast with a short length to the users. For custom popups, pass in showToast as true, and modify the view.
        /// Pass in bool showToast as true if you want to show a toast to the users.
        /// The method level logging will be had by default. Do not pass anything for methodName.
        /// Created Task #205385
        /// </summary>
        /// <param name="execption">Exception Object</param>
        /// <param name="isNavigateErrorPage">Error Page</param>
        /// <param name="details">Further Details</param>
        /// <param name="message">Short Message for Toast</param>
        /// <param name="showToast">Show Toast</param>
        /// <param name="methodName">Method Name</param>
        /// <remarks>
        /// Callers also name the method as attributeName, function, functionName, customMessage,
        /// additionalInfo or locationmethod; the first of those given stands for methodName. The
        /// flags logException, cw, displayNoInternet, reportToAppCenter, useCustomMsg and showAlert
        /// and the ids categoryId and promoId are accepted from those call forms and change nothing.
        /// </remarks>
        public static void ReportError(this Exception execption, bool isNavigateErrorPage = false, string details = "", string message = "", bool showToast = false, [CallerMemberName] string methodName = null,
            bool logException = true, bool cw = true, bool displayNoInternet = true, bool reportToAppCenter = true, bool useCustomMsg = false, bool showAlert = false,
            string attributeName = null, string function = null, string functionName = null, string customMessage = null, string additionalInfo = null, string locationmethod = null,
            string categoryId = "", string promoId = "")
        {
            methodName = attributeName ?? function ?? functionName ?? customMessage ?? additionalInfo ?? locationmethod ?? methodName;
            // Picks the first stack frame whose method is in this assembly, skipping framework and
            // library frames, so the report names app code. This is null when no frame matches.
            var property = new StackTrace(execption).GetFrames()
                .Select(function => function.GetMethod()).FirstOrDefault
                (method => method?.Module.Assembly == Assembly.GetExecutingAssembly())?.ReflectedType;

            // Every report carries the customer's member, CRC and store IDs so it can be tied to
            // an account and store.
            var Properties = new Dictionary<string, string>
            {
                { "ExceptionLocation", property?.ReflectedType?.Name },
                { "Method", methodName},
                { "Parameters",
                        "MemberId: " + CustomerInfoHelper.Instance.GetCustomerMemberId() +
                        ", CrcId: " + CustomerInfoHelper.Instance.GetCustomerCRCNumber() +
                        ", StoreId: " + CustomerInfoHelper.Instance.GetCustomerStoreId()}
            };

            // showToast selects a toast, otherwise the user sees a popup.
            AppLogging.TrackErrorAndAlertUser(ErrorType.Error, details, execption, Properties, showToast ? MessageType.Toast : MessageType.PopUp, message);
            // The error popup is pushed without animation and is not awaited.
            if (isNavigateErrorPage)
                PopupNavigation.Instance.PushAsync((new SSLErrorPopup()), false);
        }

        /// <summary>
        /// Capture the Handled and Unhandled Exceptions to the AppCenter.
        /// The method level logging will be had by default. Do not pass anything for methodName.
        /// Created Task #205385
        /// </summary>
        /// <param name="exception"> Exception Object </param>
        /// <param name="message"> Message </param>
        /// <param name="details"> Further Details </param>
        /// <param name="extraparams"> Extra Params </param>
        /// <param name="methodName"> Method Name </param>
        /// <param name="showToast"> Show Toast </param>
        /// <param name="logFirebase"> Accepted from older call forms; changes nothing </param>
        /// <param name="isForAppCenter"> Accepted from older call forms; changes nothing </param>
        public static void LoggingError(this Exception exception, string message = "", string details = "", string extraparams = "",
          [CallerMemberName] string methodName = null, bool showToast = false, bool logFirebase = false, bool isForAppCenter = true)
        {

            // A null exception is ignored and nothing is reported.
            if (exception == null)
                return;

            // Empty details default to the full exception text with its stack trace. The message
            // defaults to exception.Message only when no toast is requested.
            if (details == "")
                details = exception.ToString();
            if (message == "" && !showToast)
                message = exception.Message;

            // ExceptionLocation becomes the type name of the first app frame found.
            var property = new StackTrace(exception).GetFrames()
                .Select(function => function.GetMethod()).FirstOrDefault
                (method => method?.Module.Assembly == Assembly.GetExecutingAssembly())?.ReflectedType;

            // Non-empty extraparams are appended after a comma to the customer parameters.
            var Properties = new Dictionary<string, string>
            {
                { "ExceptionLocation", property?.Name },
                { "Method", methodName},
                { "Parameters",
                        "MemberId: " + CustomerInfoHelper.Instance.GetCustomerMemberId() +
                        ", CrcId: " + CustomerInfoHelper.Instance.GetCustomerCRCNumber() +
                        ", StoreId: " + CustomerInfoHelper.Instance.GetCustomerStoreId() +
                        (string.IsNullOrEmpty(extraparams)? "" :  ","+ extraparams)}
            };

            AppLogging.TrackErrorAndAlertUser(ErrorType.Error, details, exception, Properties, showToast ? MessageType.Toast : MessageType.PopUp, message);
        }

        /// <summary>
        /// This method will give the line number of where the exception has been occurred.
        /// </summary>
        /// <param name="execption"> Exception Object </param>
        /// <returns></returns>
        public static int GetExceptionLineNumber(Exception execption)
        {
            // true asks for file and line data, which exists only when debug symbols are present.
            // Without it, GetFileLineNumber returns 0.
            StackTrace messageTrace = new StackTrace(execption, true);
            StackFrame messageFrame = messageTrace.GetFrame(0);
            return messageFrame?.GetFileLineNumber() ?? 0;
        }
    }
}
