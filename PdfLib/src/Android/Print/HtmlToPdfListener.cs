/*
 * Wraps a Java listener class so that managed code can call its two callbacks and also override
 * them. When Java calls a callback, it enters a registered static n_ method, which finds the
 * managed peer and runs the virtual method. The virtual methods call the Java implementation
 * through the shared _members table. The parameterless constructor creates the Java instance
 * unless a handle is already attached.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Android.Print {
	[Register ("android/print/HtmlToPdfListener", DoNotGenerateAcw=true)]
	public class HtmlToPdfListener : Java.Lang.Object {
		/// <summary>
		/// One peer-member table per class, keyed by the Java class name. class_ref, the threshold
		/// properties and every method call below resolve through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("android/print/HtmlToPdfListener", typeof (HtmlToPdfListener));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; transfer says whether
		/// this wrapper takes over the given reference.
		/// </summary>
		protected HtmlToPdfListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
		static Delegate cb_onConversionFailed;
		static Delegate cb_onConversionFinished_Ljava_lang_String_;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='android.print']/class[@name='HtmlToPdfListener']/constructor[@name='HtmlToPdfListener' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe HtmlToPdfListener () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set, so the Java object exists and a second one must not be
			// created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference native__p0 = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// StartCreateInstance, SetHandle and FinishCreateInstance must run in this order.
				// TransferLocalRef hands the new local reference to this wrapper, and
				// FinishCreateInstance needs the handle already set.
				SetHandle (native__p0.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static Delegate GetOnConversionFailedHandler ()
		{
			// The delegate is built once and cached in the static field. The Register attribute on
			// OnConversionFailed names this method, so the runtime uses it to bind the Java native
			// callback.
			if (cb_onConversionFailed == null)
				cb_onConversionFailed = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr> (n_OnConversionFailed));
			return cb_onConversionFailed;
		}

		static void n_OnConversionFailed (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the JNI reference belongs to the calling Java frame
			// and must not be released here.
			var __this = global::Java.Lang.Object.GetObject<HtmlToPdfListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnConversionFailed ();
		}

		[Register ("onConversionFailed", "()V", "GetOnConversionFailedHandler")]
		public virtual unsafe void OnConversionFailed ()
		{
			const string __id = "onConversionFailed.()V";
			try {
				// The id pairs the Java method name with its JNI signature. Since the method takes
				// no arguments, the argument pointer is null.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate GetOnConversionFinished_Ljava_lang_String_Handler ()
		{
			if (cb_onConversionFinished_Ljava_lang_String_ == null)
				cb_onConversionFinished_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr> (n_OnConversionFinished_Ljava_lang_String_));
			return cb_onConversionFinished_Ljava_lang_String_;
		}

		static void n_OnConversionFinished_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pdfOutput)
		{
			var __this = global::Java.Lang.Object.GetObject<HtmlToPdfListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string pdfOutput = JNIEnv.GetString (native_pdfOutput, JniHandleOwnership.DoNotTransfer);
			__this.OnConversionFinished (pdfOutput);
		}

		[Register ("onConversionFinished", "(Ljava/lang/String;)V", "GetOnConversionFinished_Ljava_lang_String_Handler")]
		public virtual unsafe void OnConversionFinished (string pdfOutput)
		{
			const string __id = "onConversionFinished.(Ljava/lang/String;)V";
			// This creates a Java string as a local reference, which the finally block deletes
			// even if the call throws.
			IntPtr native_pdfOutput = JNIEnv.NewString (pdfOutput);
			try {
				// A one-slot argument array on the stack, valid only for this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_pdfOutput);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_pdfOutput);
			}
		}
	}
}
