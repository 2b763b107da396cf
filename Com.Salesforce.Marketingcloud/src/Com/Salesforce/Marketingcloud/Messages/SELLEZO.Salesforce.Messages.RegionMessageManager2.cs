/*
 * Wraps a Java object that implements the RegionMessageManager interface so managed code can call
 * it through JNI, and lets Java call back into managed implementations of the same interface. In
 * the managed-to-Java direction, the constructor validates the handle and caches a global
 * reference to the object's runtime class. Each member then looks up its Java method ID once
 * against that class and issues a JNI call on the wrapped handle. In the Java-to-managed
 * direction, each static n_ method turns the raw JNI pointers back into managed peers and forwards
 * to the interface member. Its Get...Handler method creates that callback delegate on first
 * request and caches it in a static field.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Salesforce.Marketingcloud.Messages {
	/// <summary>
	/// Binds this invoker to the Java type name in the attribute. DoNotGenerateAcw=true means no
	/// Java callable wrapper is produced for it, so it only wraps objects that already exist on the
	/// Java side. It is returned when a Java handle has to be viewed as IRegionMessageManager.
	/// </summary>
	[global::Android.Runtime.Register ("com/salesforce/marketingcloud/messages/RegionMessageManager", DoNotGenerateAcw=true)]
	internal class IRegionMessageManagerInvoker : global::Java.Lang.Object, IRegionMessageManager {

		/// <summary>
		/// Global reference to the runtime class of the wrapped object, which may be a concrete
		/// class and not the interface itself. The constructor creates it and Dispose releases it.
		/// Every GetMethodID call and ThresholdClass read it, so it must stay valid for as long as
		/// the instance is used.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Class handle for the Java interface, taken from the static _members. Validate uses it
		/// for the instance-of test, so _members must be initialized before any handle is wrapped.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Maps a raw handle to its managed peer, reusing one that already exists or creating one.
		/// transfer states whether the caller's reference is adopted or only borrowed.
		/// </summary>
		public static new IRegionMessageManager? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IRegionMessageManager> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base-constructor argument, so a handle of the wrong type is rejected
		/// before the peer takes ownership of it. For example, a handle to an object whose class
		/// implements RegionMessageManager comes back unchanged. A handle to an unrelated class
		/// throws InvalidCastException naming that object's Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.salesforce.marketingcloud.messages.RegionMessageManager"));
			return handle;
		}

		/// <summary>
		/// Deletes the class global reference, then zeroes the field. The zeroing means a second
		/// Dispose skips the delete instead of freeing the same reference twice. The base dispose
		/// then releases the object handle itself.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// The order matters here: Validate runs first, then GetObjectClass reads the runtime class
		/// of the now-owned Handle. A local reference is only valid in the current JNI frame, so it
		/// is promoted to a global reference for later calls, and the local one is deleted at once
		/// so the frame's local table does not fill up.
		/// </summary>
		public IRegionMessageManagerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}


		/// <summary>
		/// Static cache of the Java-to-managed callback delegate for isGeofenceMessagingEnabled. It
		/// stays null until the handler is first requested.
		/// </summary>
		static Delegate? cb_isGeofenceMessagingEnabled;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once and returns the same instance on later calls. Keeping it in a
		/// static field keeps it reachable for as long as native code may call through it. The
		/// _JniMarshal_PP_Z shape takes two pointers (env, this) and returns a boolean.
		/// </summary>
		static Delegate GetIsGeofenceMessagingEnabledHandler ()
		{
			if (cb_isGeofenceMessagingEnabled == null)
				cb_isGeofenceMessagingEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsGeofenceMessagingEnabled);
			return cb_isGeofenceMessagingEnabled;
		}

		/// <summary>
		/// Entry point for Java calling isGeofenceMessagingEnabled on a managed implementation.
		/// DoNotTransfer is used because the this reference belongs to the JNI caller and must not
		/// be released by the peer. The trailing ! asserts that a managed peer is found for the
		/// handle.
		/// </summary>
		static bool n_IsGeofenceMessagingEnabled (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<IRegionMessageManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.IsGeofenceMessagingEnabled;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached JNI method ID. Zero means it has not been looked up yet, so only the first
		/// property read pays for the GetMethodID lookup.
		/// </summary>
		IntPtr id_isGeofenceMessagingEnabled;
		/// <summary>
		/// Resolves "isGeofenceMessagingEnabled" with signature "()Z", meaning no arguments and a
		/// boolean return, against class_ref. It then calls the method on the wrapped object and
		/// returns the Java boolean as a bool.
		/// </summary>
		public unsafe bool IsGeofenceMessagingEnabled {
			get {
				if (id_isGeofenceMessagingEnabled == IntPtr.Zero)
					id_isGeofenceMessagingEnabled = JNIEnv.GetMethodID (class_ref, "isGeofenceMessagingEnabled", "()Z");
				return global::Android.Runtime.JNIEnv.CallBooleanMethod  (Handle, id_isGeofenceMessagingEnabled);
			}
		}

		/// <summary>
		/// Static callback-delegate cache for isProximityMessagingEnabled. It follows the same lazy
		/// pattern as the geofence getter.
		/// </summary>
		static Delegate? cb_isProximityMessagingEnabled;
#pragma warning disable 0169
		/// <summary>
		/// Creates and caches the boolean-returning callback delegate on first request.
		/// </summary>
		static Delegate GetIsProximityMessagingEnabledHandler ()
		{
			if (cb_isProximityMessagingEnabled == null)
				cb_isProximityMessagingEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsProximityMessagingEnabled);
			return cb_isProximityMessagingEnabled;
		}

		/// <summary>
		/// Java-to-managed entry for isProximityMessagingEnabled. It borrows this without taking
		/// ownership and forwards to the managed property.
		/// </summary>
		static bool n_IsProximityMessagingEnabled (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<IRegionMessageManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.IsProximityMessagingEnabled;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for isProximityMessagingEnabled. It stays zero until the first read.
		/// </summary>
		IntPtr id_isProximityMessagingEnabled;
		/// <summary>
		/// Looks up "()Z" once, then makes a boolean JNI call on the wrapped object on every read.
		/// </summary>
		public unsafe bool IsProximityMessagingEnabled {
			get {
				if (id_isProximityMessagingEnabled == IntPtr.Zero)
					id_isProximityMessagingEnabled = JNIEnv.GetMethodID (class_ref, "isProximityMessagingEnabled", "()Z");
				return global::Android.Runtime.JNIEnv.CallBooleanMethod  (Handle, id_isProximityMessagingEnabled);
			}
		}

		/// <summary>
		/// Static callback-delegate cache for disableGeofenceMessaging.
		/// </summary>
		static Delegate? cb_disableGeofenceMessaging;
#pragma warning disable 0169
		/// <summary>
		/// The _JniMarshal_PP_V shape takes (env, this) and returns nothing, matching the void Java
		/// method.
		/// </summary>
		static Delegate GetDisableGeofenceMessagingHandler ()
		{
			if (cb_disableGeofenceMessaging == null)
				cb_disableGeofenceMessaging = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_DisableGeofenceMessaging);
			return cb_disableGeofenceMessaging;
		}

		/// <summary>
		/// Java-to-managed entry that forwards disableGeofenceMessaging to the managed
		/// implementation. It returns nothing to Java.
		/// </summary>
		static void n_DisableGeofenceMessaging (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<IRegionMessageManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.DisableGeofenceMessaging ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for disableGeofenceMessaging. It is resolved on the first call.
		/// </summary>
		IntPtr id_disableGeofenceMessaging;
		/// <summary>
		/// Uses CallVoidMethod because the Java signature is "()V". Any result of disabling is
		/// therefore visible only through IsGeofenceMessagingEnabled.
		/// </summary>
		public unsafe void DisableGeofenceMessaging ()
		{
			if (id_disableGeofenceMessaging == IntPtr.Zero)
				id_disableGeofenceMessaging = JNIEnv.GetMethodID (class_ref, "disableGeofenceMessaging", "()V");
			global::Android.Runtime.JNIEnv.CallVoidMethod  (Handle, id_disableGeofenceMessaging);
		}

		/// <summary>
		/// Static callback-delegate cache for disableProximityMessaging.
		/// </summary>
		static Delegate? cb_disableProximityMessaging;
#pragma warning disable 0169
		/// <summary>
		/// Creates the void-returning callback delegate once and reuses it afterwards.
		/// </summary>
		static Delegate GetDisableProximityMessagingHandler ()
		{
			if (cb_disableProximityMessaging == null)
				cb_disableProximityMessaging = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_DisableProximityMessaging);
			return cb_disableProximityMessaging;
		}

		/// <summary>
		/// Java-to-managed entry that forwards disableProximityMessaging to the managed
		/// implementation.
		/// </summary>
		static void n_DisableProximityMessaging (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<IRegionMessageManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.DisableProximityMessaging ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for disableProximityMessaging. It is resolved on the first call.
		/// </summary>
		IntPtr id_disableProximityMessaging;
		/// <summary>
		/// Makes a void JNI call on the wrapped object with no arguments.
		/// </summary>
		public unsafe void DisableProximityMessaging ()
		{
			if (id_disableProximityMessaging == IntPtr.Zero)
				id_disableProximityMessaging = JNIEnv.GetMethodID (class_ref, "disableProximityMessaging", "()V");
			global::Android.Runtime.JNIEnv.CallVoidMethod  (Handle, id_disableProximityMessaging);
		}

		/// <summary>
		/// Static callback-delegate cache for enableGeofenceMessaging. Unlike disable, this
		/// callback returns a boolean.
		/// </summary>
		static Delegate? cb_enableGeofenceMessaging;
#pragma warning disable 0169
		/// <summary>
		/// Uses the boolean-returning _JniMarshal_PP_Z shape because the Java method has signature
		/// "()Z".
		/// </summary>
		static Delegate GetEnableGeofenceMessagingHandler ()
		{
			if (cb_enableGeofenceMessaging == null)
				cb_enableGeofenceMessaging = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_EnableGeofenceMessaging);
			return cb_enableGeofenceMessaging;
		}

		/// <summary>
		/// Java-to-managed entry. The managed implementation's bool result is passed straight back
		/// to Java.
		/// </summary>
		static bool n_EnableGeofenceMessaging (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<IRegionMessageManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.EnableGeofenceMessaging ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for enableGeofenceMessaging. It is resolved on the first call.
		/// </summary>
		IntPtr id_enableGeofenceMessaging;
		/// <summary>
		/// Returns the Java method's boolean unchanged. This wrapper does not interpret what true
		/// or false means.
		/// </summary>
		public unsafe bool EnableGeofenceMessaging ()
		{
			if (id_enableGeofenceMessaging == IntPtr.Zero)
				id_enableGeofenceMessaging = JNIEnv.GetMethodID (class_ref, "enableGeofenceMessaging", "()Z");
			return global::Android.Runtime.JNIEnv.CallBooleanMethod  (Handle, id_enableGeofenceMessaging);
		}

		/// <summary>
		/// Static callback-delegate cache for enableProximityMessaging.
		/// </summary>
		static Delegate? cb_enableProximityMessaging;
#pragma warning disable 0169
		/// <summary>
		/// Creates the boolean-returning callback delegate once.
		/// </summary>
		static Delegate GetEnableProximityMessagingHandler ()
		{
			if (cb_enableProximityMessaging == null)
				cb_enableProximityMessaging = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_EnableProximityMessaging);
			return cb_enableProximityMessaging;
		}

		/// <summary>
		/// Java-to-managed entry that returns the managed implementation's bool result to Java.
		/// </summary>
		static bool n_EnableProximityMessaging (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<IRegionMessageManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return __this.EnableProximityMessaging ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for enableProximityMessaging. It is resolved on the first call.
		/// </summary>
		IntPtr id_enableProximityMessaging;
		/// <summary>
		/// Calls the "()Z" method on the wrapped object and returns its boolean.
		/// </summary>
		public unsafe bool EnableProximityMessaging ()
		{
			if (id_enableProximityMessaging == IntPtr.Zero)
				id_enableProximityMessaging = JNIEnv.GetMethodID (class_ref, "enableProximityMessaging", "()Z");
			return global::Android.Runtime.JNIEnv.CallBooleanMethod  (Handle, id_enableProximityMessaging);
		}

		/// <summary>
		/// Static callback-delegate cache for registering a geofence response listener. The long
		/// name encodes the Java parameter type.
		/// </summary>
		static Delegate? cb_registerGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_;
#pragma warning disable 0169
		/// <summary>
		/// The _JniMarshal_PPL_V shape adds one object-reference argument to (env, this) and
		/// returns nothing.
		/// </summary>
		static Delegate GetRegisterGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_Handler ()
		{
			if (cb_registerGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_ == null)
				cb_registerGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_);
			return cb_registerGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_;
		}

		/// <summary>
		/// Converts both the target and the listener handle into managed peers, borrowing each with
		/// DoNotTransfer, then forwards the call. The listener is looked up as the managed geofence
		/// listener interface, so a handle of another type would not match.
		/// </summary>
		static void n_RegisterGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<IRegionMessageManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerGeofenceMessageResponseListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.RegisterGeofenceMessageResponseListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for registerGeofenceMessageResponseListener. It is resolved on the first call.
		/// </summary>
		IntPtr id_registerGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_;
		/// <summary>
		/// Packs the single argument into a one-slot JValue array on the stack, which only has to
		/// live for this call. A null listener is sent as IntPtr.Zero, which Java receives as null.
		/// A non-null listener is cast to Java.Lang.Object to get its handle, so it must be a
		/// Java-backed object or the cast throws InvalidCastException.
		/// </summary>
		public unsafe void RegisterGeofenceMessageResponseListener (global::Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerGeofenceMessageResponseListener? p0)
		{
			if (id_registerGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_ == IntPtr.Zero)
				id_registerGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_ = JNIEnv.GetMethodID (class_ref, "registerGeofenceMessageResponseListener", "(Lcom/salesforce/marketingcloud/messages/RegionMessageManager$GeofenceMessageResponseListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			global::Android.Runtime.JNIEnv.CallVoidMethod  (Handle, id_registerGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_, __args);
		}

		/// <summary>
		/// Static callback-delegate cache for registering a proximity response listener.
		/// </summary>
		static Delegate? cb_registerProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the one-argument void callback delegate once.
		/// </summary>
		static Delegate GetRegisterProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_Handler ()
		{
			if (cb_registerProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_ == null)
				cb_registerProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_);
			return cb_registerProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_;
		}

		/// <summary>
		/// Java-to-managed entry. It borrows both references and forwards the listener as the
		/// proximity listener interface.
		/// </summary>
		static void n_RegisterProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<IRegionMessageManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerProximityMessageResponseListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.RegisterProximityMessageResponseListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for registerProximityMessageResponseListener. It is resolved on the first
		/// call.
		/// </summary>
		IntPtr id_registerProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_;
		/// <summary>
		/// Same marshaling as the geofence variant: a null listener becomes a Java null, and a
		/// non-null one must be a Java.Lang.Object.
		/// </summary>
		public unsafe void RegisterProximityMessageResponseListener (global::Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerProximityMessageResponseListener? p0)
		{
			if (id_registerProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_ == IntPtr.Zero)
				id_registerProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_ = JNIEnv.GetMethodID (class_ref, "registerProximityMessageResponseListener", "(Lcom/salesforce/marketingcloud/messages/RegionMessageManager$ProximityMessageResponseListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			global::Android.Runtime.JNIEnv.CallVoidMethod  (Handle, id_registerProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_, __args);
		}

		/// <summary>
		/// Static callback-delegate cache for registering a region transition listener.
		/// </summary>
		static Delegate? cb_registerRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the one-argument void callback delegate once.
		/// </summary>
		static Delegate GetRegisterRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_Handler ()
		{
			if (cb_registerRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_ == null)
				cb_registerRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_);
			return cb_registerRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_;
		}

		/// <summary>
		/// Java-to-managed entry. It borrows both references and forwards the listener as the
		/// region transition listener interface.
		/// </summary>
		static void n_RegisterRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<IRegionMessageManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerRegionTransitionEventListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.RegisterRegionTransitionEventListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for registerRegionTransitionEventListener. It is resolved on the first call.
		/// </summary>
		IntPtr id_registerRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_;
		/// <summary>
		/// Sends the listener's handle, or a Java null, as the only JNI argument to the void Java
		/// method.
		/// </summary>
		public unsafe void RegisterRegionTransitionEventListener (global::Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerRegionTransitionEventListener? p0)
		{
			if (id_registerRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_ == IntPtr.Zero)
				id_registerRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_ = JNIEnv.GetMethodID (class_ref, "registerRegionTransitionEventListener", "(Lcom/salesforce/marketingcloud/messages/RegionMessageManager$RegionTransitionEventListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			global::Android.Runtime.JNIEnv.CallVoidMethod  (Handle, id_registerRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_, __args);
		}

		/// <summary>
		/// Static callback-delegate cache for unregistering a geofence response listener.
		/// </summary>
		static Delegate? cb_unregisterGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the one-argument void callback delegate once.
		/// </summary>
		static Delegate GetUnregisterGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_Handler ()
		{
			if (cb_unregisterGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_ == null)
				cb_unregisterGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UnregisterGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_);
			return cb_unregisterGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_;
		}

		/// <summary>
		/// Java-to-managed entry that forwards the borrowed listener to the managed unregister
		/// method.
		/// </summary>
		static void n_UnregisterGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<IRegionMessageManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerGeofenceMessageResponseListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.UnregisterGeofenceMessageResponseListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for unregisterGeofenceMessageResponseListener. It is resolved on the first
		/// call.
		/// </summary>
		IntPtr id_unregisterGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_;
		/// <summary>
		/// Passes the listener's handle to Java. Java receives the same underlying object that was
		/// registered only if the same managed listener is supplied.
		/// </summary>
		public unsafe void UnregisterGeofenceMessageResponseListener (global::Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerGeofenceMessageResponseListener? p0)
		{
			if (id_unregisterGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_ == IntPtr.Zero)
				id_unregisterGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_ = JNIEnv.GetMethodID (class_ref, "unregisterGeofenceMessageResponseListener", "(Lcom/salesforce/marketingcloud/messages/RegionMessageManager$GeofenceMessageResponseListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			global::Android.Runtime.JNIEnv.CallVoidMethod  (Handle, id_unregisterGeofenceMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_GeofenceMessageResponseListener_, __args);
		}

		/// <summary>
		/// Static callback-delegate cache for unregistering a proximity response listener.
		/// </summary>
		static Delegate? cb_unregisterProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the one-argument void callback delegate once.
		/// </summary>
		static Delegate GetUnregisterProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_Handler ()
		{
			if (cb_unregisterProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_ == null)
				cb_unregisterProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UnregisterProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_);
			return cb_unregisterProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_;
		}

		/// <summary>
		/// Java-to-managed entry that forwards the borrowed proximity listener to the managed
		/// unregister method.
		/// </summary>
		static void n_UnregisterProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<IRegionMessageManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerProximityMessageResponseListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.UnregisterProximityMessageResponseListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for unregisterProximityMessageResponseListener. It is resolved on the first
		/// call.
		/// </summary>
		IntPtr id_unregisterProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_;
		/// <summary>
		/// Marshals the listener the same way as registration, with null sent as IntPtr.Zero.
		/// </summary>
		public unsafe void UnregisterProximityMessageResponseListener (global::Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerProximityMessageResponseListener? p0)
		{
			if (id_unregisterProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_ == IntPtr.Zero)
				id_unregisterProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_ = JNIEnv.GetMethodID (class_ref, "unregisterProximityMessageResponseListener", "(Lcom/salesforce/marketingcloud/messages/RegionMessageManager$ProximityMessageResponseListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			global::Android.Runtime.JNIEnv.CallVoidMethod  (Handle, id_unregisterProximityMessageResponseListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_ProximityMessageResponseListener_, __args);
		}

		/// <summary>
		/// Static callback-delegate cache for unregistering a region transition listener.
		/// </summary>
		static Delegate? cb_unregisterRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the one-argument void callback delegate once.
		/// </summary>
		static Delegate GetUnregisterRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_Handler ()
		{
			if (cb_unregisterRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_ == null)
				cb_unregisterRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UnregisterRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_);
			return cb_unregisterRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_;
		}

		/// <summary>
		/// Java-to-managed entry that forwards the borrowed region transition listener to the
		/// managed unregister method.
		/// </summary>
		static void n_UnregisterRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<IRegionMessageManager> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerRegionTransitionEventListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			__this.UnregisterRegionTransitionEventListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for unregisterRegionTransitionEventListener. It is resolved on the first call.
		/// </summary>
		IntPtr id_unregisterRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_;
		/// <summary>
		/// Sends the listener's handle, or a Java null, to the void Java unregister method.
		/// </summary>
		public unsafe void UnregisterRegionTransitionEventListener (global::Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerRegionTransitionEventListener? p0)
		{
			if (id_unregisterRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_ == IntPtr.Zero)
				id_unregisterRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_ = JNIEnv.GetMethodID (class_ref, "unregisterRegionTransitionEventListener", "(Lcom/salesforce/marketingcloud/messages/RegionMessageManager$RegionTransitionEventListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			global::Android.Runtime.JNIEnv.CallVoidMethod  (Handle, id_unregisterRegionTransitionEventListener_Lcom_salesforce_marketingcloud_messages_RegionMessageManager_RegionTransitionEventListener_, __args);
		}

		/// <summary>
		/// Peer metadata keyed to the Java interface name and this managed type. It provides
		/// JniPeerType for java_class_ref and ManagedPeerType for ThresholdType.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/RegionMessageManager", typeof (IRegionMessageManagerInvoker));

		/// <summary>
		/// Returns the shared static metadata, so every instance reports the same interface-level
		/// peer information.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members;
			}
		}

		/// <summary>
		/// Returns the runtime class of the wrapped object rather than the interface class. It is
		/// only valid between construction and Dispose, because Dispose zeroes class_ref.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Reports the managed type from _members, which is this invoker type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
	}
}
