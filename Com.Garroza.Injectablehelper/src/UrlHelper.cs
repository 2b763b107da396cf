/*
 * Exposes a Java helper's isTelephoneUrl check, which takes a string and returns a boolean, to
 * managed code. It also lets managed subclasses override the check for Java callers. The outward
 * path converts the URL into a temporary Java string, calls through `_members` and frees the
 * string. The inward path maps Java's string back to a managed one and calls the virtual method.
 * Construction follows the same pattern as the sibling helpers that also extend InjectableHelper.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Garroza.Injectablehelper {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garroza.injectablehelper']/class[@name='UrlHelper']"
	[global::Android.Runtime.Register ("com/garroza/injectablehelper/UrlHelper", DoNotGenerateAcw=true)]
	public partial class UrlHelper : global::Com.Garroza.Injectablehelper.InjectableHelper {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper']/class[@name='UrlHelper']/method[@name='isTelephoneUrl' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("isTelephoneUrl", "(Ljava/lang/String;)Z", "GetIsTelephoneUrl_Ljava_lang_String_Handler")]
		public virtual unsafe bool IsTelephoneUrl (string? url)
		{
			const string __id = "isTelephoneUrl.(Ljava/lang/String;)Z";
			// A new local reference for the URL; it is deleted in the finally block on both
			// success and failure.
			IntPtr native_url = global::Android.Runtime.JNIEnv.NewString (url);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_url);
				// The JNI boolean result is returned as a C# bool.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_url);
			}
		}

		/// <summary>
		/// Holds the bridge for Java-to-managed isTelephoneUrl calls once it has been created.
		/// </summary>
		static Delegate cb_isTelephoneUrl_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on first request, so later registrations reuse the same instance.
		/// </summary>
		static Delegate GetIsTelephoneUrl_Ljava_lang_String_Handler ()
		{
			if (cb_isTelephoneUrl_Ljava_lang_String_ == null)
				cb_isTelephoneUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_IsTelephoneUrl_Ljava_lang_String_);
			return cb_isTelephoneUrl_Ljava_lang_String_;
		}

		/// <summary>
		/// Java callers of isTelephoneUrl on a managed subclass land here, and the call goes on to
		/// the overriding IsTelephoneUrl.
		/// </summary>
		static bool n_IsTelephoneUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_url)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.UrlHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The null-forgiving operator adds no check: a null Java argument reaches
			// IsTelephoneUrl as null.
			var url = Android.Runtime.JNIEnv.GetString (native_url, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.IsTelephoneUrl (url);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garroza.injectablehelper']/class[@name='UrlHelper']/constructor[@name='UrlHelper' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe UrlHelper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An existing handle means a Java object is already bound, so construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Uses the runtime type, so a managed subclass's Java class is the one created.
				var __ret = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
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
		/// Table that binds the UrlHelper Java class name to this managed type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garroza/injectablehelper/UrlHelper", typeof (UrlHelper));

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
		/// Wraps an existing Java UrlHelper; `transfer` decides who owns the reference.
		/// </summary>
		protected UrlHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
