/*
 * Lets Java and C# call each other through the notification-builder callback, which takes a
 * Context and a NotificationMessage and returns a NotificationCompat.Builder. INotificationBuilder
 * is what C# code implements or calls. INotificationBuilderInvoker wraps a Java object that
 * implements the callback, so a C# call to SetupNotificationBuilder travels through JNI to Java.
 * Calls from Java to a C# implementation go the other way: the runtime looks up the handler named
 * in the Register attribute, and n_SetupNotificationBuilder turns the raw handles into managed
 * objects before calling the C# method.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Salesforce.Marketingcloud.Notifications {
	public partial class NotificationManager {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/interface[@name='NotificationManager.NotificationBuilder']"
	[Register ("com/salesforce/marketingcloud/notifications/NotificationManager$NotificationBuilder", "", "Com.Salesforce.Marketingcloud.Notifications.NotificationManager/INotificationBuilderInvoker")]
	public partial interface INotificationBuilder : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
	{
		/// <summary>
		/// The third Register argument names the static handler method and the type that holds it.
		/// The runtime resolves this string when a C# implementation is exposed to Java, so
		/// renaming the handler or the invoker type breaks Java-to-C# calls without a compile
		/// error.
		/// </summary>
		[Register ("setupNotificationBuilder", "(Landroid/content/Context;Lcom/salesforce/marketingcloud/notifications/NotificationMessage;)Landroidx/core/app/NotificationCompat$Builder;", "GetSetupNotificationBuilder_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_Handler:Com.Salesforce.Marketingcloud.Notifications.NotificationManager/INotificationBuilderInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::AndroidX.Core.App.NotificationCompat.Builder SetupNotificationBuilder (global::Android.Content.Context p0, global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p1);
	}

	[global::Android.Runtime.Register ("com/salesforce/marketingcloud/notifications/NotificationManager$NotificationBuilder", DoNotGenerateAcw=true)]
	internal class INotificationBuilderInvoker : global::Java.Lang.Object, INotificationBuilder {

		/// <summary>
		/// JNI metadata keyed by the interface's Java name. It resolves the interface class, which
		/// Validate uses for its type check, and not the concrete class of the wrapped object.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/notifications/NotificationManager$NotificationBuilder", typeof (INotificationBuilderInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			// Returns the concrete class captured in the constructor rather than the interface
			// class.
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the concrete Java class of the wrapped object. It is set in the
		/// constructor, used for method-ID lookup, and released and zeroed in Dispose.
		/// </summary>
		IntPtr class_ref;

		public static INotificationBuilder GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<INotificationBuilder> (handle, transfer)!;
		}

		static IntPtr Validate (IntPtr handle)
		{
			// When the handle's object does not implement the interface, this fails early with the
			// Java class name in the message. Without it, a later JNI call would run against the
			// wrong type.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.salesforce.marketingcloud.notifications.NotificationManager.NotificationBuilder"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing the field after deleting the global reference keeps a repeated Dispose from
			// deleting it twice. The base call then releases the object handle itself.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public INotificationBuilderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference that is valid only in the current JNI frame.
			// It is promoted to a global reference so class_ref outlives this call, and the local
			// one is then deleted so it does not pile up in the frame.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_setupNotificationBuilder_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_;
#pragma warning disable 0169
		static Delegate GetSetupNotificationBuilder_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_Handler ()
		{
			// The delegate is built on first request and kept in the static field. The runtime
			// gets the same delegate each time, and it stays reachable while Java may call through
			// it.
			if (cb_setupNotificationBuilder_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ == null)
				cb_setupNotificationBuilder_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_SetupNotificationBuilder_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_);
			return cb_setupNotificationBuilder_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_;
		}

		static IntPtr n_SetupNotificationBuilder_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// The incoming handles are local references owned by the Java caller, hence
			// DoNotTransfer: the wrappers must not delete them.
			global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.INotificationBuilder __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.INotificationBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context? p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage? p1 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The returned builder is turned into a new local reference, which becomes the JNI
			// return value handed back to Java.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetupNotificationBuilder (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_setupNotificationBuilder_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_;
		public unsafe global::AndroidX.Core.App.NotificationCompat.Builder SetupNotificationBuilder (global::Android.Content.Context p0, global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p1)
		{
			// The method ID is looked up on the concrete class on first use and cached per
			// instance, because class_ref can differ between wrapped objects.
			if (id_setupNotificationBuilder_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ == IntPtr.Zero)
				id_setupNotificationBuilder_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ = JNIEnv.GetMethodID (class_ref, "setupNotificationBuilder", "(Landroid/content/Context;Lcom/salesforce/marketingcloud/notifications/NotificationMessage;)Landroidx/core/app/NotificationCompat$Builder;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// TransferLocalRef gives the returned local reference to the wrapper, which owns it
			// from then on.
			global::AndroidX.Core.App.NotificationCompat.Builder? __ret = global::Java.Lang.Object.GetObject<global::AndroidX.Core.App.NotificationCompat.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setupNotificationBuilder_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

	}
	}
}
