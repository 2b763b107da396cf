/*
 * Lets managed code call an instance of the abstract Java class
 * com.salesforce.marketingcloud.MarketingCloudConfig when the object's concrete Java class has no
 * managed type of its own. Every override here is a no-argument getter. Each builds an id string
 * from the Java method name and its JNI signature. It passes that id to the shared static
 * peer-member table, which invokes the method on the wrapped Java object. Boolean results come
 * back directly. String results are converted to .NET strings, and object results are wrapped in
 * their managed binding types.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Salesforce.Marketingcloud
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']"
	[global::Android.Runtime.Register ("com/salesforce/marketingcloud/MarketingCloudConfig", DoNotGenerateAcw=true)]
	class MarketingCloudConfigInvoker : MarketingCloudConfig {

		/// <summary>
		/// Wraps an existing Java reference instead of creating a new Java object; transfer tells
		/// the base class whether to take over, copy or leave the caller's reference, and this type
		/// adds no state of its own.
		/// </summary>
		public MarketingCloudConfigInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// One table is shared by all instances and keyed by the Java class name; it resolves each
		/// method id string to a JNI method ID on first use and reuses it afterwards, so every
		/// getter below depends on this field being initialized.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/MarketingCloudConfig", typeof (MarketingCloudConfigInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Handing the base class this table makes instance calls resolve against
			// MarketingCloudConfig instead of the table of the abstract base binding.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Reports the managed type recorded in the shared table, which here is this invoker
			// class.
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='accessToken' and count(parameter)=0]"
		[global::Android.Runtime.Register ("accessToken", "()Ljava/lang/String;", "GetAccessTokenHandler")]
		public override unsafe string AccessToken ()
		{
			// The id is the Java method name, a dot, then its JNI signature;
			// "()Ljava/lang/String;" reads as no parameters returning java.lang.String, and it
			// must match the Java declaration exactly or the method lookup fails when first
			// called.
			const string __id = "accessToken.()Ljava/lang/String;";

			// The abstract form always dispatches virtually, so the concrete Java subclass's
			// implementation runs; null stands for the empty argument list.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// TransferLocalRef hands the returned local reference to the conversion, which copies
			// the characters into a .NET string and releases the reference; a null Java result
			// yields a null string.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='analyticsEnabled' and count(parameter)=0]"
		[global::Android.Runtime.Register ("analyticsEnabled", "()Z", "GetAnalyticsEnabledHandler")]
		public override unsafe bool AnalyticsEnabled ()
		{
			// "()Z" is the JNI signature for a method with no parameters returning boolean.
			const string __id = "analyticsEnabled.()Z";

			// A boolean comes back as a plain value with no JNI reference, so there is nothing to
			// release or convert.
			var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='appPackageName' and count(parameter)=0]"
		[global::Android.Runtime.Register ("appPackageName", "()Ljava/lang/String;", "GetAppPackageNameHandler")]
		public override unsafe string AppPackageName ()
		{
			const string __id = "appPackageName.()Ljava/lang/String;";

			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='appVersionName' and count(parameter)=0]"
		[global::Android.Runtime.Register ("appVersionName", "()Ljava/lang/String;", "GetAppVersionNameHandler")]
		public override unsafe string AppVersionName ()
		{
			const string __id = "appVersionName.()Ljava/lang/String;";

			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='applicationId' and count(parameter)=0]"
		[global::Android.Runtime.Register ("applicationId", "()Ljava/lang/String;", "GetApplicationIdHandler")]
		public override unsafe string ApplicationId ()
		{
			const string __id = "applicationId.()Ljava/lang/String;";

			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='delayRegistrationUntilContactKeyIsSet' and count(parameter)=0]"
		[global::Android.Runtime.Register ("delayRegistrationUntilContactKeyIsSet", "()Z", "GetDelayRegistrationUntilContactKeyIsSetHandler")]
		public override unsafe bool DelayRegistrationUntilContactKeyIsSet ()
		{
			const string __id = "delayRegistrationUntilContactKeyIsSet.()Z";

			// No value is cached on the managed side; every call asks the Java object again, so a
			// result reflects whatever the Java implementation returns at that moment.
			var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='geofencingEnabled' and count(parameter)=0]"
		[global::Android.Runtime.Register ("geofencingEnabled", "()Z", "GetGeofencingEnabledHandler")]
		public override unsafe bool GeofencingEnabled ()
		{
			const string __id = "geofencingEnabled.()Z";

			var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='inboxEnabled' and count(parameter)=0]"
		[global::Android.Runtime.Register ("inboxEnabled", "()Z", "GetInboxEnabledHandler")]
		public override unsafe bool InboxEnabled ()
		{
			const string __id = "inboxEnabled.()Z";

			var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='markMessageReadOnInboxNotificationOpen' and count(parameter)=0]"
		[global::Android.Runtime.Register ("markMessageReadOnInboxNotificationOpen", "()Z", "GetMarkMessageReadOnInboxNotificationOpenHandler")]
		public override unsafe bool MarkMessageReadOnInboxNotificationOpen ()
		{
			const string __id = "markMessageReadOnInboxNotificationOpen.()Z";

			var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='marketingCloudServerUrl' and count(parameter)=0]"
		[global::Android.Runtime.Register ("marketingCloudServerUrl", "()Ljava/lang/String;", "GetMarketingCloudServerUrlHandler")]
		public override unsafe string MarketingCloudServerUrl ()
		{
			const string __id = "marketingCloudServerUrl.()Ljava/lang/String;";

			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// Same conversion as AccessToken: the local reference is consumed here, so the handle
			// must not be used again after this line.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='mid' and count(parameter)=0]"
		[global::Android.Runtime.Register ("mid", "()Ljava/lang/String;", "GetMidHandler")]
		public override unsafe string Mid ()
		{
			const string __id = "mid.()Ljava/lang/String;";

			// Mid follows the same string path as the other getters; its id has to keep the
			// lowercase Java name "mid" as written.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='notificationCustomizationOptions' and count(parameter)=0]"
		[global::Android.Runtime.Register ("notificationCustomizationOptions", "()Lcom/salesforce/marketingcloud/notifications/NotificationCustomizationOptions;", "GetNotificationCustomizationOptionsHandler")]
		public override unsafe global::Com.Salesforce.Marketingcloud.Notifications.NotificationCustomizationOptions NotificationCustomizationOptions ()
		{
			// Object return types appear in the signature as L, the slash-separated class name and
			// a semicolon, so this id names the notifications subpackage type in full.
			const string __id = "notificationCustomizationOptions.()Lcom/salesforce/marketingcloud/notifications/NotificationCustomizationOptions;";

			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// GetObject takes ownership of the local reference and returns a managed wrapper typed
			// as NotificationCustomizationOptions, reusing an existing managed peer for that Java
			// object when one is registered; a null handle gives null.
			return global::Java.Lang.Object.GetObject <global::Com.Salesforce.Marketingcloud.Notifications.NotificationCustomizationOptions> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='piAnalyticsEnabled' and count(parameter)=0]"
		[global::Android.Runtime.Register ("piAnalyticsEnabled", "()Z", "GetPiAnalyticsEnabledHandler")]
		public override unsafe bool PiAnalyticsEnabled ()
		{
			const string __id = "piAnalyticsEnabled.()Z";

			// PiAnalyticsEnabled uses the same boolean dispatch as AnalyticsEnabled, with its own
			// id.
			var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='predictiveIntelligenceServerUrl' and count(parameter)=0]"
		[global::Android.Runtime.Register ("predictiveIntelligenceServerUrl", "()Ljava/lang/String;", "GetPredictiveIntelligenceServerUrlHandler")]
		public override unsafe string PredictiveIntelligenceServerUrl ()
		{
			const string __id = "predictiveIntelligenceServerUrl.()Ljava/lang/String;";

			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// PredictiveIntelligenceServerUrl returns whatever string the Java side provides, with
			// no parsing or checking of the URL here.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='proximityEnabled' and count(parameter)=0]"
		[global::Android.Runtime.Register ("proximityEnabled", "()Z", "GetProximityEnabledHandler")]
		public override unsafe bool ProximityEnabled ()
		{
			const string __id = "proximityEnabled.()Z";

			var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='senderId' and count(parameter)=0]"
		[global::Android.Runtime.Register ("senderId", "()Ljava/lang/String;", "GetSenderIdHandler")]
		public override unsafe string SenderId ()
		{
			const string __id = "senderId.()Ljava/lang/String;";

			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='toBuilder' and count(parameter)=0]"
		[global::Android.Runtime.Register ("toBuilder", "()Lcom/salesforce/marketingcloud/MarketingCloudConfig$Builder;", "GetToBuilderHandler")]
		public override unsafe global::Com.Salesforce.Marketingcloud.MarketingCloudConfig.Builder ToBuilder ()
		{
			// The dollar sign in the JNI name marks Builder as a nested class of
			// MarketingCloudConfig, matching the managed nested type in the return declaration.
			const string __id = "toBuilder.()Lcom/salesforce/marketingcloud/MarketingCloudConfig$Builder;";

			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// The Java object returned by toBuilder is surfaced through its managed Builder
			// binding; any calls made on it go back to that same Java object.
			return global::Java.Lang.Object.GetObject <global::Com.Salesforce.Marketingcloud.MarketingCloudConfig.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='urlHandler' and count(parameter)=0]"
		[global::Android.Runtime.Register ("urlHandler", "()Lcom/salesforce/marketingcloud/UrlHandler;", "GetUrlHandlerHandler")]
		public override unsafe global::Com.Salesforce.Marketingcloud.IUrlHandler UrlHandler ()
		{
			// The Java return type is the interface com/salesforce/marketingcloud/UrlHandler,
			// while the managed signature exposes it as IUrlHandler.
			const string __id = "urlHandler.()Lcom/salesforce/marketingcloud/UrlHandler;";

			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// Asking GetObject for an interface type gives back a managed object that implements
			// IUrlHandler and forwards its calls to the returned Java object.
			return global::Java.Lang.Object.GetObject <global::Com.Salesforce.Marketingcloud.IUrlHandler> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='MarketingCloudConfig']/method[@name='useLegacyPiIdentifier' and count(parameter)=0]"
		[global::Android.Runtime.Register ("useLegacyPiIdentifier", "()Z", "GetUseLegacyPiIdentifierHandler")]
		public override unsafe bool UseLegacyPiIdentifier ()
		{
			const string __id = "useLegacyPiIdentifier.()Z";

			// UseLegacyPiIdentifier, the last getter, repeats the boolean pattern: virtual
			// dispatch with no arguments and the Java boolean returned unchanged.
			var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			return __rm;
		}

	}
}
