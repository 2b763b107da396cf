/*
 * Bridges the launch-intent provider callback, which maps a Context and a NotificationMessage to a
 * PendingIntent or null. Calls from C# to a Java implementation go through
 * INotificationLaunchIntentProviderInvoker. It validates the handle, keeps a global reference to
 * the object's class and invokes getNotificationPendingIntent by a cached method ID. Calls from
 * Java to a C# implementation reach n_GetNotificationPendingIntent through the handler named in
 * the Register attribute, which converts the handles, calls the C# method and returns its
 * PendingIntent as a JNI reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Salesforce.Marketingcloud.Notifications {
	public partial class NotificationManager {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/interface[@name='NotificationManager.NotificationLaunchIntentProvider']"
	[Register ("com/salesforce/marketingcloud/notifications/NotificationManager$NotificationLaunchIntentProvider", "", "Com.Salesforce.Marketingcloud.Notifications.NotificationManager/INotificationLaunchIntentProviderInvoker")]
	public partial interface INotificationLaunchIntentProvider : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
	{
		/// <summary>
		/// PendingIntent? allows null on both sides: a C# implementation may return null, and the
		/// invoker passes a null Java result through as null.
		/// </summary>
		[Register ("getNotificationPendingIntent", "(Landroid/content/Context;Lcom/salesforce/marketingcloud/notifications/NotificationMessage;)Landroid/app/PendingIntent;", "GetGetNotificationPendingIntent_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_Handler:Com.Salesforce.Marketingcloud.Notifications.NotificationManager/INotificationLaunchIntentProviderInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::Android.App.PendingIntent? GetNotificationPendingIntent (global::Android.Content.Context p0, global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p1);
	}

	[global::Android.Runtime.Register ("com/salesforce/marketingcloud/notifications/NotificationManager$NotificationLaunchIntentProvider", DoNotGenerateAcw=true)]
	internal class INotificationLaunchIntentProviderInvoker : global::Java.Lang.Object, INotificationLaunchIntentProvider {

		/// <summary>
		/// Resolves the interface's Java class once per type; both the instance check and
		/// JniPeerMembers use it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/notifications/NotificationManager$NotificationLaunchIntentProvider", typeof (INotificationLaunchIntentProviderInvoker));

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
		/// A global reference keeps the class handle valid across calls and threads; Dispose
		/// deletes it.
		/// </summary>
		IntPtr class_ref;

		public static INotificationLaunchIntentProvider GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<INotificationLaunchIntentProvider> (handle, transfer)!;
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Validate runs inside the base constructor call, before any field is set. So an
			// object that is not an instance of the interface makes the constructor throw.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.salesforce.marketingcloud.notifications.NotificationManager.NotificationLaunchIntentProvider"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The class reference is released before the base disposal and then zeroed, so
			// disposal can run more than once without a double delete.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public INotificationLaunchIntentProviderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local reference from GetObjectClass is promoted to a global one and then freed
			// right away, leaving only the global one in class_ref.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_getNotificationPendingIntent_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_;
#pragma warning disable 0169
		static Delegate GetGetNotificationPendingIntent_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_Handler ()
		{
			// The delegate cast gives n_GetNotificationPendingIntent the shape env, this, two
			// object arguments and an object result, which must match the method's parameters.
			if (cb_getNotificationPendingIntent_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ == null)
				cb_getNotificationPendingIntent_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetNotificationPendingIntent_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_);
			return cb_getNotificationPendingIntent_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_;
		}

		static IntPtr n_GetNotificationPendingIntent_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// The this-handle resolves to the C# object that Java is calling on. DoNotTransfer is
			// used because the Java caller owns all three incoming references.
			global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.INotificationLaunchIntentProvider __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.INotificationLaunchIntentProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Context? p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage? p1 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage> (native_p1, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle wraps the returned PendingIntent in a fresh local reference, which
			// the Java caller receives.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetNotificationPendingIntent (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_getNotificationPendingIntent_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_;
		public unsafe global::Android.App.PendingIntent? GetNotificationPendingIntent (global::Android.Content.Context p0, global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p1)
		{
			if (id_getNotificationPendingIntent_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ == IntPtr.Zero)
				id_getNotificationPendingIntent_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ = JNIEnv.GetMethodID (class_ref, "getNotificationPendingIntent", "(Landroid/content/Context;Lcom/salesforce/marketingcloud/notifications/NotificationMessage;)Landroid/app/PendingIntent;");
			// Two argument slots on the stack, filled in the same order as the JNI signature:
			// Context first, then the message.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// The Java result's local reference is handed to the wrapper with TransferLocalRef; an
			// existing managed instance is reused if there is one.
			global::Android.App.PendingIntent? __ret = global::Java.Lang.Object.GetObject<global::Android.App.PendingIntent> (JNIEnv.CallObjectMethod  (Handle, id_getNotificationPendingIntent_Landroid_content_Context_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

	}
	}
}
