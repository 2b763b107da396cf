/*
 * Wraps a Java instance of the annotation io.sethclark.auto.value.json.JsonAdapter so .NET code
 * can call its methods through JNI. The constructor rejects handles of any other Java type and
 * keeps the object's class as a global reference. Every call then resolves its method ID against
 * that class once, caches it in a per-instance field and invokes it. The n_ callbacks serve the
 * reverse direction, turning a Java this pointer into the managed IJsonAdapter and converting its
 * answer for JNI. Here A yields a Java Class object rather than a string.
 */
using System;
using Android.Runtime;

namespace IO.Sethclark.Auto.Value.Json {

// Metadata.xml XPath class reference: path="/api/package[@name='io.sethclark.auto.value.json']/interface[@name='JsonAdapter']"
[global::Android.Runtime.Register ("io/sethclark/auto/value/json/JsonAdapter", DoNotGenerateAcw=true)]
internal class IJsonAdapterInvoker : global::Java.Lang.Object, IJsonAdapter, global::Java.Lang.Annotation.IAnnotation {

	/// <summary>
	/// Static and shared by all instances; it maps the Java name
	/// io/sethclark/auto/value/json/JsonAdapter to this invoker and supplies the class reference,
	/// peer members and threshold type.
	/// </summary>
	static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("io/sethclark/auto/value/json/JsonAdapter", typeof (IJsonAdapterInvoker));

	/// <summary>
	/// Per-instance global class reference made in the constructor; every GetMethodID call below
	/// depends on it.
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
		// Returns IntPtr.Zero once Dispose has run, since Dispose clears class_ref.
		get { return class_ref; }
	}

	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	public static global::IO.Sethclark.Auto.Value.Json.IJsonAdapter? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
	{
		return global::Java.Lang.Object.GetObject<global::IO.Sethclark.Auto.Value.Json.IJsonAdapter> (handle, transfer);
	}

	/// <summary>
	/// Evaluated in the base-constructor argument list, so a mismatched handle throws
	/// InvalidCastException before the base class takes the handle or any class reference is
	/// created.
	/// </summary>
	static IntPtr Validate (IntPtr handle)
	{
		if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "io.sethclark.auto.value.json.JsonAdapter"));
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		// Release first, then zero, so disposing twice never frees the same global reference
		// again.
		if (this.class_ref != IntPtr.Zero)
			global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	public IJsonAdapterInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		// The local reference from GetObjectClass is promoted to a global one that outlives the
		// current JNI frame, then freed right away so local references do not pile up.
		IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
		class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
		global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
	}

	private static global::System.Delegate? cb_a;
#pragma warning disable 0169
	/// <summary>
	/// Lazily creates one static delegate for n_A and hands back that same delegate on every later
	/// call.
	/// </summary>
	private static global::System.Delegate GetAHandler ()
	{
		if (cb_a == null)
			cb_a = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
		return cb_a;
	}

	/// <summary>
	/// Java-to-.NET path for a: the managed peer is found with DoNotTransfer, since the caller
	/// still owns native__this, and the Class that A returns becomes a local JNI handle through
	/// ToLocalJniHandle.
	/// </summary>
	private static IntPtr n_A (IntPtr jnienv, IntPtr native__this)
	{
		global::IO.Sethclark.Auto.Value.Json.IJsonAdapter? __this = global::Java.Lang.Object.GetObject<global::IO.Sethclark.Auto.Value.Json.IJsonAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.ToLocalJniHandle (__this.A ());
	}
#pragma warning restore 0169

	IntPtr id_a;
	/// <summary>
	/// Invokes Java a, signature ()Ljava/lang/Class;, with the ID cached in id_a after the first
	/// lookup; TransferLocalRef makes the returned Java.Lang.Class wrapper own the reference.
	/// </summary>
	public global::Java.Lang.Class? A ()
	{
		if (id_a == IntPtr.Zero)
			id_a = JNIEnv.GetMethodID (class_ref, "a", "()Ljava/lang/Class;");
		return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_a), JniHandleOwnership.TransferLocalRef);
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
		global::IO.Sethclark.Auto.Value.Json.IJsonAdapter? __this = global::Java.Lang.Object.GetObject<global::IO.Sethclark.Auto.Value.Json.IJsonAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.ToLocalJniHandle (__this.AnnotationType ());
	}
#pragma warning restore 0169

	IntPtr id_annotationType;
	/// <summary>
	/// Same pattern as A: Java annotationType returns a Class, wrapped with TransferLocalRef.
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
		global::IO.Sethclark.Auto.Value.Json.IJsonAdapter? __this = global::Java.Lang.Object.GetObject<global::IO.Sethclark.Auto.Value.Json.IJsonAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		// The argument handle is resolved without taking ownership, as it still belongs to the
		// Java caller.
		global::Java.Lang.Object? obj = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_obj, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
		bool __ret = __this.Equals (obj);
		return __ret;
	}
#pragma warning restore 0169

	IntPtr id_equals_Ljava_lang_Object_;
	public unsafe bool Equals (global::Java.Lang.Object? obj)
	{
		if (id_equals_Ljava_lang_Object_ == IntPtr.Zero)
			id_equals_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "equals", "(Ljava/lang/Object;)Z");
		// obj is placed in a one-element stack buffer because JNI takes call arguments as a JValue
		// array; equality is decided by the Java equals method.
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
		global::IO.Sethclark.Auto.Value.Json.IJsonAdapter? __this = global::Java.Lang.Object.GetObject<global::IO.Sethclark.Auto.Value.Json.IJsonAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		return __this.GetHashCode ();
	}
#pragma warning restore 0169

	IntPtr id_hashCode;
	/// <summary>
	/// Delegates to Java hashCode with the cached id_hashCode, so the value is the Java object's
	/// hash, not one computed by .NET for the wrapper.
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
		global::IO.Sethclark.Auto.Value.Json.IJsonAdapter? __this = global::Java.Lang.Object.GetObject<global::IO.Sethclark.Auto.Value.Json.IJsonAdapter> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.NewString (__this.ToString ());
	}
#pragma warning restore 0169

	IntPtr id_toString;
	/// <summary>
	/// Fetches Java toString through id_toString and converts it, releasing the returned local
	/// reference via TransferLocalRef.
	/// </summary>
	public string? ToString ()
	{
		if (id_toString == IntPtr.Zero)
			id_toString = JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
		return JNIEnv.GetString (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_toString), JniHandleOwnership.TransferLocalRef);
	}

}
}
