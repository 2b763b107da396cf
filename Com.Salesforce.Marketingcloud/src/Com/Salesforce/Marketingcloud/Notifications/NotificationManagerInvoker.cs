/*
 * Wraps a Java object of the abstract NotificationManager class so managed code can call it. Each
 * override names a Java method by its JNI signature and invokes it through one static peer-member
 * table on the object behind this instance's handle. The same table backs both property overrides.
 * Listener arguments are passed as their Java handles, and a null listener is sent as a null
 * reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Salesforce.Marketingcloud.Notifications {
	[global::Android.Runtime.Register ("com/salesforce/marketingcloud/notifications/NotificationManager", DoNotGenerateAcw=true)]
	internal class NotificationManagerInvoker : NotificationManager {
		/// <summary>
		/// Ties the Java class name to this managed type, and every method below resolves its Java
		/// method through this single static table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/notifications/NotificationManager", typeof (NotificationManagerInvoker));

		/// <summary>
		/// Adopts an existing Java reference, and transfer states whether this wrapper takes
		/// ownership of the handle.
		/// </summary>
		public NotificationManagerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Reports the managed peer type that the base class compares against when deciding how
			// to dispatch calls.
			get { return _members.ManagedPeerType; }
		}

		[global::Android.Runtime.Register ("areNotificationsEnabled", "()Z", "GetAreNotificationsEnabledHandler")]
		public override unsafe bool AreNotificationsEnabled ()
		{
			// The signature ()Z names a Java method with no arguments that returns a boolean. The
			// abstract call dispatches to whatever concrete Java class backs this handle.
			return _members.InstanceMethods.InvokeAbstractBooleanMethod ("areNotificationsEnabled.()Z", this, null);
		}

		[global::Android.Runtime.Register ("disableNotifications", "()V", "GetDisableNotificationsHandler")]
		public override unsafe void DisableNotifications ()
		{
			// With no parameters there is no argument block, so null is passed.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("disableNotifications.()V", this, null);
		}

		[global::Android.Runtime.Register ("enableNotifications", "()V", "GetEnableNotificationsHandler")]
		public override unsafe void EnableNotifications ()
		{
			// The signature ()V takes no arguments and returns nothing, so this call has nothing
			// to marshal or return.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("enableNotifications.()V", this, null);
		}

		[global::Android.Runtime.Register ("registerNotificationMessageDisplayedListener", "(Lcom/salesforce/marketingcloud/notifications/NotificationManager$NotificationMessageDisplayedListener;)V", "GetRegisterNotificationMessageDisplayedListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_NotificationMessageDisplayedListener_Handler")]
		public override unsafe void RegisterNotificationMessageDisplayedListener (global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.INotificationMessageDisplayedListener p0)
		{
			try {
				// A single stack slot holds the one listener argument, and it lasts only for this
				// call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast requires the listener to derive from Java.Lang.Object. Any other
				// implementation throws InvalidCastException before Java is reached.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("registerNotificationMessageDisplayedListener.(Lcom/salesforce/marketingcloud/notifications/NotificationManager$NotificationMessageDisplayedListener;)V", this, __args);
			} finally {
				// Keeps the listener reachable until the Java call returns, so its handle isn't
				// released while Java still uses the raw pointer.
				global::System.GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("setShouldShowNotificationListener", "(Lcom/salesforce/marketingcloud/notifications/NotificationManager$ShouldShowNotificationListener;)V", "GetSetShouldShowNotificationListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_ShouldShowNotificationListener_Handler")]
		public override unsafe void SetShouldShowNotificationListener (global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.IShouldShowNotificationListener p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Marshals the argument the same way registration does, with null sent as a null
				// Java reference.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setShouldShowNotificationListener.(Lcom/salesforce/marketingcloud/notifications/NotificationManager$ShouldShowNotificationListener;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("unregisterNotificationMessageDisplayedListener", "(Lcom/salesforce/marketingcloud/notifications/NotificationManager$NotificationMessageDisplayedListener;)V", "GetUnregisterNotificationMessageDisplayedListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_NotificationMessageDisplayedListener_Handler")]
		public override unsafe void UnregisterNotificationMessageDisplayedListener (global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.INotificationMessageDisplayedListener p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Sends the listener's handle as it is now, and matching it to an earlier
				// registration is left to the Java side.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("unregisterNotificationMessageDisplayedListener.(Lcom/salesforce/marketingcloud/notifications/NotificationManager$NotificationMessageDisplayedListener;)V", this, __args);
			} finally {
				// The same lifetime guard as registration applies for the whole unregister call.
				global::System.GC.KeepAlive (p0);
			}
		}
	}
}
