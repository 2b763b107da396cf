/*
 * Forwards calls to the Java class android/print/HtmlToPdf. It offers static entry points that
 * take HTML text, a URL or a WebView together with an HtmlToPdfListener, plus per-instance setters
 * for DPI, margins, media size, listener and output file and folder. In the managed-to-Java
 * direction, each wrapper packs its arguments into a stack array of JNI values and invokes the
 * Java method named by its id string through the shared _members table. In the other direction,
 * each virtual instance method has a static n_ entry point that Java reaches through a cached
 * delegate; it finds the managed peer and calls the virtual method, so a managed subclass can
 * override it. The managed class holds no state of its own beyond the Java handle, so every
 * setting lives on the Java object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Android.Print
{
	[global::Android.Runtime.RegisterAttribute ("android/print/HtmlToPdf", DoNotGenerateAcw=true)]
	public class HtmlToPdf : global::Java.Lang.Object {

		[global::Android.Runtime.RegisterAttribute ("TAG")]
		public static string Tag {
			get {
				// Reads the Java static String field on every access. TransferLocalRef makes
				// GetString release the local reference once the text has been copied into a
				// managed string.
				return Android.Runtime.JNIEnv.GetString(_members.StaticFields.GetObjectValue("TAG.Ljava/lang/String;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// One JniPeerMembers object serves the whole class. It caches the JNI class and the method
		/// and field ids resolved from the id strings below, and every instance and static call
		/// shares it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("android/print/HtmlToPdf", typeof (HtmlToPdf));

		internal static IntPtr class_ref {
			get {
				// This is the Java class handle taken from the cached peer type, the same value
				// that ThresholdClass returns.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			// ThresholdClass and ThresholdType report the Java class and the managed type that
			// this wrapper binds, both read from _members.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. The transfer argument says whether the wrapper
		/// takes over the passed reference or leaves it with the caller.
		/// </summary>
		protected HtmlToPdf (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe HtmlToPdf (global::Android.Content.Context context)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Landroid/content/Context;)V";

			// A nonzero handle here means the peer is being bound to a Java object that was
			// created from the Java side, so no second object is made.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// There is one JNI argument slot per Java parameter. A null context is sent as a
				// zero handle, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Creation takes two steps around SetHandle: StartCreateInstance makes the Java
				// object for the runtime type, which for a managed subclass is that subclass's
				// Java class; SetHandle binds the returned reference to this wrapper;
				// FinishCreateInstance then completes construction with the same arguments.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// KeepAlive keeps the managed context wrapper reachable until the JNI calls
				// return, so its finalizer cannot release the handle that __args still carries.
				global::System.GC.KeepAlive (context);
			}
		}

		[Register (".ctor", "(Landroid/webkit/WebView;)V", "")]
		public unsafe HtmlToPdf (global::Android.Webkit.WebView webView)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// This follows the same two-step creation as the Context constructor, with the WebView
			// handle as the only argument.
			const string __id = "(Landroid/webkit/WebView;)V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((webView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) webView).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (webView);
			}
		}

		/// <summary>
		/// Holds the Java-to-managed bridge delegate, built on first request and then reused.
		/// </summary>
		static Delegate cb_doHtmlToPdf;

		/// <summary>
		/// The Register attribute on DoHtmlToPdf names this method; the runtime asks it for the
		/// delegate when a managed subclass needs Java calls to doHtmlToPdf routed to managed code.
		/// </summary>
		static Delegate GetDoHtmlToPdfHandler ()
		{
			if (cb_doHtmlToPdf == null)
				cb_doHtmlToPdf = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DoHtmlToPdf);
			return cb_doHtmlToPdf;
		}

		static void n_DoHtmlToPdf (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer applies because the reference belongs to the Java caller for this
			// call. GetObject finds or creates the managed peer, and the virtual call then reaches
			// any override.
			var __this = global::Java.Lang.Object.GetObject<global::Android.Print.HtmlToPdf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DoHtmlToPdf ();
		}

		[Register ("doHtmlToPdf", "()V", "GetDoHtmlToPdfHandler")]
		public virtual unsafe void DoHtmlToPdf ()
		{
			// The id pairs the Java method name with its signature: ()V means no arguments and a
			// void return.
			const string __id = "doHtmlToPdf.()V";
			try {
				// InvokeVirtualVoidMethod compares the runtime type with HtmlToPdf. For HtmlToPdf
				// itself it makes a virtual Java call; for a managed subclass it makes a
				// nonvirtual call, so an override that calls base reaches the Java method instead
				// of re-entering itself.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		[Register ("fromHTMLDocument", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Landroid/print/HtmlToPdfListener;)V", "")]
		public static unsafe void FromHTMLDocument (global::Android.Content.Context context, string baseUrl, string htmlDocument, global::Android.Print.HtmlToPdfListener listener)
		{
			// The four-parameter signature in this id separates the static overload from the
			// two-string instance FromHTMLDocument, which has the same Java name.
			const string __id = "fromHTMLDocument.(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Landroid/print/HtmlToPdfListener;)V";
			// NewString creates JNI local references. The finally deletes both even when the call
			// throws, because local references pile up until the thread returns to Java.
			IntPtr native_baseUrl = JNIEnv.NewString (baseUrl);
			IntPtr native_htmlDocument = JNIEnv.NewString (htmlDocument);
			try {
				// The slots follow the Java parameter order: 0 context, 1 baseUrl, 2 htmlDocument,
				// 3 listener.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_baseUrl);
				__args [2] = new JniArgumentValue (native_htmlDocument);
				// The listener's Handle is read directly, and a null listener is sent as a zero
				// handle.
				__args [3] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : listener.Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_baseUrl);
				JNIEnv.DeleteLocalRef (native_htmlDocument);
				// Only wrapper objects need KeepAlive; the two strings are handled by
				// DeleteLocalRef above.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// This is the cached bridge delegate for the instance FromHTMLDocument. The suffix encodes
		/// its two String parameters so it does not clash with the static overload.
		/// </summary>
		static Delegate cb_fromHTMLDocument_Ljava_lang_String_Ljava_lang_String_;

		static Delegate GetFromHTMLDocument_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_fromHTMLDocument_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_fromHTMLDocument_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_FromHTMLDocument_Ljava_lang_String_Ljava_lang_String_);
			return cb_fromHTMLDocument_Ljava_lang_String_Ljava_lang_String_;
		}

		static void n_FromHTMLDocument_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_baseUrl, IntPtr native_htmlDocument)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Android.Print.HtmlToPdf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Both strings are copied into managed text with DoNotTransfer, which leaves the
			// caller's references for Java to release.
			var baseUrl = JNIEnv.GetString (native_baseUrl, JniHandleOwnership.DoNotTransfer);
			var htmlDocument = JNIEnv.GetString (native_htmlDocument, JniHandleOwnership.DoNotTransfer);
			__this.FromHTMLDocument (baseUrl, htmlDocument);
		}

		[Register ("fromHTMLDocument", "(Ljava/lang/String;Ljava/lang/String;)V", "GetFromHTMLDocument_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void FromHTMLDocument (string baseUrl, string htmlDocument)
		{
			const string __id = "fromHTMLDocument.(Ljava/lang/String;Ljava/lang/String;)V";
			// Uses the same local-reference handling as the static overload, but with two slots
			// (baseUrl, htmlDocument) and no context or listener.
			IntPtr native_baseUrl = JNIEnv.NewString (baseUrl);
			IntPtr native_htmlDocument = JNIEnv.NewString (htmlDocument);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_baseUrl);
				__args [1] = new JniArgumentValue (native_htmlDocument);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_baseUrl);
				JNIEnv.DeleteLocalRef (native_htmlDocument);
			}
		}

		[Register ("fromUrl", "(Landroid/content/Context;Ljava/lang/String;Landroid/print/HtmlToPdfListener;)V", "")]
		public static unsafe void FromUrl (global::Android.Content.Context context, string url, global::Android.Print.HtmlToPdfListener listener)
		{
			const string __id = "fromUrl.(Landroid/content/Context;Ljava/lang/String;Landroid/print/HtmlToPdfListener;)V";
			// This overload has three slots: 0 context, 1 url, 2 listener. The url string is the
			// only local reference this method makes.
			IntPtr native_url = JNIEnv.NewString (url);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_url);
				__args [2] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : listener.Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_url);
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (listener);
			}
		}

		[Register ("fromUrl", "(Landroid/content/Context;Ljava/lang/String;Ljava/io/File;Landroid/print/HtmlToPdfListener;)V", "")]
		public static unsafe void FromUrl (global::Android.Content.Context context, string url, global::Java.IO.File folder, global::Android.Print.HtmlToPdfListener listener)
		{
			// Differs from the three-argument FromUrl only by the Java File in slot 2, which moves
			// the listener to slot 3.
			const string __id = "fromUrl.(Landroid/content/Context;Ljava/lang/String;Ljava/io/File;Landroid/print/HtmlToPdfListener;)V";
			IntPtr native_url = JNIEnv.NewString (url);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue (native_url);
				__args [2] = new JniArgumentValue ((folder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) folder).Handle);
				__args [3] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : listener.Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_url);
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (folder);
				global::System.GC.KeepAlive (listener);
			}
		}

		static Delegate cb_fromUrl_Ljava_lang_String_;

		static Delegate GetFromUrl_Ljava_lang_String_Handler ()
		{
			if (cb_fromUrl_Ljava_lang_String_ == null)
				cb_fromUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_FromUrl_Ljava_lang_String_);
			return cb_fromUrl_Ljava_lang_String_;
		}

		/// <summary>
		/// Java enters here when the instance fromUrl(String) runs on an object whose managed peer
		/// overrides FromUrl. The url is copied without taking over its reference.
		/// </summary>
		static void n_FromUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_url)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Android.Print.HtmlToPdf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var url = JNIEnv.GetString (native_url, JniHandleOwnership.DoNotTransfer);
			__this.FromUrl (url);
		}

		[Register ("fromUrl", "(Ljava/lang/String;)V", "GetFromUrl_Ljava_lang_String_Handler")]
		public virtual unsafe void FromUrl (string url)
		{
			const string __id = "fromUrl.(Ljava/lang/String;)V";
			// The local string reference lives only for this call and is deleted in the finally
			// whether or not the invocation throws.
			IntPtr native_url = JNIEnv.NewString (url);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_url);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_url);
			}
		}

		[Register ("fromWebView", "(Landroid/webkit/WebView;Landroid/print/HtmlToPdfListener;)V", "")]
		public static unsafe void FromWebView (global::Android.Webkit.WebView webView, global::Android.Print.HtmlToPdfListener listener)
		{
			// No strings are involved, so there are no local references to delete; only the two
			// wrappers are kept alive until the call returns.
			const string __id = "fromWebView.(Landroid/webkit/WebView;Landroid/print/HtmlToPdfListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((webView == null) ? IntPtr.Zero : ((global::Java.Lang.Object) webView).Handle);
				__args [1] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : listener.Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (webView);
				global::System.GC.KeepAlive (listener);
			}
		}

		static Delegate cb_setHorizontalDpi_I;

		static Delegate GetSetHorizontalDpi_IHandler ()
		{
			if (cb_setHorizontalDpi_I == null)
				cb_setHorizontalDpi_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetHorizontalDpi_I);
			return cb_setHorizontalDpi_I;
		}

		/// <summary>
		/// The int arrives as a plain JNI int and needs no conversion before it reaches the virtual
		/// setter.
		/// </summary>
		static void n_SetHorizontalDpi_I (IntPtr jnienv, IntPtr native__this, int horizontalDpi)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Android.Print.HtmlToPdf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetHorizontalDpi (horizontalDpi);
		}

		[Register ("setHorizontalDpi", "(I)V", "GetSetHorizontalDpi_IHandler")]
		public virtual unsafe void SetHorizontalDpi (int horizontalDpi)
		{
			const string __id = "setHorizontalDpi.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A primitive int is stored directly in the slot; nothing is allocated, so the
				// finally has no work.
				__args [0] = new JniArgumentValue (horizontalDpi);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_setHtmlToPdfListener_Landroid_print_HtmlToPdfListener_;

		static Delegate GetSetHtmlToPdfListener_Landroid_print_HtmlToPdfListener_Handler ()
		{
			if (cb_setHtmlToPdfListener_Landroid_print_HtmlToPdfListener_ == null)
				cb_setHtmlToPdfListener_Landroid_print_HtmlToPdfListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetHtmlToPdfListener_Landroid_print_HtmlToPdfListener_);
			return cb_setHtmlToPdfListener_Landroid_print_HtmlToPdfListener_;
		}

		static void n_SetHtmlToPdfListener_Landroid_print_HtmlToPdfListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Android.Print.HtmlToPdf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// This GetObject overload takes no jnienv and looks up the listener's managed peer
			// without taking over the Java reference.
			var listener = global::Java.Lang.Object.GetObject<global::Android.Print.HtmlToPdfListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.SetHtmlToPdfListener (listener);
		}

		[Register ("setHtmlToPdfListener", "(Landroid/print/HtmlToPdfListener;)V", "GetSetHtmlToPdfListener_Landroid_print_HtmlToPdfListener_Handler")]
		public virtual unsafe void SetHtmlToPdfListener (global::Android.Print.HtmlToPdfListener listener)
		{
			const string __id = "setHtmlToPdfListener.(Landroid/print/HtmlToPdfListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The listener is passed by handle, and KeepAlive in the finally holds its wrapper
				// until Java has received it.
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : listener.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (listener);
			}
		}

		static Delegate cb_setMargins_Landroid_print_PrintAttributes_Margins_;

		static Delegate GetSetMargins_Landroid_print_PrintAttributes_Margins_Handler ()
		{
			if (cb_setMargins_Landroid_print_PrintAttributes_Margins_ == null)
				cb_setMargins_Landroid_print_PrintAttributes_Margins_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMargins_Landroid_print_PrintAttributes_Margins_);
			return cb_setMargins_Landroid_print_PrintAttributes_Margins_;
		}

		static void n_SetMargins_Landroid_print_PrintAttributes_Margins_ (IntPtr jnienv, IntPtr native__this, IntPtr native_margins)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Android.Print.HtmlToPdf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// In the JNI signature, the $ names the nested Java class PrintAttributes.Margins,
			// which maps to the managed nested type used here.
			var margins = global::Java.Lang.Object.GetObject<global::Android.Print.PrintAttributes.Margins> (native_margins, JniHandleOwnership.DoNotTransfer);
			__this.SetMargins (margins);
		}

		[Register ("setMargins", "(Landroid/print/PrintAttributes$Margins;)V", "GetSetMargins_Landroid_print_PrintAttributes_Margins_Handler")]
		public virtual unsafe void SetMargins (global::Android.Print.PrintAttributes.Margins margins)
		{
			const string __id = "setMargins.(Landroid/print/PrintAttributes$Margins;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast to Java.Lang.Object reaches the Handle of the Margins wrapper; a null
				// margins value is sent as a zero handle.
				__args [0] = new JniArgumentValue ((margins == null) ? IntPtr.Zero : ((global::Java.Lang.Object) margins).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (margins);
			}
		}

		static Delegate cb_setMediaSize_Landroid_print_PrintAttributes_MediaSize_;

		static Delegate GetSetMediaSize_Landroid_print_PrintAttributes_MediaSize_Handler ()
		{
			if (cb_setMediaSize_Landroid_print_PrintAttributes_MediaSize_ == null)
				cb_setMediaSize_Landroid_print_PrintAttributes_MediaSize_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMediaSize_Landroid_print_PrintAttributes_MediaSize_);
			return cb_setMediaSize_Landroid_print_PrintAttributes_MediaSize_;
		}

		static void n_SetMediaSize_Landroid_print_PrintAttributes_MediaSize_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mediaSize)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Android.Print.HtmlToPdf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// MediaSize is the nested Java class PrintAttributes$MediaSize, resolved to its
			// managed peer without ownership transfer.
			var mediaSize = global::Java.Lang.Object.GetObject<global::Android.Print.PrintAttributes.MediaSize> (native_mediaSize, JniHandleOwnership.DoNotTransfer);
			__this.SetMediaSize (mediaSize);
		}

		[Register ("setMediaSize", "(Landroid/print/PrintAttributes$MediaSize;)V", "GetSetMediaSize_Landroid_print_PrintAttributes_MediaSize_Handler")]
		public virtual unsafe void SetMediaSize (global::Android.Print.PrintAttributes.MediaSize mediaSize)
		{
			const string __id = "setMediaSize.(Landroid/print/PrintAttributes$MediaSize;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The mediaSize wrapper is kept alive in the finally so its handle stays valid for
				// the duration of the call.
				__args [0] = new JniArgumentValue ((mediaSize == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mediaSize).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (mediaSize);
			}
		}

		static Delegate cb_setOutputFileName_Ljava_lang_String_;

		static Delegate GetSetOutputFileName_Ljava_lang_String_Handler ()
		{
			if (cb_setOutputFileName_Ljava_lang_String_ == null)
				cb_setOutputFileName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOutputFileName_Ljava_lang_String_);
			return cb_setOutputFileName_Ljava_lang_String_;
		}

		static void n_SetOutputFileName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fileName)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Android.Print.HtmlToPdf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The file name is copied into a managed string before the virtual SetOutputFileName
			// runs, so an override receives ordinary text.
			var fileName = JNIEnv.GetString (native_fileName, JniHandleOwnership.DoNotTransfer);
			__this.SetOutputFileName (fileName);
		}

		[Register ("setOutputFileName", "(Ljava/lang/String;)V", "GetSetOutputFileName_Ljava_lang_String_Handler")]
		public virtual unsafe void SetOutputFileName (string fileName)
		{
			const string __id = "setOutputFileName.(Ljava/lang/String;)V";
			// The managed name becomes a Java String local reference, which is freed in the
			// finally after the call.
			IntPtr native_fileName = JNIEnv.NewString (fileName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_fileName);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_fileName);
			}
		}

		static Delegate cb_setOutputFolder_Ljava_io_File_;

		static Delegate GetSetOutputFolder_Ljava_io_File_Handler ()
		{
			if (cb_setOutputFolder_Ljava_io_File_ == null)
				cb_setOutputFolder_Ljava_io_File_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOutputFolder_Ljava_io_File_);
			return cb_setOutputFolder_Ljava_io_File_;
		}

		static void n_SetOutputFolder_Ljava_io_File_ (IntPtr jnienv, IntPtr native__this, IntPtr native_outputFolder)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Android.Print.HtmlToPdf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The folder's managed Java.IO.File peer is found from the reference passed by Java,
			// and ownership stays with the caller.
			var outputFolder = global::Java.Lang.Object.GetObject<global::Java.IO.File> (native_outputFolder, JniHandleOwnership.DoNotTransfer);
			__this.SetOutputFolder (outputFolder);
		}

		[Register ("setOutputFolder", "(Ljava/io/File;)V", "GetSetOutputFolder_Ljava_io_File_Handler")]
		public virtual unsafe void SetOutputFolder (global::Java.IO.File outputFolder)
		{
			const string __id = "setOutputFolder.(Ljava/io/File;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null folder is sent as a zero handle, and KeepAlive holds the wrapper until
				// the JNI call has returned.
				__args [0] = new JniArgumentValue ((outputFolder == null) ? IntPtr.Zero : ((global::Java.Lang.Object) outputFolder).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (outputFolder);
			}
		}

		static Delegate cb_setVerticalDpi_I;

		static Delegate GetSetVerticalDpi_IHandler ()
		{
			if (cb_setVerticalDpi_I == null)
				cb_setVerticalDpi_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetVerticalDpi_I);
			return cb_setVerticalDpi_I;
		}

		/// <summary>
		/// Mirrors n_SetHorizontalDpi_I: the int passes straight through to the virtual setter.
		/// </summary>
		static void n_SetVerticalDpi_I (IntPtr jnienv, IntPtr native__this, int verticalDpi)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Android.Print.HtmlToPdf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetVerticalDpi (verticalDpi);
		}

		[Register ("setVerticalDpi", "(I)V", "GetSetVerticalDpi_IHandler")]
		public virtual unsafe void SetVerticalDpi (int verticalDpi)
		{
			// The signature (I)V means one Java int parameter and a void return.
			const string __id = "setVerticalDpi.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (verticalDpi);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}
	}
}
