/*
 * Exposes the Java PushMessageManager class and its two nested listener interfaces to C#, so
 * managed code can call into Java and also supply implementations that Java calls back. Calls from
 * C# into Java, such as the constructor and the static IsMarketingCloudPush, go through _members,
 * which caches the JNI class and method lookups. Calls from Java into a managed subclass arrive at
 * the static n_* methods. The runtime finds those methods through the handler names in each
 * Register attribute; they resolve the managed peer for the Java receiver, convert the arguments
 * and forward to the abstract member. Each listener interface has an Invoker, which wraps a
 * Java-implemented listener so C# can call it, and an Implementor, which is a Java object whose
 * calls raise a managed EventHandler.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Org.Json;

namespace Com.Salesforce.Marketingcloud.Messages.Push {
    [global::Android.Runtime.RegisterAttribute ("com/salesforce/marketingcloud/messages/push/PushMessageManager", DoNotGenerateAcw = true)]
    public abstract partial class PushMessageManager : global::Java.Lang.Object {
        /// <summary>
        /// Each of these five constants mirrors a Java static field named in its Register
        /// attribute. Because they are C# const values, the compiler copies the string into every
        /// caller at build time. Editing one here changes neither the Java field nor assemblies
        /// that were already built against it.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("c")]
        public const string C = "com.salesforce.marketingcloud.messages.push.TOKEN_REFRESHED";

        [global::Android.Runtime.RegisterAttribute ("d")]
        public const string D = "com.salesforce.marketingcloud.push.TOKEN_REFRESH_SUCCESSFUL";

        [global::Android.Runtime.RegisterAttribute ("e")]
        public const string E = "com.salesforce.marketingcloud.push.TOKEN_SENDER_ID";

        [global::Android.Runtime.RegisterAttribute ("f")]
        public const string F = "com.salesforce.marketingcloud.notifications.PUSH_ENABLED";

        [global::Android.Runtime.RegisterAttribute ("g")]
        public const string G = "com.salesforce.marketingcloud.push.TOKEN";

        /// <summary>
        /// The Register attribute ties this getter to the Java method isPushEnabled with JNI
        /// signature ()Z, which returns a boolean. It also names GetIsPushEnabledHandler, which the
        /// runtime calls to get the native callback when Java invokes the method on a managed
        /// subclass.
        /// </summary>
        public abstract bool IsPushEnabled {
            [global::Android.Runtime.Register ("isPushEnabled", "()Z", "GetIsPushEnabledHandler")]
            get;
        }

        /// <summary>
        /// When Java calls getPushDebugInfo on a managed subclass, the object this getter returns
        /// is handed back through n_GetPushDebugInfo as a new local JNI reference.
        /// </summary>
        public abstract JSONObject PushDebugInfo {
            [global::Android.Runtime.Register ("getPushDebugInfo", "()Lorg/json/JSONObject;", "GetGetPushDebugInfoHandler")]
            get;
        }

        /// <summary>
        /// Both accessors are registered separately: Java's getPushToken reaches the getter through
        /// n_GetPushToken, which copies the result into a new Java string, and setPushToken reaches
        /// the setter through n_SetPushToken_Ljava_lang_String_, which copies the Java string into
        /// a managed one.
        /// </summary>
        public abstract string PushToken {
            [global::Android.Runtime.Register ("getPushToken", "()Ljava/lang/String;", "GetGetPushTokenHandler")]
            get;
            [global::Android.Runtime.Register ("setPushToken", "(Ljava/lang/String;)V", "GetSetPushToken_Ljava_lang_String_Handler")]
            set;
        }

        [global::Android.Runtime.RegisterAttribute ("disablePush", "()V", "GetDisablePushHandler")]
        public abstract void DisablePush ();

        [global::Android.Runtime.RegisterAttribute ("enablePush", "()V", "GetEnablePushHandler")]
        public abstract void EnablePush ();

        /// <summary>
        /// The dictionary a managed override receives is a view over the Java Map built in
        /// n_HandleMessage_Ljava_util_Map_, not a managed copy. The boolean result is returned to
        /// the Java caller unchanged.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("handleMessage", "(Ljava/util/Map;)Z", "GetHandleMessage_Ljava_util_Map_Handler")]
        public abstract bool HandleMessage (global::System.Collections.Generic.IDictionary<string, string> p0);

        /// <summary>
        /// The listener a managed override receives is either the managed object that Java was
        /// given, or an ISilentPushListenerInvoker wrapping a listener that was written in Java.
        /// </summary>
        [global::Android.Runtime.Register ("registerSilentPushListener", "(Lcom/salesforce/marketingcloud/messages/push/PushMessageManager$SilentPushListener;)V", "GetRegisterSilentPushListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_SilentPushListener_Handler")]
        public abstract void RegisterSilentPushListener (global::Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.ISilentPushListener p0);

        /// <summary>
        /// Like the silent push registration, the argument is resolved through GetObject, so a
        /// listener written in Java arrives wrapped in IPushTokenRefreshListenerInvoker.
        /// </summary>
        [global::Android.Runtime.Register ("registerTokenRefreshListener", "(Lcom/salesforce/marketingcloud/messages/push/PushMessageManager$PushTokenRefreshListener;)V", "GetRegisterTokenRefreshListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_PushTokenRefreshListener_Handler")]
        public abstract void RegisterTokenRefreshListener (global::Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.IPushTokenRefreshListener p0);

        [global::Android.Runtime.Register ("unregisterSilentPushListener", "(Lcom/salesforce/marketingcloud/messages/push/PushMessageManager$SilentPushListener;)V", "GetUnregisterSilentPushListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_SilentPushListener_Handler")]
        public abstract void UnregisterSilentPushListener (global::Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.ISilentPushListener p0);

        [global::Android.Runtime.Register ("unregisterTokenRefreshListener", "(Lcom/salesforce/marketingcloud/messages/push/PushMessageManager$PushTokenRefreshListener;)V", "GetUnregisterTokenRefreshListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_PushTokenRefreshListener_Handler")]
        public abstract void UnregisterTokenRefreshListener (global::Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.IPushTokenRefreshListener p0);

        /// <summary>
        /// Returns the raw JNI handle of the Java PushMessageManager class held by _members, for
        /// code that needs the class reference itself rather than an instance.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Gives the base Java.Lang.Object access to the cached class and member lookups for this
        /// type, so inherited machinery resolves methods against the right Java class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// The runtime compares an instance's class against this handle when deciding how to
        /// dispatch non-virtual versus overridden calls. Here it is the declared Java class, not
        /// the object's runtime class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Managed type paired with ThresholdClass. A subclass whose GetType differs from this is
        /// treated as a managed override whose calls must go through Java.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used when a Java object already exists and only a managed wrapper is needed. transfer
        /// says whether the wrapper takes over the passed reference or must leave it to the caller.
        /// </summary>
        protected PushMessageManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Creates a new Java instance for a managed subclass. The base is first given a zero
        /// handle, so no Java object exists until the body runs.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
        public unsafe PushMessageManager () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle can already be set here when the runtime is building the managed peer for a
            // Java object that was created first. In that case no second Java instance is made.
            if (Handle != IntPtr.Zero)
                return;

            try {

                // GetType() is passed rather than the declared type, so a managed subclass gets
                // its own Java-side peer class that routes overridden methods back to C#.
                var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
                // The new local reference is handed to the wrapper, which takes ownership via
                // TransferLocalRef. FinishCreateInstance must run after this, because it needs the
                // handle to run the Java constructor on the allocated object.
                SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

        /// <summary>
        /// Holds the JNI class lookup and method ID caches for the Java PushMessageManager class.
        /// Every static and instance call through _members, as well as class_ref and
        /// ThresholdClass, depends on it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/push/PushMessageManager", typeof (PushMessageManager));

        /// <summary>
        /// Caches the delegate handed to JNI for isPushEnabled. Keeping it in a static field also
        /// keeps the delegate reachable, so the garbage collector cannot reclaim it while Java
        /// still holds the native function pointer.
        /// </summary>
        static Delegate cb_isPushEnabled;
#pragma warning disable 0169
        /// <summary>
        /// The runtime calls this by the name given in the IsPushEnabled Register attribute. The
        /// delegate is built on first use and reused on later calls.
        /// </summary>
        static Delegate GetIsPushEnabledHandler ()
        {
            if (cb_isPushEnabled == null)
                cb_isPushEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsPushEnabled);
            return cb_isPushEnabled;
        }

        /// <summary>
        /// Native entry point Java reaches when a managed subclass overrides isPushEnabled. It
        /// looks up the managed peer for native__this and returns the subclass's property value.
        /// </summary>
        static bool n_IsPushEnabled (IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer is used because the reference to this belongs to the Java caller's
            // frame. The wrapper must not delete it.
            var __this = global::Java.Lang.Object.GetObject<Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsPushEnabled;
        }
#pragma warning restore 0169

        static Delegate cb_getPushDebugInfo;
#pragma warning disable 0169
        static Delegate GetGetPushDebugInfoHandler ()
        {
            if (cb_getPushDebugInfo == null)
                cb_getPushDebugInfo = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPushDebugInfo);
            return cb_getPushDebugInfo;
        }

        /// <summary>
        /// Returns the debug info as a fresh local reference. JNI accepts a local reference as a
        /// native method's return value, and Java then owns it.
        /// </summary>
        static IntPtr n_GetPushDebugInfo (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.PushDebugInfo);
        }
#pragma warning restore 0169

        static Delegate cb_getPushToken;
#pragma warning disable 0169
        static Delegate GetGetPushTokenHandler ()
        {
            if (cb_getPushToken == null)
                cb_getPushToken = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetPushToken);
            return cb_getPushToken;
        }

        /// <summary>
        /// Copies the managed token into a new Java string and returns its local reference to the
        /// Java caller.
        /// </summary>
        static IntPtr n_GetPushToken (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString (__this.PushToken);
        }
#pragma warning restore 0169

        static Delegate cb_setPushToken_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetSetPushToken_Ljava_lang_String_Handler ()
        {
            if (cb_setPushToken_Ljava_lang_String_ == null)
                cb_setPushToken_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetPushToken_Ljava_lang_String_);
            return cb_setPushToken_Ljava_lang_String_;
        }

        /// <summary>
        /// Handles setPushToken. The incoming Java string is copied to a managed string and
        /// assigned through the abstract setter.
        /// </summary>
        static void n_SetPushToken_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // DoNotTransfer leaves the string reference with the Java caller. Only its contents
            // are copied.
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.PushToken = p0;
        }
#pragma warning restore 0169

        static Delegate cb_disablePush;
#pragma warning disable 0169
        static Delegate GetDisablePushHandler ()
        {
            if (cb_disablePush == null)
                cb_disablePush = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_DisablePush);
            return cb_disablePush;
        }

        /// <summary>
        /// Takes no arguments and returns nothing. It resolves the peer and calls DisablePush;
        /// n_EnablePush below follows the same pattern.
        /// </summary>
        static void n_DisablePush (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.DisablePush ();
        }
#pragma warning restore 0169

        static Delegate cb_enablePush;
#pragma warning disable 0169
        static Delegate GetEnablePushHandler ()
        {
            if (cb_enablePush == null)
                cb_enablePush = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_EnablePush);
            return cb_enablePush;
        }

        static void n_EnablePush (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.EnablePush ();
        }
#pragma warning restore 0169

        static Delegate cb_handleMessage_Ljava_util_Map_;
#pragma warning disable 0169
        static Delegate GetHandleMessage_Ljava_util_Map_Handler ()
        {
            if (cb_handleMessage_Ljava_util_Map_ == null)
                cb_handleMessage_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_HandleMessage_Ljava_util_Map_);
            return cb_handleMessage_Ljava_util_Map_;
        }

        /// <summary>
        /// Wraps the incoming java.util.Map as a JavaDictionary without taking ownership of the
        /// reference. The override reads the Java map through it, and its boolean answer goes
        /// straight back to Java.
        /// </summary>
        static bool n_HandleMessage_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
            bool __ret = __this.HandleMessage (p0);
            return __ret;
        }
#pragma warning restore 0169

        /// <summary>
        /// Static call into Java, unlike the abstract members, which are overridden in C#. It
        /// converts the dictionary to a Java Map and asks the Java class method
        /// isMarketingCloudPush about it.
        /// </summary>
        [Register ("isMarketingCloudPush", "(Ljava/util/Map;)Z", "")]
        public static unsafe bool IsMarketingCloudPush (IDictionary<string, string> p0)
        {
            // Produces a local reference to a Java Map holding p0's entries. The finally block
            // must delete it, or repeated calls could exhaust the JNI local reference table.
            IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
            try {
                // A single argument slot is allocated on the stack to match the one Map parameter
                // in the signature (Ljava/util/Map;)Z.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                // The method is looked up by name and signature in _members' static method cache.
                // After the first call, the lookup is reused.
                var __rm = _members.StaticMethods.InvokeBooleanMethod ("isMarketingCloudPush.(Ljava/util/Map;)Z", __args);
                return __rm;
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
                // Keeps p0 reachable until the Java call has returned, so it cannot be collected
                // while Java may still be working with data converted from it.
                GC.KeepAlive (p0);
            }
        }

        static Delegate cb_registerSilentPushListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_SilentPushListener_;
#pragma warning disable 0169
        static Delegate GetRegisterSilentPushListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_SilentPushListener_Handler ()
        {
            if (cb_registerSilentPushListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_SilentPushListener_ == null)
                cb_registerSilentPushListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_SilentPushListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterSilentPushListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_SilentPushListener_);
            return cb_registerSilentPushListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_SilentPushListener_;
        }

        /// <summary>
        /// Converts the Java listener reference to its managed form with the ISilentPushListener
        /// interface type. A listener implemented in Java is wrapped in ISilentPushListenerInvoker,
        /// while one created from C# yields the original managed object.
        /// </summary>
        static void n_RegisterSilentPushListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_SilentPushListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = global::Java.Lang.Object.GetObject<Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.ISilentPushListener> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.RegisterSilentPushListener (p0);
        }
#pragma warning restore 0169

        static Delegate cb_registerTokenRefreshListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_PushTokenRefreshListener_;
#pragma warning disable 0169
        static Delegate GetRegisterTokenRefreshListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_PushTokenRefreshListener_Handler ()
        {
            if (cb_registerTokenRefreshListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_PushTokenRefreshListener_ == null)
                cb_registerTokenRefreshListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_PushTokenRefreshListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterTokenRefreshListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_PushTokenRefreshListener_);
            return cb_registerTokenRefreshListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_PushTokenRefreshListener_;
        }

        /// <summary>
        /// Same resolution as the silent push registration, using IPushTokenRefreshListener, so
        /// Java-only listeners come back wrapped in IPushTokenRefreshListenerInvoker.
        /// </summary>
        static void n_RegisterTokenRefreshListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_PushTokenRefreshListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = global::Java.Lang.Object.GetObject<Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.IPushTokenRefreshListener> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.RegisterTokenRefreshListener (p0);
        }
#pragma warning restore 0169

        static Delegate cb_unregisterSilentPushListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_SilentPushListener_;
#pragma warning disable 0169
        static Delegate GetUnregisterSilentPushListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_SilentPushListener_Handler ()
        {
            if (cb_unregisterSilentPushListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_SilentPushListener_ == null)
                cb_unregisterSilentPushListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_SilentPushListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UnregisterSilentPushListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_SilentPushListener_);
            return cb_unregisterSilentPushListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_SilentPushListener_;
        }

        /// <summary>
        /// The unregister path resolves the listener the same way as the register path. Whether the
        /// abstract method recognises it as the one registered earlier depends on the subclass's
        /// comparison.
        /// </summary>
        static void n_UnregisterSilentPushListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_SilentPushListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = global::Java.Lang.Object.GetObject<Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.ISilentPushListener> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.UnregisterSilentPushListener (p0);
        }
#pragma warning restore 0169

        static Delegate cb_unregisterTokenRefreshListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_PushTokenRefreshListener_;
#pragma warning disable 0169
        static Delegate GetUnregisterTokenRefreshListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_PushTokenRefreshListener_Handler ()
        {
            if (cb_unregisterTokenRefreshListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_PushTokenRefreshListener_ == null)
                cb_unregisterTokenRefreshListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_PushTokenRefreshListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UnregisterTokenRefreshListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_PushTokenRefreshListener_);
            return cb_unregisterTokenRefreshListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_PushTokenRefreshListener_;
        }

        static void n_UnregisterTokenRefreshListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_PushTokenRefreshListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = global::Java.Lang.Object.GetObject<Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.IPushTokenRefreshListener> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.UnregisterTokenRefreshListener (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Managed wrapper for a PushTokenRefreshListener that exists only in Java. The interface's
        /// Register attribute names this type, so the runtime builds it whenever such an object
        /// crosses into C#.
        /// </summary>
        [Register ("com/salesforce/marketingcloud/messages/push/PushMessageManager$PushTokenRefreshListener", DoNotGenerateAcw=true)]
        internal class IPushTokenRefreshListenerInvoker : global::Java.Lang.Object, IPushTokenRefreshListener {
            /// <summary>
            /// A global reference to the wrapped object's actual runtime class, not to the
            /// interface. Method IDs are looked up against it, and Dispose releases it.
            /// </summary>
            IntPtr class_ref;
            /// <summary>
            /// The interface class itself, used only by Validate to check that a handle really
            /// implements PushTokenRefreshListener.
            /// </summary>
            static IntPtr java_class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass {
                // Unlike the outer class, dispatch here is checked against the concrete Java class
                // of the wrapped object held in class_ref.
                get { return class_ref; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Hides the base GetObject so callers get a result typed as the listener interface.
            /// The runtime returns an existing peer if one is registered for the handle.
            /// </summary>
            public static new global::Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.IPushTokenRefreshListener GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.IPushTokenRefreshListener> (handle, transfer);
            }

            /// <summary>
            /// Runs as part of the base constructor argument, so an object that does not implement
            /// the interface is rejected before any wrapper state is created.
            /// </summary>
            static IntPtr Validate (IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                            JNIEnv.GetClassNameFromInstance (handle), "com.salesforce.marketingcloud.messages.push.PushMessageManager.PushTokenRefreshListener"));
                return handle;
            }

            /// <summary>
            /// class_ref is cleared after its global reference is deleted. A second Dispose then
            /// skips the delete instead of freeing the same reference twice.
            /// </summary>
            protected override void Dispose (bool disposing)
            {
                if (class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (class_ref);
                class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            /// <summary>
            /// The object's class is obtained as a local reference, promoted to a global one so it
            /// survives past this JNI frame, and the local reference is then released.
            /// </summary>
            public IPushTokenRefreshListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
                class_ref = JNIEnv.NewGlobalRef (local_ref);
                JNIEnv.DeleteLocalRef (local_ref);
            }

            static Delegate cb_onTokenRefreshed_Ljava_lang_String_;
#pragma warning disable 0169
            static Delegate GetOnTokenRefreshed_Ljava_lang_String_Handler ()
            {
                if (cb_onTokenRefreshed_Ljava_lang_String_ == null)
                    cb_onTokenRefreshed_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnTokenRefreshed_Ljava_lang_String_);
                return cb_onTokenRefreshed_Ljava_lang_String_;
            }

            /// <summary>
            /// Java reaches this when a managed implementation of the interface is called. It
            /// copies the string argument and forwards to the managed OnTokenRefreshed.
            /// </summary>
            static void n_OnTokenRefreshed_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.IPushTokenRefreshListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
                __this.OnTokenRefreshed (p0);
            }
#pragma warning restore 0169

            /// <summary>
            /// Cached per instance, because the method ID is resolved against this object's own
            /// class_ref, which can differ between wrappers.
            /// </summary>
            IntPtr id_onTokenRefreshed_Ljava_lang_String_;
            /// <summary>
            /// Calls onTokenRefreshed on the wrapped Java object. The managed string is copied into
            /// a new Java string, whose local reference is deleted after the call.
            /// </summary>
            public unsafe void OnTokenRefreshed (string p0)
            {
                // Looked up on the first call only; IntPtr.Zero marks the ID as not yet resolved.
                if (id_onTokenRefreshed_Ljava_lang_String_ == IntPtr.Zero)
                    id_onTokenRefreshed_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onTokenRefreshed", "(Ljava/lang/String;)V");
                IntPtr native_p0 = JNIEnv.NewString (p0);
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_p0);
                JNIEnv.CallVoidMethod  (Handle, id_onTokenRefreshed_Ljava_lang_String_, __args);
                JNIEnv.DeleteLocalRef (native_p0);
            }

            static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/push/PushMessageManager$PushTokenRefreshListener", typeof (PushMessageManager.IPushTokenRefreshListenerInvoker));

        }

        /// <summary>
        /// Carries the string passed to onTokenRefreshed to handlers of the token refresh event.
        /// The value is stored as received, including null.
        /// </summary>
        public class PushTokenRefreshEventArgs : global::System.EventArgs {
            private string p0;
            public PushTokenRefreshEventArgs (string p0)
            {
                this.p0 = p0;
            }
            public string P0 => p0;
        }

        /// <summary>
        /// A Java object whose onTokenRefreshed calls come back into C# and are raised as the
        /// Handler event. This lets a plain EventHandler act as a PushTokenRefreshListener.
        /// </summary>
        [global::Android.Runtime.Register ("mono/com/salesforce/marketingcloud/messages/push/PushMessageManager_PushTokenRefreshListenerImplementor")]
        internal sealed class IPushTokenRefreshListenerImplementor : global::Java.Lang.Object, IPushTokenRefreshListener {
            /// <summary>
            /// Passed as the sender argument to every Handler invocation. It is usually the object
            /// that exposes the event.
            /// </summary>
            object sender;

            /// <summary>
            /// The base constructor allocates the Java object and takes its local reference;
            /// FinishCreateInstance then runs the Java no-argument constructor on it. The sender is
            /// stored only after both have completed.
            /// </summary>
            public IPushTokenRefreshListenerImplementor (object sender) :
                base (
                    global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/salesforce/marketingcloud/messages/push/PushMessageManager_PushTokenRefreshListenerImplementor", "()V"), 
                    JniHandleOwnership.TransferLocalRef)
            {
                global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
                this.sender = sender;
            }

            /// <summary>
            /// A public field rather than an event, so callers combine and remove delegates on it
            /// directly. When it is null, the listener does nothing.
            /// </summary>
            public global::System.EventHandler<global::Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.PushTokenRefreshEventArgs> Handler;

            public void OnTokenRefreshed (string p0)
            {
                // Copying Handler to a local first means that if another thread sets the field to
                // null between the check and the call, the copy is still invoked rather than a
                // null delegate.
                global::System.EventHandler<global::Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.PushTokenRefreshEventArgs> __h = Handler;
                if (__h != null)
                    __h (sender, new global::Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.PushTokenRefreshEventArgs (p0));
            }

            /// <summary>
            /// True once every handler has been removed. Callers can use this to decide whether the
            /// Java listener is still needed and can be unregistered.
            /// </summary>
            internal static bool __IsEmpty (global::Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.IPushTokenRefreshListenerImplementor value)
            {
                return value.Handler == null;
            }
        }

        /// <summary>
        /// Managed wrapper for a SilentPushListener implemented only in Java. Its structure,
        /// reference handling and Validate check match IPushTokenRefreshListenerInvoker; only the
        /// interface and the forwarded method differ.
        /// </summary>
        [Register ("com/salesforce/marketingcloud/messages/push/PushMessageManager$SilentPushListener", DoNotGenerateAcw=true)]
        internal class ISilentPushListenerInvoker : global::Java.Lang.Object, ISilentPushListener {
            /// <summary>
            /// Global reference to the wrapped object's concrete class. It is created in the
            /// constructor and released in Dispose.
            /// </summary>
            IntPtr class_ref;
            static IntPtr java_class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            public static new global::Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.ISilentPushListener GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.ISilentPushListener> (handle, transfer);
            }

            static IntPtr Validate (IntPtr handle)
            {
                // Throws InvalidCastException naming both the actual Java class and the expected
                // interface, before the base constructor accepts the handle.
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                            JNIEnv.GetClassNameFromInstance (handle), "com.salesforce.marketingcloud.messages.push.PushMessageManager.SilentPushListener"));
                return handle;
            }

            /// <summary>
            /// Deletes the class global reference at most once, then lets the base release the
            /// object handle.
            /// </summary>
            protected override void Dispose (bool disposing)
            {
                if (class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (class_ref);
                class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            /// <summary>
            /// Handle is already set by the base constructor, so the class lookup here works on the
            /// validated object.
            /// </summary>
            public ISilentPushListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
                class_ref = JNIEnv.NewGlobalRef (local_ref);
                JNIEnv.DeleteLocalRef (local_ref);
            }

            static Delegate cb_silentPushReceived_Ljava_util_Map_;
#pragma warning disable 0169
            static Delegate GetSilentPushReceived_Ljava_util_Map_Handler ()
            {
                if (cb_silentPushReceived_Ljava_util_Map_ == null)
                    cb_silentPushReceived_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SilentPushReceived_Ljava_util_Map_);
                return cb_silentPushReceived_Ljava_util_Map_;
            }

            /// <summary>
            /// Java reaches this for managed implementations. The Map stays owned by Java, and the
            /// managed side sees it through a JavaDictionary view.
            /// </summary>
            static void n_SilentPushReceived_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.ISilentPushListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var p0 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
                __this.SilentPushReceived (p0);
            }
#pragma warning restore 0169

            /// <summary>
            /// Method ID resolved lazily against this instance's class_ref and reused on later
            /// calls.
            /// </summary>
            IntPtr id_silentPushReceived_Ljava_util_Map_;
            /// <summary>
            /// Converts the dictionary into a Java Map local reference, calls silentPushReceived on
            /// the wrapped object, and then deletes the local reference.
            /// </summary>
            public unsafe void SilentPushReceived (global::System.Collections.Generic.IDictionary<string, string> p0)
            {
                if (id_silentPushReceived_Ljava_util_Map_ == IntPtr.Zero)
                    id_silentPushReceived_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "silentPushReceived", "(Ljava/util/Map;)V");
                IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_p0);
                JNIEnv.CallVoidMethod  (Handle, id_silentPushReceived_Ljava_util_Map_, __args);
                JNIEnv.DeleteLocalRef (native_p0);
            }

            static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/push/PushMessageManager$SilentPushListener", typeof (PushMessageManager.ISilentPushListenerInvoker));

        }

        /// <summary>
        /// Carries the payload of a silent push to event handlers. It keeps the dictionary
        /// reference it was given rather than copying it, so changes made through one handler are
        /// visible to the next.
        /// </summary>
        public class SilentPushEventArgs : global::System.EventArgs {
            private IDictionary<string, string> p0;
            public SilentPushEventArgs (IDictionary<string, string> p0)
            {
                this.p0 = p0;
            }
            public IDictionary<string, string> P0 => p0;
        }

        /// <summary>
        /// A Java object that turns silentPushReceived calls into invocations of Handler with the
        /// stored sender. It follows the same construction order as the token refresh implementor.
        /// </summary>
        [global::Android.Runtime.Register ("mono/com/salesforce/marketingcloud/messages/push/PushMessageManager_SilentPushListenerImplementor")]
        internal sealed class ISilentPushListenerImplementor : global::Java.Lang.Object, ISilentPushListener {
            object sender;

            public ISilentPushListenerImplementor (object sender) :
                base (
                    global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/salesforce/marketingcloud/messages/push/PushMessageManager_SilentPushListenerImplementor", "()V"), 
                    JniHandleOwnership.TransferLocalRef)
            {
                // Runs the Java constructor only after the base has taken ownership of the
                // allocated object's local reference.
                global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
                this.sender = sender;
            }

            /// <summary>
            /// Left null until a delegate is assigned. While it is null, SilentPushReceived ignores
            /// incoming pushes.
            /// </summary>
            public global::System.EventHandler<global::Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.SilentPushEventArgs> Handler;

            public void SilentPushReceived (global::System.Collections.Generic.IDictionary<string, string> p0)
            {
                // Reads Handler once, so a concurrent removal cannot turn the call into a null
                // dereference.
                global::System.EventHandler<global::Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.SilentPushEventArgs> __h = Handler;
                if (__h != null)
                    __h (sender, new global::Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.SilentPushEventArgs (p0));
            }

            /// <summary>
            /// Reports whether any handler remains attached to this implementor.
            /// </summary>
            internal static bool __IsEmpty (global::Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager.ISilentPushListenerImplementor value)
            {
                return value.Handler == null;
            }
        }

        /// <summary>
        /// The third Register argument names IPushTokenRefreshListenerInvoker, which the runtime
        /// constructs whenever a Java object of this interface has no managed peer yet.
        /// </summary>
        [Register ("com/salesforce/marketingcloud/messages/push/PushMessageManager$PushTokenRefreshListener", "", "Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager/IPushTokenRefreshListenerInvoker")]
        public interface IPushTokenRefreshListener : IJavaObject, IDisposable, IJavaPeerable {
            /// <summary>
            /// The handler string names both the method that supplies the native callback and the
            /// type that declares it, because that method lives in the invoker rather than in the
            /// interface.
            /// </summary>
            [Register ("onTokenRefreshed", "(Ljava/lang/String;)V", "GetOnTokenRefreshed_Ljava_lang_String_Handler:Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager/IPushTokenRefreshListenerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
            void OnTokenRefreshed (string p0);
        }

        /// <summary>
        /// Listener for silent pushes. The Register attribute points at ISilentPushListenerInvoker,
        /// which wraps Java implementations of this interface for use from C#.
        /// </summary>
        [Register ("com/salesforce/marketingcloud/messages/push/PushMessageManager$SilentPushListener", "", "Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager/ISilentPushListenerInvoker")]
        public interface ISilentPushListener : IJavaObject, IDisposable, IJavaPeerable {
            /// <summary>
            /// As with onTokenRefreshed, the handler string names
            /// GetSilentPushReceived_Ljava_util_Map_Handler in the invoker type. Managed
            /// implementations are reached from Java through that handler.
            /// </summary>
            [Register ("silentPushReceived", "(Ljava/util/Map;)V", "GetSilentPushReceived_Ljava_util_Map_Handler:Com.Salesforce.Marketingcloud.Messages.Push.PushMessageManager/ISilentPushListenerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
            void SilentPushReceived (global::System.Collections.Generic.IDictionary<string, string> p0);
        }
    }
}
