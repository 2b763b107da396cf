/*
 * Lets managed code call a Java object that implements the RegistrationManager$Editor interface,
 * and lets Java call back into a managed implementation of the same interface. The constructor
 * checks the incoming handle and keeps a global reference to the object's runtime class. On first
 * use, each method looks up its JNI method ID on that class and caches it. Outbound calls turn
 * managed strings and arrays into temporary Java values, call through JNI, wrap the returned
 * editor and release the temporaries. The static n_ methods do the reverse for inbound calls, the
 * Get...Handler methods build and cache the delegates that route to them, and Dispose releases the
 * class reference.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Salesforce.Marketingcloud.Registration
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.salesforce.marketingcloud.registration']/interface[@name='RegistrationManager.Editor']"
	[global::Android.Runtime.Register ("com/salesforce/marketingcloud/registration/RegistrationManager$Editor", DoNotGenerateAcw=true)]
	internal class IRegistrationManagerEditorInvoker : global::Java.Lang.Object, global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor {
	
		/// <summary>
		/// Handle of the Java Editor interface class itself, read from _members. Validate tests
		/// incoming objects against it, whereas class_ref holds the object's concrete class.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
	
		/// <summary>
		/// Global reference to the wrapped object's runtime class, created in the constructor and
		/// released in Dispose. Every method ID below is looked up on it, so it must stay valid for
		/// as long as any method can be called.
		/// </summary>
		IntPtr class_ref;
	
		/// <summary>
		/// Returns the managed peer for a JNI handle; transfer decides whether the wrapper takes
		/// over the passed reference or leaves it with the caller.
		/// </summary>
		public static Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (handle, transfer);
		}
	
		/// <summary>
		/// Runs as the base-constructor argument, so a handle that is not an instance of the Editor
		/// interface is rejected before any of this wrapper's state is set up. A matching handle is
		/// returned unchanged.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// The exception message names both the object's actual Java class and the expected
			// interface, so a wrong handle type shows up plainly in the error.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.salesforce.marketingcloud.registration.RegistrationManager.Editor"));
			return handle;
		}
	
		/// <summary>
		/// Releases the class reference first, then lets the base type release the wrapped object
		/// itself.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// The zero check together with the reset below makes a second Dispose call a no-op for
			// class_ref, instead of deleting the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}
	
		/// <summary>
		/// Validate runs first through the base-constructor argument; only after that is the
		/// object's class captured.
		/// </summary>
		public IRegistrationManagerEditorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference that is valid only in the current JNI frame.
			// It is promoted to a global reference so later calls from other frames can use it,
			// and the local copy is then deleted.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}
	
		/// <summary>
		/// Binds the Java type name to this managed type. java_class_ref, JniPeerMembers and
		/// ThresholdType all read from this single static instance.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/salesforce/marketingcloud/registration/RegistrationManager$Editor", typeof (IRegistrationManagerEditorInvoker));
	
		/// <summary>
		/// Hands the shared _members table to the Java.Lang.Object base type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
	
		/// <summary>
		/// Reports the object's concrete class, captured in the constructor, as the threshold class
		/// used by the base type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
	
		/// <summary>
		/// Reports the managed type registered in _members, which is this invoker type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
	
		/// <summary>
		/// Delegate used when Java calls addTag on a managed implementation. The handler below
		/// builds it once, and this static field keeps it reachable afterwards.
		/// </summary>
		static Delegate? cb_addTag_Ljava_lang_String_;
		/// <summary>
		/// Cached JNI method ID for addTag, where zero means it has not been looked up yet. It is
		/// stored per instance because it is resolved against this object's own class_ref.
		/// </summary>
		IntPtr id_addTag_Ljava_lang_String_;
		/// <summary>
		/// Creates the wrapped delegate on the first request and returns that same delegate on
		/// later requests. Its shape takes the JNI environment, the receiver and one object
		/// reference and returns an object reference, which matches n_AddTag.
		/// </summary>
		static Delegate GetAddTag_Ljava_lang_String_Handler ()
		{
			if (cb_addTag_Ljava_lang_String_ is null)
				cb_addTag_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_AddTag_Ljava_lang_String_);
			return cb_addTag_Ljava_lang_String_;
		}
	
		/// <summary>
		/// Entry point when Java calls addTag on an object whose implementation is managed. It
		/// finds the managed peer, converts the Java string, calls AddTag and returns the resulting
		/// editor as a new local reference.
		/// </summary>
		static IntPtr n_AddTag_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because the receiver and argument references belong to the
			// Java caller and must not be freed here. The peer lookup result is treated as
			// non-null.
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle makes a fresh local reference for Java to receive, separate from
			// whatever reference the managed result already holds.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.AddTag (p0));
			return __ret;
		}
	
		/// <summary>
		/// Calls addTag on the wrapped Java object and returns the editor it gives back, wrapped as
		/// a managed peer, so edits can be chained before Commit.
		/// </summary>
		public unsafe global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor? AddTag (string? p0)
		{
			// The lookup happens only on the first call for this instance; later calls reuse the
			// stored ID.
			if (id_addTag_Ljava_lang_String_ == IntPtr.Zero)
				id_addTag_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "addTag", "(Ljava/lang/String;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;");
			// Turns the managed string into a new Java string local reference, which must stay
			// alive until CallObjectMethod returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			// TransferLocalRef hands the returned local reference to the new wrapper, which then
			// owns it, so no separate delete is needed for the result.
			var __rm = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (JNIEnv.CallObjectMethod (Handle, id_addTag_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			// Deleted only after the call has returned, so the argument stays valid for the whole
			// Java call.
			JNIEnv.DeleteLocalRef (native_p0);
			return __rm;
		}
	
		/// <summary>
		/// The delegate and method ID for addTags(Iterable) follow the same build-once and
		/// look-up-once pattern as addTag.
		/// </summary>
		static Delegate? cb_addTags_Ljava_lang_Iterable_;
		IntPtr id_addTags_Ljava_lang_Iterable_;
		static Delegate GetAddTags_Ljava_lang_Iterable_Handler ()
		{
			if (cb_addTags_Ljava_lang_Iterable_ is null)
				cb_addTags_Ljava_lang_Iterable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_AddTags_Ljava_lang_Iterable_);
			return cb_addTags_Ljava_lang_Iterable_;
		}
	
		/// <summary>
		/// Inbound addTags(Iterable). It wraps the Java iterable in its managed peer without taking
		/// ownership, calls the managed AddTags, and returns the editor as a local reference.
		/// </summary>
		static IntPtr n_AddTags_Ljava_lang_Iterable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.IIterable? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IIterable> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.AddTags (p0));
			return __ret;
		}
	
		/// <summary>
		/// Passes the iterable's existing handle straight through. Unlike the string overloads, no
		/// temporary reference is created here, so nothing has to be deleted afterwards.
		/// </summary>
		public unsafe global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor? AddTags (global::Java.Lang.IIterable? p0)
		{
			if (id_addTags_Ljava_lang_Iterable_ == IntPtr.Zero)
				id_addTags_Ljava_lang_Iterable_ = JNIEnv.GetMethodID (class_ref, "addTags", "(Ljava/lang/Iterable;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;");
			JValue* __args = stackalloc JValue [1];
			// A null iterable is sent as a zero handle, which Java receives as null. A non-null p0
			// must be a Java.Lang.Object, otherwise the cast throws InvalidCastException.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (JNIEnv.CallObjectMethod  (Handle, id_addTags_Ljava_lang_Iterable_, __args), JniHandleOwnership.TransferLocalRef);
			return __rm;
		}
	
		/// <summary>
		/// State for the String[] overload of addTags. It uses its own ID because the JNI signature
		/// differs from the Iterable overload.
		/// </summary>
		static Delegate? cb_addTags_arrayLjava_lang_String_;
		IntPtr id_addTags_arrayLjava_lang_String_;
		static Delegate GetAddTags_arrayLjava_lang_String_Handler ()
		{
			if (cb_addTags_arrayLjava_lang_String_ is null)
				cb_addTags_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_AddTags_arrayLjava_lang_String_);
			return cb_addTags_arrayLjava_lang_String_;
		}
	
		/// <summary>
		/// Inbound addTags(String[]). It copies the Java array into a new managed string array and
		/// calls the managed AddTags. It then writes the managed elements back into the Java array,
		/// so the Java caller sees any element changes made by the managed code.
		/// </summary>
		static IntPtr n_AddTags_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string[]? p0 = (string[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.AddTags (p0));
			// Skipped when Java passed null, because there is then no array to write back to.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
	
		/// <summary>
		/// Because of params, AddTags("a", "b") arrives here as a two-element array, which is
		/// copied into a new Java String array for the call.
		/// </summary>
		public unsafe global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor? AddTags (params string?[]? p0)
		{
			if (id_addTags_arrayLjava_lang_String_ == IntPtr.Zero)
				id_addTags_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "addTags", "([Ljava/lang/String;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;");
			// Creates a Java array as a local reference, filled from the elements of p0.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			var __rm = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (JNIEnv.CallObjectMethod (Handle, id_addTags_arrayLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			// After the call, the Java array's elements are copied back into p0 and the temporary
			// array is deleted. Both steps happen only when p0 was non-null.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			return __rm;
		}
	
		/// <summary>
		/// The clearAttribute members repeat the addTag pattern of one string argument in and an
		/// editor out.
		/// </summary>
		static Delegate? cb_clearAttribute_Ljava_lang_String_;
		IntPtr id_clearAttribute_Ljava_lang_String_;
		static Delegate GetClearAttribute_Ljava_lang_String_Handler ()
		{
			if (cb_clearAttribute_Ljava_lang_String_ is null)
				cb_clearAttribute_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ClearAttribute_Ljava_lang_String_);
			return cb_clearAttribute_Ljava_lang_String_;
		}
	
		static IntPtr n_ClearAttribute_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ClearAttribute (p0));
			return __ret;
		}
	
		/// <summary>
		/// The attribute name becomes a temporary Java string that is deleted after clearAttribute
		/// returns and after the result has been wrapped.
		/// </summary>
		public unsafe global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor? ClearAttribute (string? p0)
		{
			if (id_clearAttribute_Ljava_lang_String_ == IntPtr.Zero)
				id_clearAttribute_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "clearAttribute", "(Ljava/lang/String;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			var __rm = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (JNIEnv.CallObjectMethod (Handle, id_clearAttribute_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __rm;
		}
	
		/// <summary>
		/// The clearAttributes(Iterable) members follow the same handle-passing pattern as
		/// addTags(Iterable).
		/// </summary>
		static Delegate? cb_clearAttributes_Ljava_lang_Iterable_;
		IntPtr id_clearAttributes_Ljava_lang_Iterable_;
		static Delegate GetClearAttributes_Ljava_lang_Iterable_Handler ()
		{
			if (cb_clearAttributes_Ljava_lang_Iterable_ is null)
				cb_clearAttributes_Ljava_lang_Iterable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ClearAttributes_Ljava_lang_Iterable_);
			return cb_clearAttributes_Ljava_lang_Iterable_;
		}
	
		static IntPtr n_ClearAttributes_Ljava_lang_Iterable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.IIterable? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IIterable> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ClearAttributes (p0));
			return __ret;
		}
	
		/// <summary>
		/// As with AddTags(IIterable), the iterable's own handle is passed, so there is nothing to
		/// release after the call.
		/// </summary>
		public unsafe global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor? ClearAttributes (global::Java.Lang.IIterable? p0)
		{
			if (id_clearAttributes_Ljava_lang_Iterable_ == IntPtr.Zero)
				id_clearAttributes_Ljava_lang_Iterable_ = JNIEnv.GetMethodID (class_ref, "clearAttributes", "(Ljava/lang/Iterable;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (JNIEnv.CallObjectMethod  (Handle, id_clearAttributes_Ljava_lang_Iterable_, __args), JniHandleOwnership.TransferLocalRef);
			return __rm;
		}
	
		/// <summary>
		/// State for the String[] overload of clearAttributes, which is kept apart from the
		/// Iterable overload by its own signature.
		/// </summary>
		static Delegate? cb_clearAttributes_arrayLjava_lang_String_;
		IntPtr id_clearAttributes_arrayLjava_lang_String_;
		static Delegate GetClearAttributes_arrayLjava_lang_String_Handler ()
		{
			if (cb_clearAttributes_arrayLjava_lang_String_ is null)
				cb_clearAttributes_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ClearAttributes_arrayLjava_lang_String_);
			return cb_clearAttributes_arrayLjava_lang_String_;
		}
	
		/// <summary>
		/// Copies the Java array in, calls the managed method, then copies the managed elements
		/// back out to the Java array.
		/// </summary>
		static IntPtr n_ClearAttributes_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string[]? p0 = (string[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ClearAttributes (p0));
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
	
		/// <summary>
		/// Same array round trip as AddTags(string[]): the elements are copied to Java, the Java
		/// method is called, the elements are copied back, and the temporary array is freed when p0
		/// is non-null.
		/// </summary>
		public unsafe global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor? ClearAttributes (params string?[]? p0)
		{
			if (id_clearAttributes_arrayLjava_lang_String_ == IntPtr.Zero)
				id_clearAttributes_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "clearAttributes", "([Ljava/lang/String;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;");
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			var __rm = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (JNIEnv.CallObjectMethod (Handle, id_clearAttributes_arrayLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			return __rm;
		}
	
		/// <summary>
		/// clearTags takes no arguments, so its delegate shape carries only the environment and the
		/// receiver.
		/// </summary>
		static Delegate? cb_clearTags;
		IntPtr id_clearTags;
		static Delegate GetClearTagsHandler ()
		{
			if (cb_clearTags is null)
				cb_clearTags = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ClearTags);
			return cb_clearTags;
		}
	
		/// <summary>
		/// Inbound clearTags needs no argument conversion; the managed result is returned as a new
		/// local reference.
		/// </summary>
		static IntPtr n_ClearTags (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.ClearTags ());
		}
	
		/// <summary>
		/// With no arguments there is no argument array and no unsafe context. The method ID uses
		/// the empty-parameter signature, and the returned editor is adopted through
		/// TransferLocalRef.
		/// </summary>
		public global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor? ClearTags ()
		{
			if (id_clearTags == IntPtr.Zero)
				id_clearTags = JNIEnv.GetMethodID (class_ref, "clearTags", "()Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;");
			return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (JNIEnv.CallObjectMethod  (Handle, id_clearTags), JniHandleOwnership.TransferLocalRef);
		}
	
		/// <summary>
		/// The commit delegate returns a boolean instead of an object reference.
		/// </summary>
		static Delegate? cb_commit;
		IntPtr id_commit;
		static Delegate GetCommitHandler ()
		{
			if (cb_commit is null)
				cb_commit = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_Commit);
			return cb_commit;
		}
	
		/// <summary>
		/// Inbound commit returns the managed Commit result directly, since a bool needs no JNI
		/// handle conversion.
		/// </summary>
		static bool n_Commit (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Commit ();
		}
	
		/// <summary>
		/// Calls Java commit with the "()Z" signature and returns its boolean result. Nothing is
		/// allocated, so nothing needs to be released.
		/// </summary>
		public bool Commit ()
		{
			if (id_commit == IntPtr.Zero)
				id_commit = JNIEnv.GetMethodID (class_ref, "commit", "()Z");
			return JNIEnv.CallBooleanMethod (Handle, id_commit);
		}
	
		/// <summary>
		/// The removeTag members repeat the single-string pattern used by addTag.
		/// </summary>
		static Delegate? cb_removeTag_Ljava_lang_String_;
		IntPtr id_removeTag_Ljava_lang_String_;
		static Delegate GetRemoveTag_Ljava_lang_String_Handler ()
		{
			if (cb_removeTag_Ljava_lang_String_ is null)
				cb_removeTag_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_RemoveTag_Ljava_lang_String_);
			return cb_removeTag_Ljava_lang_String_;
		}
	
		static IntPtr n_RemoveTag_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.RemoveTag (p0));
			return __ret;
		}
	
		/// <summary>
		/// Same marshalling as AddTag: a temporary Java string is passed, the returned editor is
		/// wrapped, and then the string reference is deleted.
		/// </summary>
		public unsafe global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor? RemoveTag (string? p0)
		{
			if (id_removeTag_Ljava_lang_String_ == IntPtr.Zero)
				id_removeTag_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "removeTag", "(Ljava/lang/String;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			var __rm = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (JNIEnv.CallObjectMethod (Handle, id_removeTag_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __rm;
		}
	
		/// <summary>
		/// The removeTags(Iterable) members pass the iterable's handle directly, as
		/// addTags(Iterable) does.
		/// </summary>
		static Delegate? cb_removeTags_Ljava_lang_Iterable_;
		IntPtr id_removeTags_Ljava_lang_Iterable_;
		static Delegate GetRemoveTags_Ljava_lang_Iterable_Handler ()
		{
			if (cb_removeTags_Ljava_lang_Iterable_ is null)
				cb_removeTags_Ljava_lang_Iterable_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_RemoveTags_Ljava_lang_Iterable_);
			return cb_removeTags_Ljava_lang_Iterable_;
		}
	
		static IntPtr n_RemoveTags_Ljava_lang_Iterable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.IIterable? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.IIterable> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.RemoveTags (p0));
			return __ret;
		}
	
		/// <summary>
		/// The handle of p0 is borrowed, not copied, so the caller keeps ownership of the iterable.
		/// </summary>
		public unsafe global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor? RemoveTags (global::Java.Lang.IIterable? p0)
		{
			if (id_removeTags_Ljava_lang_Iterable_ == IntPtr.Zero)
				id_removeTags_Ljava_lang_Iterable_ = JNIEnv.GetMethodID (class_ref, "removeTags", "(Ljava/lang/Iterable;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (JNIEnv.CallObjectMethod  (Handle, id_removeTags_Ljava_lang_Iterable_, __args), JniHandleOwnership.TransferLocalRef);
			return __rm;
		}
	
		/// <summary>
		/// State for the String[] overload of removeTags.
		/// </summary>
		static Delegate? cb_removeTags_arrayLjava_lang_String_;
		IntPtr id_removeTags_arrayLjava_lang_String_;
		static Delegate GetRemoveTags_arrayLjava_lang_String_Handler ()
		{
			if (cb_removeTags_arrayLjava_lang_String_ is null)
				cb_removeTags_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_RemoveTags_arrayLjava_lang_String_);
			return cb_removeTags_arrayLjava_lang_String_;
		}
	
		/// <summary>
		/// The array is copied in before the managed call and its elements are copied back
		/// afterwards, so the Java array matches the managed one when control returns to Java.
		/// </summary>
		static IntPtr n_RemoveTags_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string[]? p0 = (string[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (string));
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.RemoveTags (p0));
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
	
		/// <summary>
		/// Array round trip as in AddTags(string[]); a null p0 skips both the copy-back and the
		/// delete.
		/// </summary>
		public unsafe global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor? RemoveTags (params string?[]? p0)
		{
			if (id_removeTags_arrayLjava_lang_String_ == IntPtr.Zero)
				id_removeTags_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "removeTags", "([Ljava/lang/String;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;");
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			var __rm = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (JNIEnv.CallObjectMethod (Handle, id_removeTags_arrayLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			return __rm;
		}
	
		/// <summary>
		/// setAttribute takes two Java strings, so its delegate shape has two reference arguments.
		/// </summary>
		static Delegate? cb_setAttribute_Ljava_lang_String_Ljava_lang_String_;
		IntPtr id_setAttribute_Ljava_lang_String_Ljava_lang_String_;
		static Delegate GetSetAttribute_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_setAttribute_Ljava_lang_String_Ljava_lang_String_ is null)
				cb_setAttribute_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_SetAttribute_Ljava_lang_String_Ljava_lang_String_);
			return cb_setAttribute_Ljava_lang_String_Ljava_lang_String_;
		}
	
		/// <summary>
		/// Both Java strings are converted separately, in parameter order, before the managed
		/// SetAttribute is called.
		/// </summary>
		static IntPtr n_SetAttribute_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetAttribute (p0, p1));
			return __ret;
		}
	
		/// <summary>
		/// Creates two temporary Java strings. p0 goes in the first argument slot and p1 in the
		/// second, which matches the order of the two String parameters in the signature.
		/// </summary>
		public unsafe global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor? SetAttribute (string? p0, string? p1)
		{
			if (id_setAttribute_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_setAttribute_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setAttribute", "(Ljava/lang/String;Ljava/lang/String;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			var __rm = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (JNIEnv.CallObjectMethod (Handle, id_setAttribute_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			// Both local references are released only after the result has been wrapped, once for
			// each string that was created.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			return __rm;
		}
	
		/// <summary>
		/// The setContactKey members follow the single-string pattern.
		/// </summary>
		static Delegate? cb_setContactKey_Ljava_lang_String_;
		IntPtr id_setContactKey_Ljava_lang_String_;
		static Delegate GetSetContactKey_Ljava_lang_String_Handler ()
		{
			if (cb_setContactKey_Ljava_lang_String_ is null)
				cb_setContactKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetContactKey_Ljava_lang_String_);
			return cb_setContactKey_Ljava_lang_String_;
		}
	
		static IntPtr n_SetContactKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetContactKey (p0));
			return __ret;
		}
	
		/// <summary>
		/// The key is passed as a temporary Java string and deleted once the call returns.
		/// </summary>
		public unsafe global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor? SetContactKey (string? p0)
		{
			if (id_setContactKey_Ljava_lang_String_ == IntPtr.Zero)
				id_setContactKey_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setContactKey", "(Ljava/lang/String;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			var __rm = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (JNIEnv.CallObjectMethod (Handle, id_setContactKey_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __rm;
		}
	
		/// <summary>
		/// The setSignedString members follow the single-string pattern.
		/// </summary>
		static Delegate? cb_setSignedString_Ljava_lang_String_;
		IntPtr id_setSignedString_Ljava_lang_String_;
		static Delegate GetSetSignedString_Ljava_lang_String_Handler ()
		{
			if (cb_setSignedString_Ljava_lang_String_ is null)
				cb_setSignedString_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetSignedString_Ljava_lang_String_);
			return cb_setSignedString_Ljava_lang_String_;
		}
	
		static IntPtr n_SetSignedString_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetSignedString (p0));
			return __ret;
		}
	
		/// <summary>
		/// The value is passed as a temporary Java string, and the returned editor is adopted
		/// through TransferLocalRef before that string is deleted.
		/// </summary>
		public unsafe global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor? SetSignedString (string? p0)
		{
			if (id_setSignedString_Ljava_lang_String_ == IntPtr.Zero)
				id_setSignedString_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setSignedString", "(Ljava/lang/String;)Lcom/salesforce/marketingcloud/registration/RegistrationManager$Editor;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			var __rm = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Registration.IRegistrationManagerEditor> (JNIEnv.CallObjectMethod (Handle, id_setSignedString_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __rm;
		}
	
	}
}
