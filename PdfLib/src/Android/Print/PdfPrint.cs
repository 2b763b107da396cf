/*
 * Binds a Java PDF printing class. The constructor takes PrintAttributes, Print hands over a
 * PrintDocumentAdapter, a File and a file name, and SetPdfPrintListener installs one Java
 * listener. The WriteFinished and Error events put managed handlers on top of that single listener
 * slot. Both share one IPdfPrintListenerImplementor, which is held weakly and installed through
 * SetPdfPrintListener, and removing the last handler sets the listener to null. Calls from Java
 * reach managed code through static n_ methods whose delegates are cached in static fields.
 * IPdfPrintListenerInvoker wraps Java-created listeners so that managed code can call them.
 */
using System;
using System.Runtime.CompilerServices;
// Android (JNI) Interop
using Android.Runtime;
using Android.Print;
using Java.Interop;
namespace Android.Print
{
    [Register("android/print/PdfPrint", DoNotGenerateAcw = true)]
    public class PdfPrint : Java.Lang.Object
    {   
        static Delegate cb_print_Landroid_print_PrintDocumentAdapter_Ljava_io_File_Ljava_lang_String_;
        static Delegate cb_setPdfPrintListener_Landroid_print_PdfPrint_PdfPrintListener_;
        /// <summary>
        /// Both events share this reference to the current implementor, so they feed the same Java
        /// listener. EventHelper reads and replaces it through ref.
        /// </summary>
        WeakReference weak_implementor_SetPdfPrintListener;

        /// <summary>
        /// Peer-member table for this Java class; the class_ref and threshold properties and all
        /// method ids resolve through it.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers("android/print/PdfPrint", typeof(PdfPrint));

        internal static new IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        protected PdfPrint(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Landroid/print/PrintAttributes;)V", "")]
        public unsafe PdfPrint(PrintAttributes printAttributes) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // The constructor's JNI signature, used by both StartCreateInstance and
            // FinishCreateInstance.
            const string __id = "(Landroid/print/PrintAttributes;)V";

            // A handle is already attached, so the Java object exists and must not be created
            // twice.
            if (Handle != IntPtr.Zero)
                return;

            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null printAttributes is passed to Java as a null reference.
                __args[0] = new JniArgumentValue(printAttributes == null ? IntPtr.Zero : printAttributes.Handle);
                JniObjectReference __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
                // The wrapper takes ownership of the local reference. The handle must be set
                // before FinishCreateInstance runs.
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
            }
            finally
            {
                // Keeps printAttributes reachable until the native call has finished with its
                // handle.
                GC.KeepAlive(printAttributes);
            }
        }

        static Delegate GetPrint_Landroid_print_PrintDocumentAdapter_Ljava_io_File_Ljava_lang_String_Handler()
        {
            if (cb_print_Landroid_print_PrintDocumentAdapter_Ljava_io_File_Ljava_lang_String_ == null)
                cb_print_Landroid_print_PrintDocumentAdapter_Ljava_io_File_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>(n_Print_Landroid_print_PrintDocumentAdapter_Ljava_io_File_Ljava_lang_String_));
            return cb_print_Landroid_print_PrintDocumentAdapter_Ljava_io_File_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point for Java calls to print. It wraps each argument in a managed peer, without
        /// taking ownership of the references, and then calls the virtual Print so that a managed
        /// override runs.
        /// </summary>
        static void n_Print_Landroid_print_PrintDocumentAdapter_Ljava_io_File_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_printAdapter, IntPtr native_path, IntPtr native_fileName)
        {
            var __this = Java.Lang.Object.GetObject<PdfPrint>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var printAdapter = Java.Lang.Object.GetObject<PrintDocumentAdapter>(native_printAdapter, JniHandleOwnership.DoNotTransfer);
            var path = Java.Lang.Object.GetObject<Java.IO.File>(native_path, JniHandleOwnership.DoNotTransfer);
            string fileName = JNIEnv.GetString(native_fileName, JniHandleOwnership.DoNotTransfer);
            __this.Print(printAdapter, path, fileName);
        }

        [Register("print", "(Landroid/print/PrintDocumentAdapter;Ljava/io/File;Ljava/lang/String;)V", "GetPrint_Landroid_print_PrintDocumentAdapter_Ljava_io_File_Ljava_lang_String_Handler")]
        public virtual unsafe void Print(PrintDocumentAdapter printAdapter, Java.IO.File path, string fileName)
        {
            const string __id = "print.(Landroid/print/PrintDocumentAdapter;Ljava/io/File;Ljava/lang/String;)V";
            // fileName becomes a new local Java string, which the finally block deletes after the
            // call.
            IntPtr native_fileName = JNIEnv.NewString(fileName);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                // A null adapter or path is passed to Java as a null reference.
                __args[0] = new JniArgumentValue(printAdapter == null ? IntPtr.Zero : printAdapter.Handle);
                __args[1] = new JniArgumentValue(path == null ? IntPtr.Zero : path.Handle);
                __args[2] = new JniArgumentValue(native_fileName);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_fileName);
                // Keeps the managed arguments reachable until after the native call has used their
                // handles.
                GC.KeepAlive(printAdapter);
                GC.KeepAlive(path);
            }
        }

        static Delegate GetSetPdfPrintListener_Landroid_print_PdfPrint_PdfPrintListener_Handler()
        {
            if (cb_setPdfPrintListener_Landroid_print_PdfPrint_PdfPrintListener_ == null)
                cb_setPdfPrintListener_Landroid_print_PdfPrint_PdfPrintListener_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetPdfPrintListener_Landroid_print_PdfPrint_PdfPrintListener_));
            return cb_setPdfPrintListener_Landroid_print_PdfPrint_PdfPrintListener_;
        }

        static void n_SetPdfPrintListener_Landroid_print_PdfPrint_PdfPrintListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
        {
            var __this = Java.Lang.Object.GetObject<PdfPrint>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // If the Java object has no managed peer, the Register attribute on IPdfPrintListener
            // lets the runtime wrap it in IPdfPrintListenerInvoker.
            var listener = Java.Lang.Object.GetObject<PdfPrint.IPdfPrintListener>(native_listener, JniHandleOwnership.DoNotTransfer);
            __this.SetPdfPrintListener(listener);
        }

        [Register("setPdfPrintListener", "(Landroid/print/PdfPrint$PdfPrintListener;)V", "GetSetPdfPrintListener_Landroid_print_PdfPrint_PdfPrintListener_Handler")]
        public virtual unsafe void SetPdfPrintListener(PdfPrint.IPdfPrintListener listener)
        {
            const string __id = "setPdfPrintListener.(Landroid/print/PdfPrint$PdfPrintListener;)V";
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // The listener is cast to Java.Lang.Object to read its Handle, so an
                // implementation that does not derive from Java.Lang.Object throws
                // InvalidCastException here.
                __args[0] = new JniArgumentValue(listener == null ? IntPtr.Zero : ((Java.Lang.Object)listener).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
            finally
            {
                GC.KeepAlive(listener);
            }
        }

        public event EventHandler<WriteFinishedEventArgs> WriteFinished { // Metadata.xml XPath reference: path="/api/package[@name='android.print']/class[@name='PdfPrint']/interface[@name='PdfPrint.PdfPrintListener']/method[@name='onWriteFinished' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            add {
                // Reuses the implementor held in weak_implementor_SetPdfPrintListener if it is
                // still alive. Otherwise it creates one, installs it through SetPdfPrintListener,
                // and then attaches value to OnWriteFinishedHandler.
                global::Java.Interop.EventHelper.AddEventHandler<PdfPrint.IPdfPrintListener, PdfPrint.IPdfPrintListenerImplementor> (
                        ref weak_implementor_SetPdfPrintListener,
                        __CreateIPdfPrintListenerImplementor,
                        __v => SetPdfPrintListener (__v),
                        __h => __h.OnWriteFinishedHandler += value);
            }
            remove {
                // Detaches value. When __IsEmpty reports that both handler fields are empty, the
                // lambda clears the Java listener by passing null.
                global::Java.Interop.EventHelper.RemoveEventHandler<global::Android.Print.PdfPrint.IPdfPrintListener, Android.Print.PdfPrint.IPdfPrintListenerImplementor> (
                        ref weak_implementor_SetPdfPrintListener,
                        Android.Print.PdfPrint.IPdfPrintListenerImplementor.__IsEmpty,
                        __v => SetPdfPrintListener (null),
                        __h => __h.OnWriteFinishedHandler -= value);
            }
        }
        public event EventHandler Error { // Metadata.xml XPath reference: path="/api/package[@name='android.print']/class[@name='PdfPrint']/interface[@name='PdfPrint.PdfPrintListener']/method[@name='onError' and count(parameter)=0]"
            add {
                // Error uses the same implementor as WriteFinished, so subscribing to one event
                // keeps the handlers of the other.
                global::Java.Interop.EventHelper.AddEventHandler<PdfPrint.IPdfPrintListener, PdfPrint.IPdfPrintListenerImplementor> (
                        ref weak_implementor_SetPdfPrintListener,
                        __CreateIPdfPrintListenerImplementor,
                        __v => SetPdfPrintListener (__v),
                        __h => __h.OnErrorHandler += value);
            }
            remove {
                global::Java.Interop.EventHelper.RemoveEventHandler<global::Android.Print.PdfPrint.IPdfPrintListener, Android.Print.PdfPrint.IPdfPrintListenerImplementor> (
                        ref weak_implementor_SetPdfPrintListener,
                        Android.Print.PdfPrint.IPdfPrintListenerImplementor.__IsEmpty,
                        __v => SetPdfPrintListener (null),
                        __h => __h.OnErrorHandler -= value);
            }
        }
        PdfPrint.IPdfPrintListenerImplementor __CreateIPdfPrintListenerImplementor ()
        {
            // The implementor's sender is this PdfPrint, so every event handler receives it as
            // sender.
            return new PdfPrint.IPdfPrintListenerImplementor (this);
        }

        /// <summary>
        /// Managed proxy for a Java object that implements the listener interface. Calls go out
        /// through JNI using method ids looked up on that object's own class.
        /// </summary>
        [Register("android/print/PdfPrint$PdfPrintListener", DoNotGenerateAcw = true)]
        internal class IPdfPrintListenerInvoker : Java.Lang.Object, PdfPrint.IPdfPrintListener
        {
            internal static readonly JniPeerMembers _members = new JniPeerMembers("android/print/PdfPrint$PdfPrintListener", typeof(IPdfPrintListenerInvoker));

            static Delegate cb_onError;
            static Delegate cb_onWriteFinished_Ljava_lang_String_;
            /// <summary>
            /// A per-instance global reference to the runtime class of the wrapped object, unlike
            /// the static java_class_ref, which is the interface class.
            /// </summary>
            IntPtr class_ref;
            /// <summary>
            /// The method ids start at zero and are looked up on first use, then reused.
            /// </summary>
            IntPtr id_onError;
            IntPtr id_onWriteFinished_Ljava_lang_String_;

            static IntPtr java_class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass
            {
                // Returns the instance's own class, not the interface class.
                get { return class_ref; }
            }

            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            public static PdfPrint.IPdfPrintListener GetObject(IntPtr handle, JniHandleOwnership transfer)
            {
                return Java.Lang.Object.GetObject<PdfPrint.IPdfPrintListener>(handle, transfer);
            }

            static IntPtr Validate(IntPtr handle)
            {
                // Validate runs inside the base constructor call, so an object that does not
                // implement the interface is rejected with InvalidCastException before the wrapper
                // takes the handle.
                if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                    throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance(handle), "android.print.PdfPrint.PdfPrintListener"));
                return handle;
            }

            protected override void Dispose(bool disposing)
            {
                // The global reference is deleted at most once; zeroing it makes a repeated
                // Dispose skip the delete.
                if (class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef(class_ref);
                class_ref = IntPtr.Zero;
                base.Dispose(disposing);
            }

            public IPdfPrintListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
            {
                // GetObjectClass returns a local reference. It is promoted to a global one so that
                // it outlives this JNI frame, and then the local one is freed.
                IntPtr local_ref = JNIEnv.GetObjectClass(Handle);
                class_ref = JNIEnv.NewGlobalRef(local_ref);
                JNIEnv.DeleteLocalRef(local_ref);
            }

            static Delegate GetOnErrorHandler()
            {
                if (cb_onError == null)
                    cb_onError = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr>(n_OnError));
                return cb_onError;
            }

            /// <summary>
            /// Target of the onError connector named on IPdfPrintListener. Java uses it to reach a
            /// managed implementation of the interface.
            /// </summary>
            static void n_OnError(IntPtr jnienv, IntPtr native__this)
            {
                var __this = Java.Lang.Object.GetObject<PdfPrint.IPdfPrintListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.OnError();
            }

            public void OnError()
            {
                if (id_onError == IntPtr.Zero)
                    id_onError = JNIEnv.GetMethodID(class_ref, "onError", "()V");
                // Calls onError on the wrapped object through the id cached above.
                JNIEnv.CallVoidMethod(Handle, id_onError);
            }

            static Delegate GetOnWriteFinished_Ljava_lang_String_Handler()
            {
                if (cb_onWriteFinished_Ljava_lang_String_ == null)
                    cb_onWriteFinished_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_OnWriteFinished_Ljava_lang_String_));
                return cb_onWriteFinished_Ljava_lang_String_;
            }

            /// <summary>
            /// Converts the Java string argument to managed form and calls OnWriteFinished on the
            /// managed peer.
            /// </summary>
            static void n_OnWriteFinished_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = Java.Lang.Object.GetObject<PdfPrint.IPdfPrintListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
                __this.OnWriteFinished(p0);
            }

            public unsafe void OnWriteFinished(string p0)
            {
                if (id_onWriteFinished_Ljava_lang_String_ == IntPtr.Zero)
                    id_onWriteFinished_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "onWriteFinished", "(Ljava/lang/String;)V");
                // The Java string is a local reference that is deleted right after the call.
                IntPtr native_p0 = JNIEnv.NewString(p0);
                JValue* __args = stackalloc JValue[1];
                __args[0] = new JValue(native_p0);
                JNIEnv.CallVoidMethod(Handle, id_onWriteFinished_Ljava_lang_String_, __args);
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// Carries the string received by onWriteFinished unchanged and exposes it as P0.
        /// </summary>
        public class WriteFinishedEventArgs : EventArgs
        {
            private string p0;

            public WriteFinishedEventArgs(string p0)
            {
                this.p0 = p0;
            }

            public string P0 { get { return this.p0; } }
        }

        /// <summary>
        /// A managed listener with its own Java peer class, registered as the Java listener. It
        /// turns each Java callback into a call to the matching multicast delegate.
        /// </summary>
        [Register("mono/android/print/PdfPrint_PdfPrintListenerImplementor")]
        internal sealed class IPdfPrintListenerImplementor : Java.Lang.Object, PdfPrint.IPdfPrintListener
        {
            object sender;

            /// <summary>
            /// These delegate fields are combined and removed by the WriteFinished and Error
            /// events.
            /// </summary>
            public EventHandler OnErrorHandler;
            public EventHandler<WriteFinishedEventArgs> OnWriteFinishedHandler;

            /// <summary>
            /// The base constructor starts creating the Java instance and takes over its local
            /// reference; FinishCreateInstance completes it once the handle is set.
            /// </summary>
            public IPdfPrintListenerImplementor(object sender)
                : base(JNIEnv.StartCreateInstance("mono/android/print/PdfPrint_PdfPrintListenerImplementor", "()V"), JniHandleOwnership.TransferLocalRef)
            {
                JNIEnv.FinishCreateInstance(Handle, "()V");
                this.sender = sender;
            }

            public void OnError()
            {
                // Copies the delegate first so that an unsubscribe between the check and the call
                // cannot leave a null to invoke.
                var __h = OnErrorHandler;
                if (__h != null)
                    __h(sender, new EventArgs());
            }

            public void OnWriteFinished(string p0)
            {
                // Same copy-then-check as OnError, done before building the event arguments.
                var __h = OnWriteFinishedHandler;
                if (__h != null)
                    __h(sender, new WriteFinishedEventArgs(p0));
            }

            /// <summary>
            /// RemoveEventHandler calls this to decide when both events are empty so the Java
            /// listener can be cleared.
            /// </summary>
            internal static bool __IsEmpty(IPdfPrintListenerImplementor value)
            {
                return value.OnErrorHandler == null && value.OnWriteFinishedHandler == null;
            }
        }

        /// <summary>
        /// The third Register argument names the invoker type that the runtime uses to wrap Java
        /// objects of this interface.
        /// </summary>
        [Register("android/print/PdfPrint$PdfPrintListener", "", "Android.Print.PdfPrint/IPdfPrintListenerInvoker")]
        public interface IPdfPrintListener : IJavaObject, IDisposable
        {
            /// <summary>
            /// The connector string names the handler method and the type that holds it, so Java
            /// calls are routed through IPdfPrintListenerInvoker.
            /// </summary>
            [Register("onError", "()V", "GetOnErrorHandler:Android.Print.PdfPrint/IPdfPrintListenerInvoker, PdfLib")]
            void OnError();

            [Register("onWriteFinished", "(Ljava/lang/String;)V", "GetOnWriteFinished_Ljava_lang_String_Handler:Android.Print.PdfPrint/IPdfPrintListenerInvoker, PdfLib")]
            void OnWriteFinished(string p0);
        }
    }
}
