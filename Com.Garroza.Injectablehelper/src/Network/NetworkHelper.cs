/*
 * Exposes a Java networking helper class and its nested JSONResponse to managed code through JNI.
 * Each public or protected member turns its arguments into JNI values, calls the Java method with
 * the same name and signature through the shared _members table, and wraps the returned Java
 * reference as a managed object. In the other direction, each static n_ method is the native entry
 * point Java uses when a managed subclass overrides a virtual member. It looks up the managed
 * object for the Java instance, converts the raw handles and calls the virtual member. The
 * matching Get…Handler method creates that delegate on first use and caches it. Request bodies
 * come from FormBody, JsonBody or ByteArrayBody, the Send overloads return a JSONResponse holding
 * a JSONObject and an integer code, and connection setup, header addition and response reading are
 * protected virtual steps that a subclass can override.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Garroza.Injectablehelper.Network
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']"
    [global::Android.Runtime.Register("com/garroza/injectablehelper/network/NetworkHelper", DoNotGenerateAcw=true)]
    public class NetworkHelper : global::Com.Garroza.Injectablehelper.InjectableHelper
    {
        // Metadata.xml XPath field reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']/field[@name='BAD_RESPONSE']"
        [global::Android.Runtime.RegisterAttribute("BAD_RESPONSE")]
        public static global::Com.Garroza.Injectablehelper.Network.NetworkHelper.JSONResponse BadResponse {
            get {
                // The Java static field is read again and wrapped on every access, so callers get
                // a fresh wrapper each time. TransferLocalRef hands the local reference from
                // GetObjectValue to that wrapper, so it is not left open in the current JNI frame.
                return global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.NetworkHelper.JSONResponse> (_members.StaticFields.GetObjectValue ("BAD_RESPONSE.Lcom/garroza/injectablehelper/network/NetworkHelper$JSONResponse;").Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']/field[@name='CONNECTIVITY_TYPE_MOBILE']"
        [global::Android.Runtime.RegisterAttribute("CONNECTIVITY_TYPE_MOBILE")]
        public const string ConnectivityTypeMobile = (string) "cellular";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']/field[@name='CONNECTIVITY_TYPE_UNKNOWN']"
        [global::Android.Runtime.RegisterAttribute("CONNECTIVITY_TYPE_UNKNOWN")]
        public const string ConnectivityTypeUnknown = (string) "unknown";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']/field[@name='CONNECTIVITY_TYPE_WIFI']"
        [global::Android.Runtime.RegisterAttribute("CONNECTIVITY_TYPE_WIFI")]
        public const string ConnectivityTypeWifi = (string) "wi-fi";

        // Metadata.xml XPath field reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']/field[@name='HTTP_UNPROCESSABLE_ENTITY']"
        [global::Android.Runtime.RegisterAttribute("HTTP_UNPROCESSABLE_ENTITY")]
        public const int HttpUnprocessableEntity = (int) 422;

        // Metadata.xml XPath field reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']/field[@name='SERVER_ENCODING']"
        [global::Android.Runtime.RegisterAttribute("SERVER_ENCODING")]
        public const string ServerEncoding = (string) "UTF-8";
        /// <summary>
        /// Table for this type that resolves the Java class by its JNI name and looks up fields and
        /// methods by "name.signature" keys. Every accessor and call in this class goes through it.
        /// A key that does not match the Java declaration exactly only fails at run time, when it
        /// is looked up.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/garroza/injectablehelper/network/NetworkHelper", typeof (global::Com.Garroza.Injectablehelper.Network.NetworkHelper));

        /// <summary>
        /// Declared with new to hide the inherited class_ref, so code that uses this type gets the
        /// handle of this Java class and not the handle of the parent class.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Hands the runtime this type's member table, so the lookups made by the base class
        /// resolve against this Java class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Java class handle the runtime compares against when it decides how a virtual call is
        /// dispatched for instances of this type.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// The InvokeVirtual calls compare the instance's managed type with this type. For a
        /// managed subclass they call the Java method non-virtually, so an override that calls base
        /// reaches the Java implementation and does not loop back into itself.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime to wrap a Java object that already exists. transfer says whether the
        /// wrapper takes over the reference it is given, or only borrows it.
        /// </summary>
        protected NetworkHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']/constructor[@name='NetworkHelper' and count(parameter)=0]"
        [global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
        public unsafe NetworkHelper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // The handle can already be set when a Java-side construction of a managed subclass
            // has bound this object. In that case the body returns so that no second Java instance
            // is created.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // Passing the runtime type lets a managed subclass create the Java class that
                // stands for it, not a plain NetworkHelper, so that its overrides are reachable
                // from Java.
                JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
                // The handle has to be bound before FinishCreateInstance runs the Java
                // constructor. That constructor may call back into overridden members, which need
                // a bound managed object.
                SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

        /// <summary>
        /// Caches the callback delegate so that the handler method builds it only once.
        /// </summary>
        static Delegate cb_getNetworkType;
		/// <summary>
		/// The runtime finds this method by the name given in the RegisterAttribute on the
		/// NetworkType getter. It calls the method when it registers the native method for a
		/// managed subclass.
		/// </summary>
		private static Delegate GetGetNetworkTypeHandler ()
        {
            if (cb_getNetworkType is null)
                cb_getNetworkType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetNetworkType);
            return cb_getNetworkType;
        }

        /// <summary>
        /// Java reaches this when getNetworkType is called on an instance whose managed type
        /// overrides NetworkType. The JNI environment and the instance handle arrive as raw
        /// pointers.
        /// </summary>
        private static IntPtr n_GetNetworkType (IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer is used because the instance reference belongs to the JNI caller's
            // frame. The wrapper must not release it.
            global::Com.Garroza.Injectablehelper.Network.NetworkHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.NetworkHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The value is read through the virtual property, so the subclass override supplies
            // it. The result goes back to Java as a new Java string reference.
            return JNIEnv.NewString (__this.NetworkType);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']/method[@name='getNetworkType' and count(parameter)=0]"
        public virtual unsafe string NetworkType {
            // Ties this getter to Java's getNetworkType()Ljava/lang/String; and names the handler
            // method used when a subclass overrides it.
            [global::Android.Runtime.RegisterAttribute ("getNetworkType", "()Ljava/lang/String;", "GetGetNetworkTypeHandler")]
            get {
                try {
                    // Calls the Java method with virtual dispatch. The returned string reference
                    // is read into a managed string and then released, because TransferLocalRef is
                    // passed.
                    JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getNetworkType.()Ljava/lang/String;", this, null);
                    return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
                } finally {
                }
            }
        }

        /// <summary>
        /// Callback cache for the protected AddHeaders step. It is declared nullable, unlike most
        /// caches in this class, but it is used the same way.
        /// </summary>
        static Delegate? cb_addHeaders_Ljava_net_HttpURLConnection_Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the native entry point for addHeaders on first request and reuses it afterwards.
		/// </summary>
		static Delegate GetAddHeaders_Ljava_net_HttpURLConnection_Ljava_util_List_Handler ()
        {
            if (cb_addHeaders_Ljava_net_HttpURLConnection_Ljava_util_List_ is null)
                cb_addHeaders_Ljava_net_HttpURLConnection_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_AddHeaders_Ljava_net_HttpURLConnection_Ljava_util_List_);
            return cb_addHeaders_Ljava_net_HttpURLConnection_Ljava_util_List_;
        }

        /// <summary>
        /// Entry point for Java's addHeaders when a managed subclass overrides AddHeaders. It
        /// receives a connection handle and a list handle.
        /// </summary>
        private static void n_AddHeaders_Ljava_net_HttpURLConnection_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_connection, IntPtr native_headerVals)
        {
            global::Com.Garroza.Injectablehelper.Network.NetworkHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.NetworkHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The connection and the list both belong to the caller, so neither wrapper takes
            // ownership of the reference it wraps.
            global::Java.Net.HttpURLConnection? connection = global::Java.Lang.Object.GetObject<global::Java.Net.HttpURLConnection> (native_connection, JniHandleOwnership.DoNotTransfer);
            // Exposes the Java list of android.util.Pair entries to the override as an IList of
            // Pair.
            global::System.Collections.Generic.IList<global::Android.Util.Pair?>? headerVals = global::Android.Runtime.JavaList<global::Android.Util.Pair>.FromJniHandle (native_headerVals, JniHandleOwnership.DoNotTransfer);
            // The ! operators only silence nullable warnings. A null from Java reaches the
            // override as null.
            __this.AddHeaders (connection!, headerVals!);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']/method[@name='addHeaders' and count(parameter)=2 and parameter[1][@type='java.net.HttpURLConnection'] and parameter[2][@type='java.util.List']]"
        [global::Android.Runtime.RegisterAttribute ("addHeaders", "(Ljava/net/HttpURLConnection;Ljava/util/List;)V", "GetAddHeaders_Ljava_net_HttpURLConnection_Ljava_util_List_Handler")]
        protected virtual unsafe void AddHeaders (global::Java.Net.HttpURLConnection connection, global::System.Collections.Generic.IList<global::Android.Util.Pair?>? headerVals)
        {
            // Creates a local Java list reference for the duration of this call. The finally block
            // deletes it, whether the Java method returns normally or throws.
            IntPtr native_headerVals = global::Android.Runtime.JavaList<global::Android.Util.Pair>.ToLocalJniHandle (headerVals);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // A null connection is passed to Java as a null reference. Otherwise the wrapper's
                // existing handle is passed directly, without creating a new reference.
                __args [0] = new JniArgumentValue (connection == null ? IntPtr.Zero : ((global::Java.Lang.Object) connection).Handle);
                __args [1] = new JniArgumentValue (native_headerVals);
                // addHeaders returns void, so only the call is made and nothing is unwrapped.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("addHeaders.(Ljava/net/HttpURLConnection;Ljava/util/List;)V", this, __args);
            } finally {
                // Frees the list reference made at the start of the call. Without this step,
                // repeated calls would add up local references in the current JNI frame.
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_headerVals);
                // Keeps the managed wrappers reachable until the Java call has returned, so their
                // handles cannot be collected and released while Java is still using them.
                global::System.GC.KeepAlive (connection);
                global::System.GC.KeepAlive (headerVals);
            }
        }

        /// <summary>
        /// Callback cache for ByteArrayBody, filled on first use by the handler method below.
        /// </summary>
        static Delegate cb_byteArrayBody_arrayBLjava_lang_String_;
		/// <summary>
		/// Builds the delegate once for the byteArrayBody native method registered for managed
		/// subclasses.
		/// </summary>
		private static Delegate GetByteArrayBody_arrayBLjava_lang_String_Handler ()
        {
            if (cb_byteArrayBody_arrayBLjava_lang_String_ is null)
                cb_byteArrayBody_arrayBLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_ByteArrayBody_arrayBLjava_lang_String_);
            return cb_byteArrayBody_arrayBLjava_lang_String_;
        }

        /// <summary>
        /// Java calls this when a managed subclass overrides ByteArrayBody. The byte array arrives
        /// as a Java array handle, and the content type as a Java string handle.
        /// </summary>
        private static IntPtr n_ByteArrayBody_arrayBLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_data, IntPtr native_contentType)
        {
            global::Com.Garroza.Injectablehelper.Network.NetworkHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.NetworkHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Reads the Java array into a managed byte array so that the override can work on it.
            // For example, a 3-byte Java array gives a 3-element byte[].
            byte[]? data = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
            string? contentType = global::Android.Runtime.JNIEnv.GetString (native_contentType, JniHandleOwnership.DoNotTransfer);
            // The Body the override returns is passed back to Java as a new local reference, which
            // the JNI caller receives.
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ByteArrayBody (data!, contentType!));
            // Writes any changes the override made to data back into the Java array. For example,
            // if the override zeroes data[0], the Java caller sees 0 there. This only happens when
            // an array was passed.
            if (data != null)
                JNIEnv.CopyArray (data, native_data);
            return __ret;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']/method[@name='byteArrayBody' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='java.lang.String']]"
        [global::Android.Runtime.RegisterAttribute ("byteArrayBody", "([BLjava/lang/String;)Lcom/garroza/injectablehelper/network/Body;", "GetByteArrayBody_arrayBLjava_lang_String_Handler")]
        public virtual unsafe global::Com.Garroza.Injectablehelper.Network.Body ByteArrayBody (byte[] data, string contentType)
        {
            // Copies the managed bytes into a new Java byte array that the Java method receives.
            IntPtr native_data = JNIEnv.NewArray (data);
            // Content type as a new Java string reference. It is deleted in the finally block.
            IntPtr native_contentType = JNIEnv.NewString (contentType);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_data);
                __args [1] = new JniArgumentValue (native_contentType);
                // Calls byteArrayBody with virtual dispatch and receives a Body reference.
                JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("byteArrayBody.([BLjava/lang/String;)Lcom/garroza/injectablehelper/network/Body;", this, __args);
                // TransferLocalRef hands the returned reference to the Body wrapper, so no
                // separate cleanup is needed.
                return global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Body> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            } finally {
                // Copies the Java array back into data before the local reference is deleted, so
                // changes the Java method made to the bytes show up in the caller's array. Nothing
                // is copied or deleted when data is null.
                if (data != null) {
                    JNIEnv.CopyArray (native_data, data);
                    JNIEnv.DeleteLocalRef (native_data);
                }
                // The content-type reference is deleted on every path, including when the call
                // throws.
                JNIEnv.DeleteLocalRef (native_contentType);
                global::System.GC.KeepAlive (data);
            }
        }

        /// <summary>
        /// Callback cache for FormBody.
        /// </summary>
        static Delegate cb_formBody_Ljava_util_List_;
		/// <summary>
		/// Creates the formBody native-method delegate on first use.
		/// </summary>
		private static Delegate GetFormBody_Ljava_util_List_Handler ()
        {
            if (cb_formBody_Ljava_util_List_ is null)
                cb_formBody_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_FormBody_Ljava_util_List_);
            return cb_formBody_Ljava_util_List_;
        }

        /// <summary>
        /// Entry point for Java's formBody when a managed subclass overrides FormBody. The
        /// parameter list arrives as a Java list handle.
        /// </summary>
        private static IntPtr n_FormBody_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_requestParams)
        {
            global::Com.Garroza.Injectablehelper.Network.NetworkHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.NetworkHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Wraps the caller's list without taking ownership of its reference.
            global::System.Collections.Generic.IList<global::Android.Util.Pair?>? requestParams = global::Android.Runtime.JavaList<global::Android.Util.Pair>.FromJniHandle (native_requestParams, JniHandleOwnership.DoNotTransfer);
            // Calls the override and returns the Body it builds to Java as a new local reference.
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.FormBody (requestParams!));
            return __ret;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']/method[@name='formBody' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
        [global::Android.Runtime.RegisterAttribute ("formBody", "(Ljava/util/List;)Lcom/garroza/injectablehelper/network/Body;", "GetFormBody_Ljava_util_List_Handler")]
        public virtual unsafe global::Com.Garroza.Injectablehelper.Network.Body FormBody (global::System.Collections.Generic.IList<global::Android.Util.Pair?>? requestParams)
        {
            // Turns the managed list of Pair entries into a local Java list reference for the
            // call.
            IntPtr native_requestParams = global::Android.Runtime.JavaList<global::Android.Util.Pair>.ToLocalJniHandle (requestParams);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_requestParams);
                // Calls formBody with virtual dispatch and receives a Body reference.
                JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("formBody.(Ljava/util/List;)Lcom/garroza/injectablehelper/network/Body;", this, __args);
                return global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Body> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            } finally {
                // Frees the list reference on every path, then keeps requestParams alive until
                // after the call.
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_requestParams);
                global::System.GC.KeepAlive (requestParams);
            }
        }

        /// <summary>
        /// Callback cache for JsonBody.
        /// </summary>
        static Delegate cb_jsonBody_Lorg_json_JSONObject_;
		/// <summary>
		/// Creates the jsonBody native-method delegate on first use.
		/// </summary>
		private static Delegate GetJsonBody_Lorg_json_JSONObject_Handler ()
        {
            if (cb_jsonBody_Lorg_json_JSONObject_ is null)
                cb_jsonBody_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_JsonBody_Lorg_json_JSONObject_);
            return cb_jsonBody_Lorg_json_JSONObject_;
        }

        /// <summary>
        /// Entry point for Java's jsonBody when a managed subclass overrides JsonBody.
        /// </summary>
        private static IntPtr n_JsonBody_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_requestParams)
        {
            global::Com.Garroza.Injectablehelper.Network.NetworkHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.NetworkHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Wraps the JSONObject handle without taking ownership, because the reference stays
            // with the JNI caller.
            global::Org.Json.JSONObject? requestParams = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_requestParams, JniHandleOwnership.DoNotTransfer);
            // The override's Body goes back to Java as a new local reference.
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.JsonBody (requestParams!));
            return __ret;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']/method[@name='jsonBody' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
        [global::Android.Runtime.RegisterAttribute ("jsonBody", "(Lorg/json/JSONObject;)Lcom/garroza/injectablehelper/network/Body;", "GetJsonBody_Lorg_json_JSONObject_Handler")]
        public virtual unsafe global::Com.Garroza.Injectablehelper.Network.Body JsonBody (global::Org.Json.JSONObject? requestParams)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // The JSONObject wrapper's own handle is passed directly, so no local reference
                // has to be created or freed here.
                __args [0] = new JniArgumentValue (requestParams == null ? IntPtr.Zero : ((global::Java.Lang.Object) requestParams).Handle);
                // Calls jsonBody with virtual dispatch. The result is wrapped as a Body on the
                // next line.
                JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("jsonBody.(Lorg/json/JSONObject;)Lcom/garroza/injectablehelper/network/Body;", this, __args);
                return global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Body> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            } finally {
                // Keeps the JSONObject wrapper alive until Java has finished with its handle.
                global::System.GC.KeepAlive (requestParams);
            }
        }

        /// <summary>
        /// Callback cache for OnConnectivityChange.
        /// </summary>
        static Delegate cb_onConnectivityChange_Landroid_content_Context_Landroid_content_Intent_;
		/// <summary>
		/// Creates the onConnectivityChange native-method delegate on first use.
		/// </summary>
		private static Delegate GetOnConnectivityChange_Landroid_content_Context_Landroid_content_Intent_Handler ()
        {
            if (cb_onConnectivityChange_Landroid_content_Context_Landroid_content_Intent_ is null)
                cb_onConnectivityChange_Landroid_content_Context_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnConnectivityChange_Landroid_content_Context_Landroid_content_Intent_);
            return cb_onConnectivityChange_Landroid_content_Context_Landroid_content_Intent_;
        }

        /// <summary>
        /// Entry point for Java's onConnectivityChange(Context, Intent) when a managed subclass
        /// overrides it. Both arguments arrive as raw handles.
        /// </summary>
        private static void n_OnConnectivityChange_Landroid_content_Context_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_context, IntPtr native_intent)
        {
            global::Com.Garroza.Injectablehelper.Network.NetworkHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.NetworkHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Both the Context and the Intent wrappers borrow the caller's references
            // (DoNotTransfer).
            global::Android.Content.Context? context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.Intent? intent = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_intent, JniHandleOwnership.DoNotTransfer);
            // The override's return type is void, so nothing is returned to Java.
            __this.OnConnectivityChange (context!, intent!);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']/method[@name='onConnectivityChange' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.content.Intent']]"
        [global::Android.Runtime.RegisterAttribute ("onConnectivityChange", "(Landroid/content/Context;Landroid/content/Intent;)V", "GetOnConnectivityChange_Landroid_content_Context_Landroid_content_Intent_Handler")]
        public virtual unsafe void OnConnectivityChange (global::Android.Content.Context? context, global::Android.Content.Intent? intent)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // A null context or intent is passed to Java as a null reference. Otherwise the
                // wrapper's handle is passed as it is.
                __args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
                __args [1] = new JniArgumentValue (intent == null ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
                // Calls the Java onConnectivityChange with virtual dispatch. Anything it does with
                // the connectivity type constants happens on the Java side.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("onConnectivityChange.(Landroid/content/Context;Landroid/content/Intent;)V", this, __args);
            } finally {
                // Keeps both wrappers reachable until the Java call returns.
                global::System.GC.KeepAlive (context);
                global::System.GC.KeepAlive (intent);
            }
        }

        /// <summary>
        /// Callback cache for OpenConnection.
        /// </summary>
        static Delegate cb_openConnection_Landroid_net_Uri_;
		/// <summary>
		/// Creates the openConnection native-method delegate on first use.
		/// </summary>
		private static Delegate GetOpenConnection_Landroid_net_Uri_Handler ()
        {
            if (cb_openConnection_Landroid_net_Uri_ is null)
                cb_openConnection_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_OpenConnection_Landroid_net_Uri_);
            return cb_openConnection_Landroid_net_Uri_;
        }

        /// <summary>
        /// Entry point for Java's openConnection(Uri) when a managed subclass overrides
        /// OpenConnection.
        /// </summary>
        private static IntPtr n_OpenConnection_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_uri)
        {
            global::Com.Garroza.Injectablehelper.Network.NetworkHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.NetworkHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Android.Net.Uri? uri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_uri, JniHandleOwnership.DoNotTransfer);
            // The connection the override returns is handed back to Java as a new local reference.
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.OpenConnection (uri!));
            return __ret;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']/method[@name='openConnection' and count(parameter)=1 and parameter[1][@type='android.net.Uri']]"
        [global::Android.Runtime.RegisterAttribute ("openConnection", "(Landroid/net/Uri;)Ljava/net/HttpURLConnection;", "GetOpenConnection_Landroid_net_Uri_Handler")]
        public virtual unsafe global::Java.Net.HttpURLConnection OpenConnection (global::Android.Net.Uri? uri)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // The Uri wrapper's handle is passed as it is, and a null uri is passed as a Java
                // null reference.
                __args [0] = new JniArgumentValue (uri == null ? IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
                JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("openConnection.(Landroid/net/Uri;)Ljava/net/HttpURLConnection;", this, __args);
                // Wraps the returned connection. TransferLocalRef gives the wrapper ownership of
                // the local reference from the call.
                return global::Java.Lang.Object.GetObject<global::Java.Net.HttpURLConnection> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            } finally {
                global::System.GC.KeepAlive (uri);
            }
        }

        /// <summary>
        /// Callback cache for the protected ReadResponse step.
        /// </summary>
        static Delegate cb_readResponse_Ljava_net_HttpURLConnection_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the readResponse native-method delegate on first use.
		/// </summary>
		static Delegate GetReadResponse_Ljava_net_HttpURLConnection_Handler ()
        {
            if (cb_readResponse_Ljava_net_HttpURLConnection_ is null)
                cb_readResponse_Ljava_net_HttpURLConnection_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ReadResponse_Ljava_net_HttpURLConnection_);
            return cb_readResponse_Ljava_net_HttpURLConnection_;
        }

        /// <summary>
        /// Entry point for Java's readResponse when a managed subclass overrides ReadResponse.
        /// </summary>
        private static IntPtr n_ReadResponse_Ljava_net_HttpURLConnection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_connection)
        {
            global::Com.Garroza.Injectablehelper.Network.NetworkHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.NetworkHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Java.Net.HttpURLConnection? connection = global::Java.Lang.Object.GetObject<global::Java.Net.HttpURLConnection> (native_connection, JniHandleOwnership.DoNotTransfer);
            // The override's JSONResponse, which can be null, goes back to Java as a new local
            // reference.
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ReadResponse (connection!));
            return __ret;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']/method[@name='readResponse' and count(parameter)=1 and parameter[1][@type='java.net.HttpURLConnection']]"
        [global::Android.Runtime.RegisterAttribute ("readResponse", "(Ljava/net/HttpURLConnection;)Lcom/garroza/injectablehelper/network/NetworkHelper$JSONResponse;", "GetReadResponse_Ljava_net_HttpURLConnection_Handler")]
        protected virtual unsafe global::Com.Garroza.Injectablehelper.Network.NetworkHelper.JSONResponse? ReadResponse (global::Java.Net.HttpURLConnection? connection)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (connection == null ? IntPtr.Zero : ((global::Java.Lang.Object) connection).Handle);
                // Calls readResponse with virtual dispatch and receives a reference to a
                // NetworkHelper$JSONResponse.
                JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("readResponse.(Ljava/net/HttpURLConnection;)Lcom/garroza/injectablehelper/network/NetworkHelper$JSONResponse;", this, __args);
                // Unlike most wrappers here, the result keeps its nullable type, which matches the
                // JSONResponse? return type of this method.
                return global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.NetworkHelper.JSONResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::System.GC.KeepAlive (connection);
            }
        }

        /// <summary>
        /// Callback cache for the one-argument Send.
        /// </summary>
        static Delegate cb_send_Lcom_garroza_injectablehelper_network_Request_;
		/// <summary>
		/// Creates the delegate for send(Request) on first use. It is kept apart from the
		/// four-argument overload because the JNI signatures differ.
		/// </summary>
		private static Delegate GetSend_Lcom_garroza_injectablehelper_network_Request_Handler ()
        {
            if (cb_send_Lcom_garroza_injectablehelper_network_Request_ is null)
                cb_send_Lcom_garroza_injectablehelper_network_Request_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Send_Lcom_garroza_injectablehelper_network_Request_);
            return cb_send_Lcom_garroza_injectablehelper_network_Request_;
        }

        /// <summary>
        /// Entry point for Java's send(Request) when a managed subclass overrides Send(Request).
        /// </summary>
        private static IntPtr n_Send_Lcom_garroza_injectablehelper_network_Request_ (IntPtr jnienv, IntPtr native__this, IntPtr native_request)
        {
            global::Com.Garroza.Injectablehelper.Network.NetworkHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.NetworkHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Garroza.Injectablehelper.Network.Request? request = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request> (native_request, JniHandleOwnership.DoNotTransfer);
            // The JSONResponse the override returns goes back to Java as a new local reference.
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Send (request!));
            return __ret;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']/method[@name='send' and count(parameter)=1 and parameter[1][@type='com.garroza.injectablehelper.network.Request']]"
        [global::Android.Runtime.RegisterAttribute ("send", "(Lcom/garroza/injectablehelper/network/Request;)Lcom/garroza/injectablehelper/network/NetworkHelper$JSONResponse;", "GetSend_Lcom_garroza_injectablehelper_network_Request_Handler")]
        public virtual unsafe global::Com.Garroza.Injectablehelper.Network.NetworkHelper.JSONResponse Send (global::Com.Garroza.Injectablehelper.Network.Request? request)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // The Request wrapper's handle is passed directly, and a null request is passed as
                // a Java null reference.
                __args [0] = new JniArgumentValue (request == null ? IntPtr.Zero : ((global::Java.Lang.Object) request).Handle);
                // The full JNI signature in the key selects the one-argument send overload on the
                // Java side.
                JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("send.(Lcom/garroza/injectablehelper/network/Request;)Lcom/garroza/injectablehelper/network/NetworkHelper$JSONResponse;", this, __args);
                return global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.NetworkHelper.JSONResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
            } finally {
                global::System.GC.KeepAlive (request);
            }
        }

        /// <summary>
        /// Callback cache for the protected four-argument Send.
        /// </summary>
        static Delegate? cb_send_Lcom_garroza_injectablehelper_network_Request_Method_Landroid_net_Uri_Lcom_garroza_injectablehelper_network_Body_Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate for the four-argument send. Its marshal type matches the callback's
		/// shape: environment and instance pointers, four reference arguments and a reference
		/// result.
		/// </summary>
		static Delegate GetSend_Lcom_garroza_injectablehelper_network_Request_Method_Landroid_net_Uri_Lcom_garroza_injectablehelper_network_Body_Ljava_util_List_Handler ()
        {
            if (cb_send_Lcom_garroza_injectablehelper_network_Request_Method_Landroid_net_Uri_Lcom_garroza_injectablehelper_network_Body_Ljava_util_List_ is null)
                cb_send_Lcom_garroza_injectablehelper_network_Request_Method_Landroid_net_Uri_Lcom_garroza_injectablehelper_network_Body_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLL_L) n_Send_Lcom_garroza_injectablehelper_network_Request_Method_Landroid_net_Uri_Lcom_garroza_injectablehelper_network_Body_Ljava_util_List_);
            return cb_send_Lcom_garroza_injectablehelper_network_Request_Method_Landroid_net_Uri_Lcom_garroza_injectablehelper_network_Body_Ljava_util_List_;
        }

        /// <summary>
        /// Entry point for Java's four-argument send when a managed subclass overrides it. It
        /// receives the method, the Uri, the Body and the header list as raw handles.
        /// </summary>
        private static IntPtr n_Send_Lcom_garroza_injectablehelper_network_Request_Method_Landroid_net_Uri_Lcom_garroza_injectablehelper_network_Body_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_method, IntPtr native_uri, IntPtr native_body, IntPtr native_headerVals)
        {
            global::Com.Garroza.Injectablehelper.Network.NetworkHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.NetworkHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The nested Request.Method value is wrapped like any other Java object, borrowing the
            // caller's reference.
            global::Com.Garroza.Injectablehelper.Network.Request.Method? method = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request.Method> (native_method, JniHandleOwnership.DoNotTransfer);
            global::Android.Net.Uri? uri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_uri, JniHandleOwnership.DoNotTransfer);
            global::Com.Garroza.Injectablehelper.Network.Body? body = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Body> (native_body, JniHandleOwnership.DoNotTransfer);
            // Wraps the header list of Pair entries without taking ownership of the list
            // reference.
            global::System.Collections.Generic.IList<global::Android.Util.Pair?>? headerVals = global::Android.Runtime.JavaList<global::Android.Util.Pair>.FromJniHandle (native_headerVals, JniHandleOwnership.DoNotTransfer);
            // The ! operators only silence nullable warnings, so nulls from Java reach the
            // override unchanged.
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Send (method!, uri!, body!, headerVals!));
            return __ret;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']/method[@name='send' and count(parameter)=4 and parameter[1][@type='com.garroza.injectablehelper.network.Request.Method'] and parameter[2][@type='android.net.Uri'] and parameter[3][@type='com.garroza.injectablehelper.network.Body'] and parameter[4][@type='java.util.List']]"
        [global::Android.Runtime.RegisterAttribute ("send", "(Lcom/garroza/injectablehelper/network/Request$Method;Landroid/net/Uri;Lcom/garroza/injectablehelper/network/Body;Ljava/util/List;)Lcom/garroza/injectablehelper/network/NetworkHelper$JSONResponse;", "GetSend_Lcom_garroza_injectablehelper_network_Request_Method_Landroid_net_Uri_Lcom_garroza_injectablehelper_network_Body_Ljava_util_List_Handler")]
        protected virtual unsafe global::Com.Garroza.Injectablehelper.Network.NetworkHelper.JSONResponse? Send (global::Com.Garroza.Injectablehelper.Network.Request.Method? method, global::Android.Net.Uri? uri, global::Com.Garroza.Injectablehelper.Network.Body? body, global::System.Collections.Generic.IList<global::Android.Util.Pair?>? headerVals)
        {
            // Only the header list needs a new local reference. The other three arguments pass
            // their wrappers' existing handles.
            IntPtr native_headerVals = global::Android.Runtime.JavaList<global::Android.Util.Pair>.ToLocalJniHandle (headerVals);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [4];
                __args [0] = new JniArgumentValue (method == null ? IntPtr.Zero : ((global::Java.Lang.Object) method).Handle);
                __args [1] = new JniArgumentValue (uri == null ? IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
                __args [2] = new JniArgumentValue (body == null ? IntPtr.Zero : ((global::Java.Lang.Object) body).Handle);
                __args [3] = new JniArgumentValue (native_headerVals);
                // The signature key names Request$Method, Uri, Body and List, which selects the
                // four-argument Java overload and not send(Request).
                JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("send.(Lcom/garroza/injectablehelper/network/Request$Method;Landroid/net/Uri;Lcom/garroza/injectablehelper/network/Body;Ljava/util/List;)Lcom/garroza/injectablehelper/network/NetworkHelper$JSONResponse;", this, __args);
                // Wraps the result as a nullable JSONResponse, which matches this overload's
                // JSONResponse? return type.
                return global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.NetworkHelper.JSONResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Frees the header list reference on every path. Then all four arguments are kept
                // alive until after the Java call.
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_headerVals);
                global::System.GC.KeepAlive (method);
                global::System.GC.KeepAlive (uri);
                global::System.GC.KeepAlive (body);
                global::System.GC.KeepAlive (headerVals);
            }
        }

        /// <summary>
        /// Callback cache for the protected SetupConnectionProperties step.
        /// </summary>
        static Delegate cb_setupConnectionProperties_Ljava_net_HttpURLConnection_Lcom_garroza_injectablehelper_network_Request_Method_Lcom_garroza_injectablehelper_network_Body_;
		/// <summary>
		/// Creates the setupConnectionProperties native-method delegate on first use.
		/// </summary>
		private static Delegate GetSetupConnectionProperties_Ljava_net_HttpURLConnection_Lcom_garroza_injectablehelper_network_Request_Method_Lcom_garroza_injectablehelper_network_Body_Handler ()
        {
            if (cb_setupConnectionProperties_Ljava_net_HttpURLConnection_Lcom_garroza_injectablehelper_network_Request_Method_Lcom_garroza_injectablehelper_network_Body_ is null)
                cb_setupConnectionProperties_Ljava_net_HttpURLConnection_Lcom_garroza_injectablehelper_network_Request_Method_Lcom_garroza_injectablehelper_network_Body_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_SetupConnectionProperties_Ljava_net_HttpURLConnection_Lcom_garroza_injectablehelper_network_Request_Method_Lcom_garroza_injectablehelper_network_Body_);
            return cb_setupConnectionProperties_Ljava_net_HttpURLConnection_Lcom_garroza_injectablehelper_network_Request_Method_Lcom_garroza_injectablehelper_network_Body_;
        }

        /// <summary>
        /// Entry point for Java's setupConnectionProperties when a managed subclass overrides it.
        /// It receives handles for the connection, the request method and the body.
        /// </summary>
        private static void n_SetupConnectionProperties_Ljava_net_HttpURLConnection_Lcom_garroza_injectablehelper_network_Request_Method_Lcom_garroza_injectablehelper_network_Body_ (IntPtr jnienv, IntPtr native__this, IntPtr native_connection, IntPtr native_method, IntPtr native_body)
        {
            global::Com.Garroza.Injectablehelper.Network.NetworkHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.NetworkHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // All three wrappers borrow the caller's references and take no ownership of them.
            global::Java.Net.HttpURLConnection? connection = global::Java.Lang.Object.GetObject<global::Java.Net.HttpURLConnection> (native_connection, JniHandleOwnership.DoNotTransfer);
            global::Com.Garroza.Injectablehelper.Network.Request.Method? method = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Request.Method> (native_method, JniHandleOwnership.DoNotTransfer);
            global::Com.Garroza.Injectablehelper.Network.Body? body = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Body> (native_body, JniHandleOwnership.DoNotTransfer);
            // Only connection gets !, because the override declares method and body as nullable. A
            // Java null for either of them arrives as null.
            __this.SetupConnectionProperties (connection!, method, body);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper']/method[@name='setupConnectionProperties' and count(parameter)=3 and parameter[1][@type='java.net.HttpURLConnection'] and parameter[2][@type='com.garroza.injectablehelper.network.Request.Method'] and parameter[3][@type='com.garroza.injectablehelper.network.Body']]"
        [global::Android.Runtime.RegisterAttribute ("setupConnectionProperties", "(Ljava/net/HttpURLConnection;Lcom/garroza/injectablehelper/network/Request$Method;Lcom/garroza/injectablehelper/network/Body;)V", "GetSetupConnectionProperties_Ljava_net_HttpURLConnection_Lcom_garroza_injectablehelper_network_Request_Method_Lcom_garroza_injectablehelper_network_Body_Handler")]
        protected virtual unsafe void SetupConnectionProperties (global::Java.Net.HttpURLConnection connection, global::Com.Garroza.Injectablehelper.Network.Request.Method? method, global::Com.Garroza.Injectablehelper.Network.Body? body)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                // Each argument is passed as its wrapper's handle, or as a Java null reference, so
                // this call makes no local references that would need freeing.
                __args [0] = new JniArgumentValue (connection == null ? IntPtr.Zero : ((global::Java.Lang.Object) connection).Handle);
                __args [1] = new JniArgumentValue (method == null ? IntPtr.Zero : ((global::Java.Lang.Object) method).Handle);
                __args [2] = new JniArgumentValue (body == null ? IntPtr.Zero : ((global::Java.Lang.Object) body).Handle);
                // The call returns void, so it has no result to unwrap and only changes the state
                // held on the Java side.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("setupConnectionProperties.(Ljava/net/HttpURLConnection;Lcom/garroza/injectablehelper/network/Request$Method;Lcom/garroza/injectablehelper/network/Body;)V", this, __args);
            } finally {
                // Keeps the connection, the method and the body reachable until Java returns.
                global::System.GC.KeepAlive (connection);
                global::System.GC.KeepAlive (method);
                global::System.GC.KeepAlive (body);
            }
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper$JSONResponse']"
        [global::Android.Runtime.Register ("com/garroza/injectablehelper/network/NetworkHelper$JSONResponse", DoNotGenerateAcw=true)]
        public class JSONResponse : global::Java.Lang.Object
        {
            // Metadata.xml XPath field reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper$JSONResponse']/field[@name='mObject']"
            [global::Android.Runtime.RegisterAttribute ("mObject")]
            public global::Org.Json.JSONObject? MObject {
                // Reads the Java field mObject directly on every access, with no Java getter
                // involved. TransferLocalRef hands the returned reference to the new wrapper.
                get {
                    return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (_members.InstanceFields.GetObjectValue ("mObject.Lorg/json/JSONObject;", this).Handle, JniHandleOwnership.TransferLocalRef);
                }
                // Writes the field directly, so any Java setter logic is bypassed.
                set {
                    // Creates a temporary local reference for the value, which is needed to pass
                    // it to SetValue.
                    global::System.IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
                    try {
                        _members.InstanceFields.SetValue ("mObject.Lorg/json/JSONObject;", this, new JniObjectReference (local_value));
                    } finally {
                        // Deleting the local reference does not clear the field, because the Java
                        // field holds its own reference to the object.
                        JNIEnv.DeleteLocalRef (local_value);
                    }
                }
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper$JSONResponse']/field[@name='mResponseCode']"
            [global::Android.Runtime.RegisterAttribute ("mResponseCode")]
            public int MResponseCode {
                // Reads the int field mResponseCode straight from the Java object. For example, a
                // response stored with code 422 returns 422.
                get {
                    int __v  = _members.InstanceFields.GetInt32Value ("mResponseCode.I", this);
                    return __v;
                }
                // Writes the int field directly, so no Java method runs when the code changes.
                set {
                    try {
                        _members.InstanceFields.SetValue ("mResponseCode.I", this, value);
                    } finally {
                    }
                }
            }
            /// <summary>
            /// Member table for the nested Java class. The $ in its JNI name is how JNI names an
            /// inner class of NetworkHelper.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("com/garroza/injectablehelper/network/NetworkHelper$JSONResponse", typeof (global::Com.Garroza.Injectablehelper.Network.NetworkHelper.JSONResponse));

            /// <summary>
            /// Hides the inherited class_ref, so code that uses JSONResponse gets the handle of the
            /// nested class.
            /// </summary>
            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            /// <summary>
            /// Gives the base class this nested type's member table, which its field reads and
            /// writes use.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Boundary class handle that the runtime checks when it dispatches calls on
            /// JSONResponse instances.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Managed type compared with the instance's runtime type to choose between virtual and
            /// non-virtual calls.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java JSONResponse. transfer says whether the wrapper takes over
            /// the reference it is given.
            /// </summary>
            protected JSONResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='NetworkHelper$JSONResponse']/constructor[@name='NetworkHelper.JSONResponse' and count(parameter)=2 and parameter[1][@type='org.json.JSONObject'] and parameter[2][@type='int']]"
            [global::Android.Runtime.RegisterAttribute (".ctor", "(Lorg/json/JSONObject;I)V", "")]
            public unsafe JSONResponse (global::Org.Json.JSONObject? @object, int code) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // Returns early when the handle is already bound, so no second Java object is
                // created.
                if (Handle != IntPtr.Zero)
                    return;

                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                    // A null JSON object is passed as a Java null reference. The code is passed as
                    // a plain int.
                    __args [0] = new JniArgumentValue (@object == null ? IntPtr.Zero : ((global::Java.Lang.Object) @object).Handle);
                    __args [1] = new JniArgumentValue (code);
                    // GetType() lets a managed subclass of JSONResponse create the Java class that
                    // stands for it.
                    JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Lorg/json/JSONObject;I)V", GetType (), __args);
                    // Binds the handle before the Java constructor runs, so callbacks made during
                    // construction find this object.
                    SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance ("(Lorg/json/JSONObject;I)V", this, __args);
                } finally {
                    // Keeps the JSON object's wrapper alive until the Java constructor has
                    // finished using its handle.
                    global::System.GC.KeepAlive (@object);
                }
            }

        }
    }
}
