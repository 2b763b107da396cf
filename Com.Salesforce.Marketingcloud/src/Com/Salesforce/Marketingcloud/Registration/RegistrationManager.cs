/*
 * Exposes a Java registration manager to managed code in two ways. The abstract
 * RegistrationManager class surfaces the Java static field a and the constants B and C.
 * IRegistrationManagerInvoker wraps a Java object that implements the RegistrationManager
 * interface, so C# callers can read its attributes, contact key, device id, signed string, system
 * token and tags, open an editor, and add or remove registration event listeners. Each managed
 * member lazily resolves a JNI method ID against the wrapped object's runtime class, caches it in
 * an instance field and invokes it through JNIEnv. The static n_ methods work the other way: they
 * turn a Java call into a call on the managed implementation, and their delegates are created once
 * and cached in static fields by the Get...Handler methods.
 */
using System; using Android.Runtime; using System.Collections.Generic;
using System.Text;

namespace Com.Salesforce.Marketingcloud.Registration {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.salesforce.marketingcloud.registration']/class[@name='RegistrationManager']"
	[Register ("com/salesforce/marketingcloud/registration/RegistrationManager", DoNotGenerateAcw = true)]
	public abstract class RegistrationManager : global::Java.Lang.Object {

		/// <summary>
		/// Binds this class to its Java class name; A reads the static field through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/registration/RegistrationManager", typeof (RegistrationManager));

		// Metadata.xml XPath field reference: path="/api/package[@name='com.salesforce.marketingcloud.registration']/class[@name='RegistrationManager']/field[@name='a']"
		[Register ("a")]
		public static string A {
			get {
				// Reads Java static field a, whose JNI signature is a.Ljava/lang/String;, on every
				// access rather than caching it. TransferLocalRef hands the local reference
				// returned by the field lookup to JNIEnv.GetString, so it is released there
				// instead of leaking.
				return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("a.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.salesforce.marketingcloud.registration']/class[@name='RegistrationManager']/field[@name='b']"
		[Register ("b")]
		public const string B = "Android";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.salesforce.marketingcloud.registration']/class[@name='RegistrationManager']/field[@name='c']"
		[Register ("c")]
		public const int C = 128;
		/// <summary>
		/// The internal constructor stops code outside this assembly from deriving from the
		/// abstract class, so outside code only reaches its static members.
		/// </summary>
		internal RegistrationManager ()
		{
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.salesforce.marketingcloud.registration']/class[@name='RegistrationManager']"
	[global::Android.Runtime.Register ("com/salesforce/marketingcloud/registration/RegistrationManager", DoNotGenerateAcw=true)]
	[global::System.Obsolete ("Use the 'RegistrationManager' type. This type will be removed in a future release.", true)]
	public abstract class RegistrationManagerConsts : Com.Salesforce.Marketingcloud.Registration.RegistrationManager {

		/// <summary>
		/// The type is marked Obsolete with the error flag set, so any reference to it fails to
		/// compile. The private constructor also blocks instantiation and further subclassing; its
		/// only members are the ones inherited from RegistrationManager.
		/// </summary>
		private RegistrationManagerConsts ()
		{
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.salesforce.marketingcloud.registration']/interface[@name='RegistrationManager']"
	[global::Android.Runtime.Register ("com/salesforce/marketingcloud/registration/RegistrationManager", DoNotGenerateAcw=true)]
	internal class IRegistrationManagerInvoker : global::Java.Lang.Object, global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager {
		/// <summary>
		/// This uses the same Java class name as the abstract class above but is keyed to the
		/// invoker type. It supplies java_class_ref for the instance check in Validate.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/registration/RegistrationManager", typeof (IRegistrationManagerInvoker));

		/// <summary>
		/// Handle of the Java interface class resolved by _members, used to test incoming handles
		/// before they are wrapped.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the runtime class of the wrapped object, not the interface class, so base-class
		/// lookups resolve against the concrete Java type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference owned by this instance. It is created in the constructor, deleted in
		/// Dispose, and used for every GetMethodID lookup below; a method ID taken from the
		/// object's own class is valid for calls on that object.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Hides the base GetObject with a version typed to IRegistrationManager; transfer decides
		/// whether the caller's reference is consumed.
		/// </summary>
		public static new IRegistrationManager GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IRegistrationManager> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// This runs inside the constructor's base call, before any field is set. A handle
			// whose object does not implement the Java interface is rejected with an
			// InvalidCastException naming its actual Java class, rather than producing a wrapper
			// whose calls would fail later.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.salesforce.marketingcloud.registration.RegistrationManager"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deletes the global class reference and zeroes the field, so a second Dispose skips
			// DeleteGlobalRef; the base class then does its own cleanup.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IRegistrationManagerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that only lives for the current native
			// frame. It is promoted to a global reference for class_ref, and the local one is
			// deleted right away so local reference slots are not used up.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Caches the Java-to-managed delegate for getAttributes; the handler creates it on first
		/// request and returns the same instance after that.
		/// </summary>
		static Delegate cb_getAttributes;
#pragma warning disable 0169
		static Delegate GetGetAttributesHandler ()
		{
			if (cb_getAttributes == null)
				cb_getAttributes = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAttributes);
			return cb_getAttributes;
		}

		/// <summary>
		/// Called from Java. Finds the managed IRegistrationManager for native__this without taking
		/// ownership of the caller's reference, reads Attributes and returns it as a new local
		/// java.util.Map reference for the Java side.
		/// </summary>
		static IntPtr n_GetAttributes (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JavaDictionary<string, string>.ToLocalJniHandle (__this.Attributes);
		}
#pragma warning restore 0169

		/// <summary>
		/// Stays IntPtr.Zero until the first read, then is reused for the life of this instance.
		/// The signature ()Ljava/util/Map; must match the Java method, or GetMethodID fails.
		/// </summary>
		IntPtr id_getAttributes;
		public unsafe global::System.Collections.Generic.IDictionary<string, string> Attributes {
			get {
				if (id_getAttributes == IntPtr.Zero)
					id_getAttributes = JNIEnv.GetMethodID (class_ref, "getAttributes", "()Ljava/util/Map;");
				// The call returns a local Map reference, and TransferLocalRef gives it to
				// JavaDictionary, so this getter keeps no reference of its own.
				return JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getAttributes), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same lazy, create-once delegate cache as cb_getAttributes, here for getContactKey.
		/// </summary>
		static Delegate cb_getContactKey;
#pragma warning disable 0169
		static Delegate GetGetContactKeyHandler ()
		{
			if (cb_getContactKey == null)
				cb_getContactKey = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetContactKey);
			return cb_getContactKey;
		}

		static IntPtr n_GetContactKey (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed string into a new Java string reference that is returned to the
			// Java caller.
			return JNIEnv.NewString (__this.ContactKey);
		}
#pragma warning restore 0169

		IntPtr id_getContactKey;
		public unsafe string ContactKey {
			get {
				if (id_getContactKey == IntPtr.Zero)
					id_getContactKey = JNIEnv.GetMethodID (class_ref, "getContactKey", "()Ljava/lang/String;");
				// GetString takes ownership of the local reference returned by CallObjectMethod
				// and converts it. DeviceId, SignedString and SystemToken below follow the same
				// steps with their own cached IDs.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getContactKey), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getDeviceId;
#pragma warning disable 0169
		static Delegate GetGetDeviceIdHandler ()
		{
			if (cb_getDeviceId == null)
				cb_getDeviceId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeviceId);
			return cb_getDeviceId;
		}

		static IntPtr n_GetDeviceId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same Java-to-managed string return as n_GetContactKey, reading DeviceId.
			return JNIEnv.NewString (__this.DeviceId);
		}
#pragma warning restore 0169

		IntPtr id_getDeviceId;
		public unsafe string DeviceId {
			get {
				if (id_getDeviceId == IntPtr.Zero)
					id_getDeviceId = JNIEnv.GetMethodID (class_ref, "getDeviceId", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getDeviceId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getSignedString;
#pragma warning disable 0169
		static Delegate GetGetSignedStringHandler ()
		{
			if (cb_getSignedString == null)
				cb_getSignedString = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSignedString);
			return cb_getSignedString;
		}

		static IntPtr n_GetSignedString (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same string marshalling as n_GetContactKey, reading SignedString.
			return JNIEnv.NewString (__this.SignedString);
		}
#pragma warning restore 0169

		IntPtr id_getSignedString;
		public unsafe string SignedString {
			get {
				if (id_getSignedString == IntPtr.Zero)
					id_getSignedString = JNIEnv.GetMethodID (class_ref, "getSignedString", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getSignedString), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getSystemToken;
#pragma warning disable 0169
		static Delegate GetGetSystemTokenHandler ()
		{
			if (cb_getSystemToken == null)
				cb_getSystemToken = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSystemToken);
			return cb_getSystemToken;
		}

		static IntPtr n_GetSystemToken (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same string marshalling as n_GetContactKey, reading SystemToken.
			return JNIEnv.NewString (__this.SystemToken);
		}
#pragma warning restore 0169

		IntPtr id_getSystemToken;
		public unsafe string SystemToken {
			get {
				if (id_getSystemToken == IntPtr.Zero)
					id_getSystemToken = JNIEnv.GetMethodID (class_ref, "getSystemToken", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getSystemToken), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getTags;
#pragma warning disable 0169
		static Delegate GetGetTagsHandler ()
		{
			if (cb_getTags == null)
				cb_getTags = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetTags);
			return cb_getTags;
		}

		static IntPtr n_GetTags (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Tags leaves as a java.util.Set built through JavaSet, while managed code sees it as
			// ICollection<string>.
			return JavaSet<string>.ToLocalJniHandle (__this.Tags);
		}
#pragma warning restore 0169

		IntPtr id_getTags;
		public unsafe global::System.Collections.Generic.ICollection<string> Tags {
			get {
				if (id_getTags == IntPtr.Zero)
					id_getTags = JNIEnv.GetMethodID (class_ref, "getTags", "()Ljava/util/Set;");
				// The Java method returns a Set (()Ljava/util/Set;), which is wrapped as
				// JavaSet<string> and owns the local reference from then on.
				return JavaSet<string>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getTags), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_edit;
#pragma warning disable 0169
		static Delegate GetEditHandler ()
		{
			if (cb_edit == null)
				cb_edit = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Edit);
			return cb_edit;
		}

		static IntPtr n_Edit (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The editor from the managed Edit is turned into a local JNI handle that the Java
			// caller receives.
			return JNIEnv.ToLocalJniHandle (__this.Edit ());
		}
#pragma warning restore 0169

		IntPtr id_edit;
		public unsafe global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor Edit ()
		{
			if (id_edit == IntPtr.Zero)
				id_edit = JNIEnv.GetMethodID (class_ref, "edit", "()Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;");
			// The Editor reference returned by Java is wrapped as IRegistrationManagerEditor;
			// TransferLocalRef lets GetObject consume the local reference.
			return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (JNIEnv.CallObjectMethod (Handle, id_edit), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_registerForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_;
#pragma warning disable 0169
		static Delegate GetRegisterForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_Handler ()
		{
			if (cb_registerForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_ == null)
				cb_registerForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_);
			return cb_registerForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_;
		}

		static void n_RegisterForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Both the manager and the listener are resolved with DoNotTransfer, because those
			// references belong to the Java caller's frame.
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerRegistrationEventListener p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerRegistrationEventListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RegisterForRegistrationEvents (p0);
		}
#pragma warning restore 0169

		IntPtr id_registerForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_;
		public unsafe void RegisterForRegistrationEvents (global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerRegistrationEventListener p0)
		{
			if (id_registerForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_ == IntPtr.Zero)
				id_registerForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_ = JNIEnv.GetMethodID (class_ref, "registerForRegistrationEvents", "(Lcom/salesforce/marketingcloud/registration/RegistrationManager$RegistrationEventListener;)V");
			// The single JNI argument is built on the stack. A null listener is passed as
			// IntPtr.Zero, which is Java null; any other listener must be a Java.Lang.Object, or
			// the cast throws InvalidCastException.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_registerForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_, __args);
		}

		static Delegate cb_unregisterForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_;
#pragma warning disable 0169
		static Delegate GetUnregisterForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_Handler ()
		{
			if (cb_unregisterForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_ == null)
				cb_unregisterForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UnregisterForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_);
			return cb_unregisterForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_;
		}

		static void n_UnregisterForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Mirrors n_RegisterForRegistrationEvents: neither reference is owned here, and the
			// managed UnregisterForRegistrationEvents is called with the wrapped listener.
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerRegistrationEventListener p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerRegistrationEventListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.UnregisterForRegistrationEvents (p0);
		}
#pragma warning restore 0169

		IntPtr id_unregisterForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_;
		public unsafe void UnregisterForRegistrationEvents (global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerRegistrationEventListener p0)
		{
			if (id_unregisterForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_ == IntPtr.Zero)
				id_unregisterForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_ = JNIEnv.GetMethodID (class_ref, "unregisterForRegistrationEvents", "(Lcom/salesforce/marketingcloud/registration/RegistrationManager$RegistrationEventListener;)V");
			JValue* __args = stackalloc JValue [1];
			// Same argument packing as RegisterForRegistrationEvents, with null sent as Java null;
			// to match a registration on the Java side, the listener passed should be the same
			// Java object.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_unregisterForRegistrationEvents_Lcom_salesforce_marketingcloud_registration_RegistrationManager_RegistrationEventListener_, __args);
		}

	}
}
