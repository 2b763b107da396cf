/*
 * Publishes the shopper's contact key, CRCID and notification choice to Marketing Cloud. The
 * assembly attribute below registers the class with the Xamarin.Forms DependencyService.
 */
using System;
using Com.Salesforce.Marketingcloud;
using Com.Salesforce.Marketingcloud.Registration;
using SELLEZO.Helpers;

[assembly: Xamarin.Forms.Dependency(typeof(SELLEZO.Droid.MobilePush.RegisterMobilePush))]
namespace SELLEZO.Droid.MobilePush
{
    /// <summary>
    /// Android implementation of IRegisterMobilePush: each call edits the Marketing Cloud device
    /// registration once the SDK is ready and commits that one change.
    /// </summary>
    public class RegisterMobilePush : IRegisterMobilePush
    {
        public void UpdateSubscriberKey(string id)
        {
            Edit(editor => editor.SetContactKey(id));
        }

        public void UpdateCRCID(string id)
        {
            Edit(editor => editor.SetAttribute("CRCID", id));
        }

        public void UpdateNotificationOption(bool optIn)
        {
            // The flag is sent as the text "Opt-In" or "Opt-Out".
            Edit(editor => editor.SetAttribute("NotificationStatus", optIn ? "Opt-In" : "Opt-Out"));
        }

        static void Edit(Func<IRegistrationManagerEditor, IRegistrationManagerEditor> change)
        {
            // The change runs inside OnReady rather than in the caller, so an exception from it is
            // logged there and never reaches UpdateSubscriberKey or the other public methods.
            MarketingCloudSdk.RequestSdk(new MarketingCloudSdkDelegate
            {
                OnReady = sdk =>
                {
                    try
                    {
                        // Each call opens its own editor and commits only its single change, so
                        // separate calls lead to separate commits.
                        change(sdk.RegistrationManager.Edit()).Commit();
                    }
                    catch (Exception ex)
                    {
                        ErrorHelper.LoggingError(ex, "", "", "", "RegisterMobilePush");
                    }
                }
            });
        }
    }
}
