/*
 * Makes the Java annotation io.sethclark.auto.value.json.DefaultValue usable from .NET in two
 * ways. DefaultValueAttribute is a managed attribute whose A property is registered against the
 * Java element a. IDefaultValueInvoker wraps a live Java instance of the annotation: its
 * constructor checks the handle's type and keeps a global reference to the object's class. Each
 * public method then looks up its Java method ID against that class on first use, caches it per
 * instance and calls through JNI. The n_ methods run the other way, mapping a Java this pointer
 * back to its managed peer and converting the result into a JNI value.
 */
using System;
using Android.Runtime;

namespace IO.Sethclark.Auto.Value.Json {

// Metadata.xml XPath class reference: path="/api/package[@name='io.sethclark.auto.value.json']/class[@name='DefaultValue']"
[global::Android.Runtime.Annotation("io.sethclark.auto.value.json.DefaultValue")]
public class DefaultValueAttribute : global::System.Attribute {
	/// <summary>
	/// Takes no arguments, so A can only be set through named-property syntax where the attribute
	/// is applied, and it stays null when left out.
	/// </summary>
	public DefaultValueAttribute () {
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='io.sethclark.auto.value.json']/class[@name='DefaultValue']/method[@name='a' and count(parameter)=0]"
	[global::Android.Runtime.Register ("a")]
	public string? A { get; set; }
}

// Metadata.xml XPath interface reference: path="/api/package[@name='io.sethclark.auto.value.json']/interface[@name='DefaultValue']"
[global::Android.Runtime.Register ("io/sethclark/auto/value/json/DefaultValue", DoNotGenerateAcw=true)]
internal class IDefaultValueInvoker : global::Java.Lang.Object, IDefaultValue, global::Java.Lang.Annotation.IAnnotation {

	/// <summary>
	/// One static instance shared by all invokers of this type; it ties the Java type name to
	/// IDefaultValueInvoker and backs JniPeerMembers, java_class_ref and ThresholdType.
	/// </summary>
	static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("io/sethclark/auto/value/json/DefaultValue", typeof (IDefaultValueInvoker));

	/// <summary>
	/// Global reference to the runtime class of the wrapped object, taken from the instance itself
	/// so method IDs resolve against the class that actually implements the annotation; IntPtr.Zero
	/// after Dispose.
	/// </summary>
	IntPtr class_ref;

	static IntPtr java_class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override IntPtr ThresholdClass {
		get { return class_ref; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Returns the managed IDefaultValue for a raw handle; transfer says whether the result takes
	/// over the caller's JNI reference, for example TransferLocalRef makes it release a local
	/// reference the caller obtained.
	/// </summary>
	public static global::IO.Sethclark.Auto.Value.Json.IDefaultValue? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
	{
		return global::Java.Lang.Object.GetObject<global::IO.Sethclark.Auto.Value.Json.IDefaultValue> (handle, transfer);
	}

	/// <summary>
	/// Called inside the base-constructor argument list, so it runs first: a handle whose object is
	/// not an instance of the annotation interface throws InvalidCastException, naming the object's
	/// actual Java class, before any wrapper is built.
	/// </summary>
	static IntPtr Validate (IntPtr handle)
	{
		if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "io.sethclark.auto.value.json.DefaultValue"));
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		// The reference is zeroed after deletion, so a second Dispose call finds IntPtr.Zero and
		// does not delete the same global reference twice.
		if (this.class_ref != IntPtr.Zero)
			global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	public IDefaultValueInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		// GetObjectClass yields a local reference that is only valid in the current JNI frame, so
		// it is promoted to a global reference the instance can keep, and the local one is
		// released at once.
		IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
		class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
		global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
	}

	private static global::System.Delegate? cb_a;
#pragma warning disable 0169
	/// <summary>
	/// Builds the JNI-callable delegate for n_A on the first request and returns the same static
	/// delegate afterwards, so all instances share one.
	/// </summary>
	private static global::System.Delegate GetAHandler ()
	{
		if (cb_a == null)
			cb_a = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
		return cb_a;
	}

	/// <summary>
	/// Runs when Java calls a on a managed implementation: native__this is resolved with
	/// DoNotTransfer because the JNI caller still owns it, and A's result is returned as a new Java
	/// string.
	/// </summary>
	private static IntPtr n_A (IntPtr jnienv, IntPtr native__this)
	{
		global::IO.Sethclark.Auto.Value.Json.IDefaultValue? __this = global::Java.Lang.Object.GetObject<global::IO.Sethclark.Auto.Value.Json.IDefaultValue> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		return global::Android.Runtime.JNIEnv.NewString (__this.A ());
	}
#pragma warning restore 0169

	IntPtr id_a;
	/// <summary>
	/// Calls Java a, signature ()Ljava/lang/String;, on the wrapped object; the method ID is looked
	/// up once against class_ref and kept in id_a, and GetString with TransferLocalRef converts the
	/// returned reference and frees it.
	/// </summary>
	public string? A ()
	{
		if (id_a == IntPtr.Zero)
			id_a = JNIEnv.GetMethodID (class_ref, "a", "()Ljava/lang/String;");
		return JNIEnv.GetString (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_a), JniHandleOwnership.TransferLocalRef);
	}

	private static global::System.Delegate? cb_annotationType;
#pragma warning disable 0169
	private static global::System.Delegate GetAnnotationTypeHandler ()
	{
		if (cb_annotationType == null)
			cb_annotationType = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AnnotationType);
		return cb_annotationType;
	}

	private static IntPtr n_AnnotationType (IntPtr jnienv, IntPtr native__this)
	{
		global::IO.Sethclark.Auto.Value.Json.IDefaultValue? __this = global::Java.Lang.Object.GetObject<global::IO.Sethclark.Auto.Value.Json.IDefaultValue> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.ToLocalJniHandle (__this.AnnotationType ());
	}
#pragma warning restore 0169

	IntPtr id_annotationType;
	/// <summary>
	/// Same cached-ID pattern for annotationType; the returned Class reference is wrapped with
	/// TransferLocalRef, so the Java.Lang.Class wrapper owns it.
	/// </summary>
	public global::Java.Lang.Class? AnnotationType ()
	{
		if (id_annotationType == IntPtr.Zero)
			id_annotationType = JNIEnv.GetMethodID (class_ref, "annotationType", "()Ljava/lang/Class;");
		return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_annotationType), JniHandleOwnership.TransferLocalRef);
	}

	private static global::System.Delegate? cb_equals_Ljava_lang_Object_;
#pragma warning disable 0169
	private static global::System.Delegate GetEquals_Ljava_lang_Object_Handler ()
	{
		if (cb_equals_Ljava_lang_Object_ == null)
			cb_equals_Ljava_lang_Object_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_Equals_Ljava_lang_Object_);
		return cb_equals_Ljava_lang_Object_;
	}

	private static bool n_Equals_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_obj)
	{
		global::IO.Sethclark.Auto.Value.Json.IDefaultValue? __this = global::Java.Lang.Object.GetObject<global::IO.Sethclark.Auto.Value.Json.IDefaultValue> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		global::Java.Lang.Object? obj = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_obj, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
		bool __ret = __this.Equals (obj);
		return __ret;
	}
#pragma warning restore 0169

	IntPtr id_equals_Ljava_lang_Object_;
	/// <summary>
	/// JNI takes call arguments as a JValue array, so obj goes into a one-element stack buffer; the
	/// result comes from the Java equals method, not from .NET reference equality.
	/// </summary>
	public unsafe bool Equals (global::Java.Lang.Object? obj)
	{
		if (id_equals_Ljava_lang_Object_ == IntPtr.Zero)
			id_equals_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "equals", "(Ljava/lang/Object;)Z");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (obj);
		bool __ret = JNIEnv.CallBooleanMethod (Handle, id_equals_Ljava_lang_Object_, __args);
		return __ret;
	}

	private static global::System.Delegate? cb_hashCode;
#pragma warning disable 0169
	private static global::System.Delegate GetGetHashCodeHandler ()
	{
		if (cb_hashCode == null)
			cb_hashCode = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetHashCode);
		return cb_hashCode;
	}

	private static int n_GetHashCode (IntPtr jnienv, IntPtr native__this)
	{
		global::IO.Sethclark.Auto.Value.Json.IDefaultValue? __this = global::Java.Lang.Object.GetObject<global::IO.Sethclark.Auto.Value.Json.IDefaultValue> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		return __this.GetHashCode ();
	}
#pragma warning restore 0169

	IntPtr id_hashCode;
	/// <summary>
	/// Returns the Java object's hashCode through the cached id_hashCode rather than a .NET hash of
	/// this wrapper.
	/// </summary>
	public int GetHashCode ()
	{
		if (id_hashCode == IntPtr.Zero)
			id_hashCode = JNIEnv.GetMethodID (class_ref, "hashCode", "()I");
		int __ret = JNIEnv.CallIntMethod  (Handle, id_hashCode);
		return __ret;
	}

	private static global::System.Delegate? cb_toString;
#pragma warning disable 0169
	private static global::System.Delegate GetToStringHandler ()
	{
		if (cb_toString == null)
			cb_toString = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToString);
		return cb_toString;
	}

	private static IntPtr n_ToString (IntPtr jnienv, IntPtr native__this)
	{
		global::IO.Sethclark.Auto.Value.Json.IDefaultValue? __this = global::Java.Lang.Object.GetObject<global::IO.Sethclark.Auto.Value.Json.IDefaultValue> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.NewString (__this.ToString ());
	}
#pragma warning restore 0169

	IntPtr id_toString;
	/// <summary>
	/// Returns the Java toString result through the cached id_toString; TransferLocalRef releases
	/// the Java string reference once it has been converted.
	/// </summary>
	public string? ToString ()
	{
		if (id_toString == IntPtr.Zero)
			id_toString = JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
		return JNIEnv.GetString (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_toString), JniHandleOwnership.TransferLocalRef);
	}

}
}
