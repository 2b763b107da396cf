/*
 * Bridges the Java RegistrationEventListener callback to .NET in both directions.
 * IRegistrationManagerRegistrationEventListenerInvoker wraps a Java listener so managed code can
 * call onRegistrationReceived on it. It uses the same steps as the manager invoker: an instance
 * check, a global class reference and a cached method ID.
 * IRegistrationManagerRegistrationEventListenerImplementor is a Java-visible object; when Java
 * calls OnRegistrationReceived, it raises Handler with its stored sender and a
 * RegistrationManagerRegistrationEventEventArgs carrying the registration. __IsEmpty reports
 * whether Handler has any subscribers left.
 */
using System;

using Android.Runtime;

namespace Com.Salesforce.Marketingcloud.Registration {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.salesforce.marketingcloud.registration']/interface[@name='RegistrationManager.RegistrationEventListener']"
	[global::Android.Runtime.Register ("com/salesforce/marketingcloud/registration/RegistrationManager$RegistrationEventListener", DoNotGenerateAcw=true)]
	internal class IRegistrationManagerRegistrationEventListenerInvoker : global::Java.Lang.Object, global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerRegistrationEventListener {
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/registration/RegistrationManager$RegistrationEventListener", typeof (IRegistrationManagerRegistrationEventListenerInvoker));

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

		IntPtr class_ref;

		public static new IRegistrationManagerRegistrationEventListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IRegistrationManagerRegistrationEventListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// A handle whose object is not a RegistrationEventListener is rejected before the base
			// constructor wraps it.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.salesforce.marketingcloud.registration.RegistrationManager.RegistrationEventListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Releases the global class reference once and zeroes the field, so a repeated Dispose
			// does not delete it twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IRegistrationManagerRegistrationEventListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// The class reference is promoted from local to global so later GetMethodID calls can
			// use it outside this frame, and the local reference is freed at once.
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_onRegistrationReceived_Lcom_salesforce_marketingcloud_registration_Registration_;
#pragma warning disable 0169
		static Delegate GetOnRegistrationReceived_Lcom_salesforce_marketingcloud_registration_Registration_Handler ()
		{
			if (cb_onRegistrationReceived_Lcom_salesforce_marketingcloud_registration_Registration_ == null)
				cb_onRegistrationReceived_Lcom_salesforce_marketingcloud_registration_Registration_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnRegistrationReceived_Lcom_salesforce_marketingcloud_registration_Registration_);
			return cb_onRegistrationReceived_Lcom_salesforce_marketingcloud_registration_Registration_;
		}

		static void n_OnRegistrationReceived_Lcom_salesforce_marketingcloud_registration_Registration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerRegistrationEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerRegistrationEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Registration argument is looked up without ownership, since the Java caller
			// still holds that reference.
			global::Com.Salesforce.Marketingcloud.Registration.Registration p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.Registration> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnRegistrationReceived (p0);
		}
#pragma warning restore 0169

		IntPtr id_onRegistrationReceived_Lcom_salesforce_marketingcloud_registration_Registration_;
		public unsafe void OnRegistrationReceived (global::Com.Salesforce.Marketingcloud.Registration.Registration p0)
		{
			if (id_onRegistrationReceived_Lcom_salesforce_marketingcloud_registration_Registration_ == IntPtr.Zero)
				id_onRegistrationReceived_Lcom_salesforce_marketingcloud_registration_Registration_ = JNIEnv.GetMethodID (class_ref, "onRegistrationReceived", "(Lcom/salesforce/marketingcloud/registration/Registration;)V");
			JValue* __args = stackalloc JValue [1];
			// A null registration is sent as Java null; otherwise the Registration's own Java
			// handle is passed as the single argument.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_onRegistrationReceived_Lcom_salesforce_marketingcloud_registration_Registration_, __args);
		}

	}

	public class RegistrationManagerRegistrationEventEventArgs : global::System.EventArgs {

		/// <summary>
		/// Holds the registration given to the constructor unchanged; P0 exposes it read-only to
		/// event handlers.
		/// </summary>
		global::Com.Salesforce.Marketingcloud.Registration.Registration p0;

		public RegistrationManagerRegistrationEventEventArgs (global::Com.Salesforce.Marketingcloud.Registration.Registration p0)
		{
			this.p0 = p0;
		}

		public global::Com.Salesforce.Marketingcloud.Registration.Registration P0 {
			get { return p0; }
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.salesforce.marketingcloud.registration']/interface[@name='RegistrationManager.RegistrationEventListener']"
	[global::Android.Runtime.Register ("mono/com/salesforce/marketingcloud/registration/RegistrationManager_RegistrationEventListenerImplementor")]
	internal sealed class IRegistrationManagerRegistrationEventListenerImplementor : global::Java.Lang.Object, global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerRegistrationEventListener {
		object sender;

		/// <summary>
		/// The Java peer is created with its no-argument ()V constructor through
		/// StartCreateInstance and FinishCreateInstance, with the base constructor binding the
		/// handle to this object in between. Sender is then stored and later passed as the first
		/// argument to every handler.
		/// </summary>
		public IRegistrationManagerRegistrationEventListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/salesforce/marketingcloud/registration/RegistrationManager_RegistrationEventListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

#pragma warning disable 0649
		/// <summary>
		/// Public multicast delegate field that stays null until a subscriber is added;
		/// OnRegistrationReceived does nothing while it is null.
		/// </summary>
		public global::System.EventHandler<global::Com.Salesforce.Marketingcloud.Registration.RegistrationManagerRegistrationEventEventArgs> Handler;
#pragma warning restore 0649

		public void OnRegistrationReceived (global::Com.Salesforce.Marketingcloud.Registration.Registration p0)
		{
			// Copying Handler to a local before the null check means a subscriber removed between
			// the check and the call cannot cause a NullReferenceException.
			var __h = Handler;
			if (__h != null)
				__h (sender, new global::Com.Salesforce.Marketingcloud.Registration.RegistrationManagerRegistrationEventEventArgs (p0));
		}

		internal static bool __IsEmpty (global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerRegistrationEventListenerImplementor value)
		{
			// Reads value.Handler directly, so value must not be null; true means no handler is
			// attached.
			return value.Handler == null;
		}
	}
}
