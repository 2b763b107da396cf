// Stands in for the Salesforce Marketing Cloud SDK binding class MarketingCloudConfig (with its nested Builder), the
// abstract base of Com.Salesforce.Marketingcloud's MarketingCloudConfigInvoker, which the first commit lacks. Compiled into the binding
// assembly SELLEZO.Android.Binding.SF.MobilePush (Com.Salesforce.Marketingcloud's project).
using System;
using Android.Runtime;

namespace Com.Salesforce.Marketingcloud
{
    /// <summary>The SDK's configuration; the abstract members are the ones Com.Salesforce.Marketingcloud's invoker overrides.</summary>
    [Register("com/salesforce/marketingcloud/MarketingCloudConfig", DoNotGenerateAcw = true)]
    public abstract class MarketingCloudConfig : Java.Lang.Object
    {
        protected MarketingCloudConfig(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract string AccessToken();
        public abstract bool AnalyticsEnabled();
        public abstract string AppPackageName();
        public abstract string AppVersionName();
        public abstract string ApplicationId();
        public abstract bool DelayRegistrationUntilContactKeyIsSet();
        public abstract bool GeofencingEnabled();
        public abstract bool InboxEnabled();
        public abstract bool MarkMessageReadOnInboxNotificationOpen();
        public abstract string MarketingCloudServerUrl();
        public abstract string Mid();
        public abstract Notifications.NotificationCustomizationOptions NotificationCustomizationOptions();
        public abstract bool PiAnalyticsEnabled();
        public abstract string PredictiveIntelligenceServerUrl();
        public abstract bool ProximityEnabled();
        public abstract string SenderId();
        public abstract Builder ToBuilder();
        public abstract IUrlHandler UrlHandler();
        public abstract bool UseLegacyPiIdentifier();

        [Register("com/salesforce/marketingcloud/MarketingCloudConfig$Builder", DoNotGenerateAcw = true)]
        public class Builder : Java.Lang.Object
        {
            protected Builder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        }
    }
}

namespace Com.Salesforce.Marketingcloud.Notifications
{
    /// <summary>Notification options of the SDK's configuration (a type name only here).</summary>
    [Register("com/salesforce/marketingcloud/notifications/NotificationCustomizationOptions", DoNotGenerateAcw = true)]
    public class NotificationCustomizationOptions : Java.Lang.Object
    {
        protected NotificationCustomizationOptions(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    /// <summary>A push notification message, as Com.Salesforce.Marketingcloud's notification listeners receive it (a type name only here).</summary>
    [Register("com/salesforce/marketingcloud/notifications/NotificationMessage", DoNotGenerateAcw = true)]
    public class NotificationMessage : Java.Lang.Object
    {
        protected NotificationMessage(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Com.Salesforce.Marketingcloud.Registration
{
    /// <summary>A device registration, as Com.Salesforce.Marketingcloud's registration event listener receives it (a type name only here).</summary>
    [Register("com/salesforce/marketingcloud/registration/Registration", DoNotGenerateAcw = true)]
    public class Registration : Java.Lang.Object
    {
        protected Registration(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
