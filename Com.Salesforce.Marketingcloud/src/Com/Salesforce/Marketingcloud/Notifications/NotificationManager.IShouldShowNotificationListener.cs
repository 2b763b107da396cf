/*
 * Connects the should-show-notification decision between Java and C# and exposes it as a C# event
 * whose handlers vote through a Handled flag. IShouldShowNotificationListenerInvoker calls a Java
 * listener's shouldShowNotification and returns its boolean. n_ShouldShowNotification brings Java
 * calls into a C# listener. IShouldShowNotificationListenerImplementor is the Java-visible
 * listener behind the event: it raises the handlers with one shared
 * ShouldShowNotificationEventArgs and returns the final Handled value to Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Salesforce.Marketingcloud.Notifications {
	public partial class NotificationManager {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/interface[@name='NotificationManager.ShouldShowNotificationListener']"
	[Register ("com/salesforce/marketingcloud/notifications/NotificationManager$ShouldShowNotificationListener", "", "Com.Salesforce.Marketingcloud.Notifications.NotificationManager/IShouldShowNotificationListenerInvoker")]
	public partial interface IShouldShowNotificationListener : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
	{
		/// <summary>
		/// The Z in the JNI signature is a boolean return, carried as bool on the C# side.
		/// </summary>
		[Register ("shouldShowNotification", "(Lcom/salesforce/marketingcloud/notifications/NotificationMessage;)Z", "GetShouldShowNotification_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_Handler:Com.Salesforce.Marketingcloud.Notifications.NotificationManager/IShouldShowNotificationListenerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		bool ShouldShowNotification (global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p0);
	}

	[global::Android.Runtime.Register ("com/salesforce/marketingcloud/notifications/NotificationManager$ShouldShowNotificationListener", DoNotGenerateAcw=true)]
	internal class IShouldShowNotificationListenerInvoker : global::Java.Lang.Object, IShouldShowNotificationListener {

		/// <summary>
		/// Type-level metadata for the listener interface; its class handle is used only for the
		/// instance check.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/notifications/NotificationManager$ShouldShowNotificationListener", typeof (IShouldShowNotificationListenerInvoker));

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
		/// Per-instance global reference to the wrapped listener's class, deleted and zeroed by
		/// Dispose.
		/// </summary>
		IntPtr class_ref;

		public static IShouldShowNotificationListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IShouldShowNotificationListener> (handle, transfer)!;
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Throws during construction for any object that does not implement this interface,
			// naming its actual class.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.salesforce.marketingcloud.notifications.NotificationManager.ShouldShowNotificationListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IShouldShowNotificationListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class reference is made global before the local one is deleted, so class_ref
			// stays valid after this constructor returns.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_shouldShowNotification_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_;
#pragma warning disable 0169
		static Delegate GetShouldShowNotification_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_Handler ()
		{
			// One delegate with the shape env, this, one object argument and a bool result,
			// created on demand and cached.
			if (cb_shouldShowNotification_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ == null)
				cb_shouldShowNotification_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_ShouldShowNotification_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_);
			return cb_shouldShowNotification_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_;
		}

		static bool n_ShouldShowNotification_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer: the handles belong to the Java caller and are not deleted here.
			global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.IShouldShowNotificationListener __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.IShouldShowNotificationListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage? p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The bool answer from the C# listener becomes the JNI boolean return value.
			bool __ret = __this.ShouldShowNotification (p0!);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_shouldShowNotification_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_;
		public unsafe bool ShouldShowNotification (global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p0)
		{
			// The method ID is looked up once on the concrete class and cached in this wrapper's
			// field.
			if (id_shouldShowNotification_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ == IntPtr.Zero)
				id_shouldShowNotification_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ = JNIEnv.GetMethodID (class_ref, "shouldShowNotification", "(Lcom/salesforce/marketingcloud/notifications/NotificationMessage;)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// CallBooleanMethod makes a virtual call and returns the Java listener's answer
			// directly.
			bool __ret = JNIEnv.CallBooleanMethod  (Handle, id_shouldShowNotification_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_, __args);
			return __ret;
		}

	}
	}
	public partial class NotificationManager {
		public partial class ShouldShowNotificationEventArgs : global::System.EventArgs {

			/// <summary>
			/// Handled starts with the value supplied here; the implementor passes true.
			/// </summary>
			public ShouldShowNotificationEventArgs (bool handled, global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p0)
			{
				this.handled = handled;
				this.p0 = p0;
			}

			/// <summary>
			/// Handled is writable so that handlers can change the answer. Each handler sees the
			/// value left by the one before it.
			/// </summary>
			bool handled;
			public bool Handled {
				get { return handled; }
				set { handled = value; }
			}

			global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p0;
			public global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage P0 {
				get { return p0; }
			}
		}

		[global::Android.Runtime.Register ("mono/com/salesforce/marketingcloud/notifications/NotificationManager_ShouldShowNotificationListenerImplementor")]
		internal sealed partial class IShouldShowNotificationListenerImplementor : global::Java.Lang.Object, IShouldShowNotificationListener {

			/// <summary>
			/// Event source handed to each handler; the manager's factory passes the manager
			/// itself.
			/// </summary>
			object sender;

			public IShouldShowNotificationListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/salesforce/marketingcloud/notifications/NotificationManager_ShouldShowNotificationListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				// The Java constructor runs only after the handle is attached, pairing the new
				// Java object with this instance.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

#pragma warning disable 0649
			/// <summary>
			/// Handlers are invoked in the order they were added, and all of them share one
			/// event-args object.
			/// </summary>
			public global::System.EventHandler<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.ShouldShowNotificationEventArgs>? Handler;
#pragma warning restore 0649

			public bool ShouldShowNotification (global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p0)
			{
				var __h = Handler;
				// With no handlers, the Java side receives false, the default bool.
				if (__h == null)
					return default (bool);
				// Handled starts true, so handlers that leave it alone let the notification be
				// shown. For example, with two handlers: if the first sets it false and the second
				// does not touch it, false is returned. If the second then sets it true, true is
				// returned.
				var __e = new global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.ShouldShowNotificationEventArgs (true, p0);
				__h (sender, __e);
				return __e.Handled;
			}

			/// <summary>
			/// True once the last handler is removed; event-removal code uses it to decide that the
			/// listener can be unset.
			/// </summary>
			internal static bool __IsEmpty (IShouldShowNotificationListenerImplementor value)
			{
				return value.Handler == null;
			}
		}
	}
}
