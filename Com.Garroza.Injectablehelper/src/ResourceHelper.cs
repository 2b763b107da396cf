/*
 * Lets managed code call a Java helper's getDrawableResourceByAssetName, which takes a name and a
 * fallback int and returns an int. It also lets a managed subclass override that method so Java
 * calls reach the override. The outward call turns the name into a temporary Java string and frees
 * it afterward. Inward calls come through a cached delegate and the static n_ method. The class
 * extends InjectableHelper and uses the same peer construction and member-table scheme as the
 * other wrappers here.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Garroza.Injectablehelper {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garroza.injectablehelper']/class[@name='ResourceHelper']"
	[global::Android.Runtime.Register ("com/garroza/injectablehelper/ResourceHelper", DoNotGenerateAcw=true)]
	public partial class ResourceHelper : global::Com.Garroza.Injectablehelper.InjectableHelper {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper']/class[@name='ResourceHelper']/method[@name='getDrawableResourceByAssetName' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("getDrawableResourceByAssetName", "(Ljava/lang/String;I)I", "GetGetDrawableResourceByAssetName_Ljava_lang_String_IHandler")]
		public virtual unsafe int GetDrawableResourceByAssetName (string? name, int defaultId)
		{
			// Method name plus JNI signature: a String and an int in, an int out.
			const string __id = "getDrawableResourceByAssetName.(Ljava/lang/String;I)I";
			// Creates a Java string local reference from name. The finally block deletes it even
			// if the Java call throws, so repeated calls do not pile up local references.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_name);
				// defaultId is sent as a plain JNI int with no conversion.
				__args [1] = new JniArgumentValue (defaultId);
				// The Java int comes back unchanged as the result.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <summary>
		/// Bridge delegate cache, filled on the first call to the handler below and reused after
		/// that.
		/// </summary>
		static Delegate cb_getDrawableResourceByAssetName_Ljava_lang_String_I;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on GetDrawableResourceByAssetName and used when a
		/// managed subclass's override is bound for Java callers.
		/// </summary>
		static Delegate GetGetDrawableResourceByAssetName_Ljava_lang_String_IHandler ()
		{
			if (cb_getDrawableResourceByAssetName_Ljava_lang_String_I == null)
				cb_getDrawableResourceByAssetName_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_I) n_GetDrawableResourceByAssetName_Ljava_lang_String_I);
			return cb_getDrawableResourceByAssetName_Ljava_lang_String_I;
		}

		/// <summary>
		/// Inward entry point. It reads the Java string with DoNotTransfer because that reference
		/// belongs to the Java caller, calls the virtual managed method, and returns the int
		/// directly.
		/// </summary>
		static int n_GetDrawableResourceByAssetName_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_name, int defaultId)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.ResourceHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var name = Android.Runtime.JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer)!;
			int __ret = __this.GetDrawableResourceByAssetName (name, defaultId);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garroza.injectablehelper']/class[@name='ResourceHelper']/constructor[@name='ResourceHelper' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ResourceHelper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When the peer already has a Java object, no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() chooses the Java class to instantiate, so a managed subclass gets its
				// own Java counterpart.
				var __ret = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Set before FinishCreateInstance, which runs the Java constructor on this handle.
				SetHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Table for the ResourceHelper Java class, used to look up getDrawableResourceByAssetName
		/// by its key.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garroza/injectablehelper/ResourceHelper", typeof (ResourceHelper));

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Conditionally suppressed when trimming is enabled.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Conditionally suppressed when trimming is enabled.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Conditionally suppressed when trimming is enabled.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an already existing Java ResourceHelper with the given ownership of its reference.
		/// </summary>
		protected ResourceHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
