/*
 * Lets .NET code call into a Java instance of the annotation
 * io.sethclark.auto.value.json.JsonName. Construction first confirms the handle is an instance of
 * that annotation, then keeps a global reference to the object's class for method lookups. Each
 * method finds its Java method ID on first call, stores it on the instance and calls it on the
 * wrapped object. The matching n_ functions take calls arriving from Java, locate the managed
 * IJsonName for the Java this pointer and hand its result back as a JNI value.
 */
using System;
using Android.Runtime;

namespace IO.Sethclark.Auto.Value.Json {

// Metadata.xml XPath class reference: path="/api/package[@name='io.sethclark.auto.value.json']/interface[@name='JsonName']"
[global::Android.Runtime.Register ("io/sethclark/auto/value/json/JsonName", DoNotGenerateAcw=true)]
internal class IJsonNameInvoker : global::Java.Lang.Object, IJsonName, global::Java.Lang.Annotation.IAnnotation {

	/// <summary>
	/// Single static peer-member table for every invoker of this type, linking
	/// io/sethclark/auto/value/json/JsonName to IJsonNameInvoker.
	/// </summary>
	static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("io/sethclark/auto/value/json/JsonName", typeof (IJsonNameInvoker));

	/// <summary>
	/// Global reference to the wrapped object's own class; cleared to IntPtr.Zero by Dispose.
	/// </summary>
	IntPtr class_ref;

	static IntPtr java_class_ref {
		// Class of the annotation interface itself, used by Validate to test incoming handles.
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

	public static global::IO.Sethclark.Auto.Value.Json.IJsonName? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
	{
		return global::Java.Lang.Object.GetObject<global::IO.Sethclark.Auto.Value.Json.IJsonName> (handle, transfer);
	}

	/// <summary>
	/// Because it runs inside the base-constructor call, a wrong-typed handle fails with
	/// InvalidCastException, naming its real Java class, before any state exists.
	/// </summary>
	static IntPtr Validate (IntPtr handle)
	{
		if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "io.sethclark.auto.value.json.JsonName"));
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		// Zeroing after the delete keeps a repeated Dispose from freeing the global reference a
		// second time.
		if (this.class_ref != IntPtr.Zero)
			global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	public IJsonNameInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		// Local references die with the current JNI frame, so the class is kept as a global
		// reference and the temporary local one is deleted straight away.
		IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
		class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
		global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
	}

	private static global::System.Delegate? cb_a;
#pragma warning disable 0169
	/// <summary>
	/// The delegate for n_A is made once, stored in the static cb_a and reused afterwards.
	/// </summary>
	private static global::System.Delegate GetAHandler ()
	{
		if (cb_a == null)
			cb_a = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
		return cb_a;
	}

	/// <summary>
	/// Handles a Java call to a: the managed IJsonName is looked up without taking over
	/// native__this, and the string from A is returned as a new Java string.
	/// </summary>
	private static IntPtr n_A (IntPtr jnienv, IntPtr native__this)
	{
		global::IO.Sethclark.Auto.Value.Json.IJsonName? __this = global::Java.Lang.Object.GetObject<global::IO.Sethclark.Auto.Value.Json.IJsonName> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.NewString (__this.A ());
	}
#pragma warning restore 0169

	IntPtr id_a;
	/// <summary>
	/// Calls Java a, signature ()Ljava/lang/String;, looking the ID up against class_ref only while
	/// id_a is still zero; the returned reference is converted by GetString and freed via
	/// TransferLocalRef.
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
		global::IO.Sethclark.Auto.Value.Json.IJsonName? __this = global::Java.Lang.Object.GetObject<global::IO.Sethclark.Auto.Value.Json.IJsonName> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.ToLocalJniHandle (__this.AnnotationType ());
	}
#pragma warning restore 0169

	IntPtr id_annotationType;
	/// <summary>
	/// annotationType follows the same caching; the returned Class is wrapped with TransferLocalRef
	/// and so owns its reference.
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
		global::IO.Sethclark.Auto.Value.Json.IJsonName? __this = global::Java.Lang.Object.GetObject<global::IO.Sethclark.Auto.Value.Json.IJsonName> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		// DoNotTransfer again, because native_obj remains owned by the Java caller.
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
		// The argument travels in a one-element JValue buffer on the stack, as JNI call methods
		// expect; Java equals decides the result.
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
		global::IO.Sethclark.Auto.Value.Json.IJsonName? __this = global::Java.Lang.Object.GetObject<global::IO.Sethclark.Auto.Value.Json.IJsonName> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		return __this.GetHashCode ();
	}
#pragma warning restore 0169

	IntPtr id_hashCode;
	/// <summary>
	/// Gives the Java hashCode of the wrapped object via the cached id_hashCode.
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
		global::IO.Sethclark.Auto.Value.Json.IJsonName? __this = global::Java.Lang.Object.GetObject<global::IO.Sethclark.Auto.Value.Json.IJsonName> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
		return JNIEnv.NewString (__this.ToString ());
	}
#pragma warning restore 0169

	IntPtr id_toString;
	/// <summary>
	/// Gives the Java toString text via id_toString, freeing the returned reference after
	/// conversion.
	/// </summary>
	public string? ToString ()
	{
		if (id_toString == IntPtr.Zero)
			id_toString = JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
		return JNIEnv.GetString (Android.Runtime.JNIEnv.CallObjectMethod  (Handle, id_toString), JniHandleOwnership.TransferLocalRef);
	}

}
}
