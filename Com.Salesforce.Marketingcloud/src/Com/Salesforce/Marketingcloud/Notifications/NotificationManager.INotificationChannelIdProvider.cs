/*
 * Bridges the channel-ID provider callback between Java and C#: given a Context and a
 * NotificationMessage, it yields a channel ID string. The interface is what C# implements or
 * calls. The invoker wraps a Java implementation and forwards GetNotificationChannelId through
 * JNI, converting the Java string result into a managed string. When Java calls a C#
 * implementation, the handler registered by name builds a cached delegate to
 * n_GetNotificationChannelId, which maps the handles to managed objects and copies the returned
 * string into a new Java string.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Salesforce.Marketingcloud.Notifications {
	public partial class NotificationManager {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/interface[@name='NotificationManager.NotificationChannelIdProvider']"
	[Register ("com/salesforce/marketingcloud/notifications/NotificationManager$NotificationChannelIdProvider", "", "Com.Salesforce.Marketingcloud.Notifications.NotificationManager/INotificationChannelIdProviderInvoker")]
	public partial interface INotificationChannelIdProvider : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
	{
		/// <summary>
		/// The return type is string?, so an implementation may answer null. The handler string is
		/// resolved by name at run time and must match the static method and invoker type below.
		/// </summary>
		[Register ("getNotificationChannelId", "(Landroid/content/Context;Lcom/salesforce/marketingcloud/notifications/NotificationMessage;)Ljava/lang/String;", "GetGetNotificationChannelId_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_Handler:Com.Salesforce.Marketingcloud.Notifications.NotificationManager/INotificationChannelIdProviderInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		string? GetNotificationChannelId (global::Android.Content.Context p0, global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p1);
	}

	[global::Android.Runtime.Register ("com/salesforce/marketingcloud/notifications/NotificationManager$NotificationChannelIdProvider", DoNotGenerateAcw=true)]
	internal class INotificationChannelIdProviderInvoker : global::Java.Lang.Object, INotificationChannelIdProvider {

		/// <summary>
		/// Metadata for the interface type; java_class_ref reads its class handle for the instance
		/// check in Validate.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/notifications/NotificationManager$NotificationChannelIdProvider", typeof (INotificationChannelIdProviderInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Concrete class of the wrapped object, held as a global reference. Method IDs are
		/// resolved against it, and Dispose releases it.
		/// </summary>
		IntPtr class_ref;

		public static INotificationChannelIdProvider GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<INotificationChannelIdProvider> (handle, transfer)!;
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Only objects implementing the provider interface are accepted. Any other object
			// raises InvalidCastException naming its actual Java class.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.salesforce.marketingcloud.notifications.NotificationManager.NotificationChannelIdProvider"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public INotificationChannelIdProviderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference is promoted to a global one before being deleted, because
			// local references stop being valid after the current native call returns.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_getNotificationChannelId_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_;
#pragma warning disable 0169
		static Delegate GetGetNotificationChannelId_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_Handler ()
		{
			// The delegate is created lazily and cached in the static field for reuse by the
			// runtime.
			if (cb_getNotificationChannelId_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ == null)
				cb_getNotificationChannelId_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetNotificationChannelId_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_);
			return cb_getNotificationChannelId_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_;
		}

		static IntPtr n_GetNotificationChannelId_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.INotificationChannelIdProvider __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.INotificationChannelIdProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context? p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer leaves the caller's local references alone. Both arguments come
			// through as null if Java passed null.
			global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage? p1 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage> (native_p1, JniHandleOwnership.DoNotTransfer);
			// JNIEnv.NewString copies the managed result into a new Java string local reference
			// for the caller.
			IntPtr __ret = JNIEnv.NewString (__this.GetNotificationChannelId (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getNotificationChannelId_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_;
		public unsafe string? GetNotificationChannelId (global::Android.Content.Context p0, global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p1)
		{
			// The method ID is looked up once per wrapper on the concrete class and reused on
			// later calls.
			if (id_getNotificationChannelId_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ == IntPtr.Zero)
				id_getNotificationChannelId_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ = JNIEnv.GetMethodID (class_ref, "getNotificationChannelId", "(Landroid/content/Context;Lcom/salesforce/marketingcloud/notifications/NotificationMessage;)Ljava/lang/String;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// GetString converts the Java string to a managed string and, because of
			// TransferLocalRef, releases the local reference afterward.
			string? __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getNotificationChannelId_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

	}
	}
}
