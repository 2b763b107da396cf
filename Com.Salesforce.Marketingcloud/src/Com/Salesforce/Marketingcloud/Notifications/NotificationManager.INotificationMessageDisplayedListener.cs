/*
 * Connects the notification-displayed callback between Java and C# and exposes it as a C# event.
 * INotificationMessageDisplayedListenerInvoker forwards OnNotificationMessageDisplayed from C# to
 * a Java listener. n_OnNotificationMessageDisplayed carries calls the other way, from Java into a
 * C# listener. INotificationMessageDisplayedListenerImplementor is a Java-visible listener that
 * turns each callback into an EventHandler call carrying NotificationMessageDisplayedEventArgs,
 * with the stored sender as the event source.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Salesforce.Marketingcloud.Notifications {
	public partial class NotificationManager {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/interface[@name='NotificationManager.NotificationMessageDisplayedListener']"
	[Register ("com/salesforce/marketingcloud/notifications/NotificationManager$NotificationMessageDisplayedListener", "", "Com.Salesforce.Marketingcloud.Notifications.NotificationManager/INotificationMessageDisplayedListenerInvoker")]
	public partial interface INotificationMessageDisplayedListener : IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
	{
		/// <summary>
		/// The V in the JNI signature marks a void return; the listener only receives the message.
		/// </summary>
		[Register ("onNotificationMessageDisplayed", "(Lcom/salesforce/marketingcloud/notifications/NotificationMessage;)V", "GetOnNotificationMessageDisplayed_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_Handler:Com.Salesforce.Marketingcloud.Notifications.NotificationManager/INotificationMessageDisplayedListenerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void OnNotificationMessageDisplayed (global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p0);
	}

	[global::Android.Runtime.Register ("com/salesforce/marketingcloud/notifications/NotificationManager$NotificationMessageDisplayedListener", DoNotGenerateAcw=true)]
	internal class INotificationMessageDisplayedListenerInvoker : global::Java.Lang.Object, INotificationMessageDisplayedListener {

		/// <summary>
		/// Shared per-type metadata for the listener interface; java_class_ref takes its class
		/// handle for Validate.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/notifications/NotificationManager$NotificationMessageDisplayedListener", typeof (INotificationMessageDisplayedListenerInvoker));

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
		/// Global reference to the wrapped listener's concrete class, created in the constructor
		/// and cleared in Dispose.
		/// </summary>
		IntPtr class_ref;

		public static INotificationMessageDisplayedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<INotificationMessageDisplayedListener> (handle, transfer)!;
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Guards the constructor: a handle to anything that is not this listener interface
			// throws InvalidCastException naming the real Java class.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.salesforce.marketingcloud.notifications.NotificationManager.NotificationMessageDisplayedListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public INotificationMessageDisplayedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// Promotes the class from a local to a global reference so it survives past this
			// native frame, then frees the local one.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_onNotificationMessageDisplayed_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_;
#pragma warning disable 0169
		static Delegate GetOnNotificationMessageDisplayed_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_Handler ()
		{
			// The _JniMarshal_PPL_V shape matches n_OnNotificationMessageDisplayed: env, this and
			// one object argument, with no result. The delegate is built once and cached.
			if (cb_onNotificationMessageDisplayed_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ == null)
				cb_onNotificationMessageDisplayed_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnNotificationMessageDisplayed_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_);
			return cb_onNotificationMessageDisplayed_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_;
		}

		static void n_OnNotificationMessageDisplayed_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.INotificationMessageDisplayedListener __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.INotificationMessageDisplayedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage? p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The null-forgiving operator only quiets the nullable warning; a null message from
			// Java still reaches the implementation as null.
			__this.OnNotificationMessageDisplayed (p0!);
		}
#pragma warning restore 0169

		IntPtr id_onNotificationMessageDisplayed_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_;
		public unsafe void OnNotificationMessageDisplayed (global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p0)
		{
			// The method ID is resolved on the concrete class the first time and kept for this
			// wrapper.
			if (id_onNotificationMessageDisplayed_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ == IntPtr.Zero)
				id_onNotificationMessageDisplayed_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_ = JNIEnv.GetMethodID (class_ref, "onNotificationMessageDisplayed", "(Lcom/salesforce/marketingcloud/notifications/NotificationMessage;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			// CallVoidMethod dispatches virtually, so the Java object's own override runs.
			JNIEnv.CallVoidMethod (Handle, id_onNotificationMessageDisplayed_Lcom_salesforce_marketingcloud_notifications_NotificationMessage_, __args);
		}

	}
	}
	public partial class NotificationManager {
		public partial class NotificationMessageDisplayedEventArgs : global::System.EventArgs {

			/// <summary>
			/// Carries the displayed message to event handlers; P0 exposes it read-only.
			/// </summary>
			public NotificationMessageDisplayedEventArgs (global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p0)
			{
				this.p0 = p0;
			}

			global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p0;
			public global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage P0 {
				get { return p0; }
			}
		}

		[global::Android.Runtime.Register ("mono/com/salesforce/marketingcloud/notifications/NotificationManager_NotificationMessageDisplayedListenerImplementor")]
		internal sealed partial class INotificationMessageDisplayedListenerImplementor : global::Java.Lang.Object, INotificationMessageDisplayedListener {

			/// <summary>
			/// Event source passed to the handlers, set once by the constructor.
			/// </summary>
			object sender;

			/// <summary>
			/// Creates the Java half first: StartCreateInstance allocates an instance of the
			/// mono-prefixed Java class, and the base constructor takes ownership of that local
			/// reference.
			/// </summary>
			public INotificationMessageDisplayedListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/salesforce/marketingcloud/notifications/NotificationManager_NotificationMessageDisplayedListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				// FinishCreateInstance runs the Java no-argument constructor only after the handle
				// is attached, so the Java object is already paired with this managed instance
				// when its constructor starts.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

#pragma warning disable 0649
			/// <summary>
			/// Multicast delegate that receives each callback; while it is null, callbacks are
			/// ignored.
			/// </summary>
			public global::System.EventHandler<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.NotificationMessageDisplayedEventArgs>? Handler;
#pragma warning restore 0649

			public void OnNotificationMessageDisplayed (global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p0)
			{
				// Copying Handler to a local before the null check means a concurrent removal
				// cannot null it between the check and the call.
				var __h = Handler;
				if (__h != null)
					__h (sender, new global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.NotificationMessageDisplayedEventArgs (p0));
			}

			/// <summary>
			/// Reports whether no handlers remain, which lets event-removal code decide that the
			/// listener can be dropped.
			/// </summary>
			internal static bool __IsEmpty (INotificationMessageDisplayedListenerImplementor value)
			{
				return value.Handler == null;
			}
		}
	}
}
