/*
 * Binds the abstract Java NotificationManager class so C# code can call its static helpers and
 * subclass it. The static methods pack their arguments into JNI value arrays and invoke the Java
 * statics through the shared _members table, keyed by method name plus JNI signature. The abstract
 * instance methods run the other way: each has a static handler and a cached delegate that the
 * runtime uses when Java calls the method on a C#-backed instance. The handler converts the
 * handles and calls the C# override. The ShouldShowNotification event is layered on
 * SetShouldShowNotificationListener; it keeps one listener object per manager in a weak reference
 * and adds or removes delegates on it.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Salesforce.Marketingcloud.Notifications
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/class[@name='NotificationManager']"
    [global::Android.Runtime.Register("com/salesforce/marketingcloud/notifications/NotificationManager", DoNotGenerateAcw = true)]
    public abstract partial class NotificationManager : global::Java.Lang.Object
    {
        // Metadata.xml XPath field reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/class[@name='NotificationManager']/field[@name='DEFAULT_CHANNEL_ID']"
        [Register("DEFAULT_CHANNEL_ID")]
        public const string DefaultChannelId = "com.salesforce.marketingcloud.DEFAULT_CHANNEL";

        /// <summary>
        /// Class-wide JNI metadata for NotificationManager. The static helpers resolve their Java
        /// methods through it, and class_ref, ThresholdClass and ThresholdType read from it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/notifications/NotificationManager", typeof (NotificationManager));

        /// <summary>
        /// Declared new to hide the inherited member. It returns the Java class handle held by
        /// _members on each read rather than storing a separate reference.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Gives the runtime the shared metadata for this class, including the static-method table
        /// used below.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {
                return _members;
            }
        }

        /// <summary>
        /// Reports this class's own Java class, whereas the interface invokers report the wrapped
        /// object's class captured at construction.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// The managed type registered with _members.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object instead of creating one: the handle and its ownership go
        /// straight to the base class.
        /// </summary>
        protected NotificationManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Holds the delegate that the runtime binds to areNotificationsEnabled for C# subclasses.
        /// It stays null until first requested through the handler named in the Register attribute
        /// on AreNotificationsEnabled.
        /// </summary>
        private static Delegate cb_areNotificationsEnabled;
#pragma warning disable 0169
        static Delegate GetAreNotificationsEnabledHandler ()
        {
            // The delegate is created on first request and then reused, so repeated lookups get
            // the same one.
            if (cb_areNotificationsEnabled == null)
                cb_areNotificationsEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_AreNotificationsEnabled);
            return cb_areNotificationsEnabled;
        }

        /// <summary>
        /// Runs when Java calls areNotificationsEnabled on an object implemented by a C# subclass.
        /// The this-handle is mapped to that managed instance, the abstract method dispatches to
        /// the override, and its bool becomes the JNI return value.
        /// </summary>
        static bool n_AreNotificationsEnabled (IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer, because the Java caller still owns this reference.
            global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.AreNotificationsEnabled ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached delegate for the disableNotifications connector; it follows the same lazy pattern
        /// as cb_areNotificationsEnabled.
        /// </summary>
        private static Delegate cb_disableNotifications;
#pragma warning disable 0169
        static Delegate GetDisableNotificationsHandler ()
        {
            if (cb_disableNotifications == null)
                cb_disableNotifications = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_DisableNotifications);
            return cb_disableNotifications;
        }

        /// <summary>
        /// Java-to-C# path for disableNotifications: resolves the managed instance and calls its
        /// override, with no arguments and no result.
        /// </summary>
        static void n_DisableNotifications (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.DisableNotifications ();
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached delegate for the enableNotifications connector, filled on first request.
        /// </summary>
        private static Delegate cb_enableNotifications;
#pragma warning disable 0169
        static Delegate GetEnableNotificationsHandler ()
        {
            if (cb_enableNotifications == null)
                cb_enableNotifications = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_EnableNotifications);
            return cb_enableNotifications;
        }

        /// <summary>
        /// Java-to-C# path for enableNotifications, mirroring n_DisableNotifications.
        /// </summary>
        static void n_EnableNotifications (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.EnableNotifications ();
        }
#pragma warning restore 0169

        private static Delegate cb_registerNotificationMessageDisplayedListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_NotificationMessageDisplayedListener_;
#pragma warning disable 0169
        /// <summary>
        /// The _JniMarshal_PPL_V shape fits env, this and one object argument with no result,
        /// matching n_RegisterNotificationMessageDisplayedListener.
        /// </summary>
        static Delegate GetRegisterNotificationMessageDisplayedListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_NotificationMessageDisplayedListener_Handler ()
        {
            if (cb_registerNotificationMessageDisplayedListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_NotificationMessageDisplayedListener_ == null)
                cb_registerNotificationMessageDisplayedListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_NotificationMessageDisplayedListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterNotificationMessageDisplayedListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_NotificationMessageDisplayedListener_);
            return cb_registerNotificationMessageDisplayedListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_NotificationMessageDisplayedListener_;
        }

        /// <summary>
        /// Converts the listener argument before calling the override. GetObject returns the
        /// existing C# object if the listener came from C#. Otherwise it wraps the Java listener in
        /// INotificationMessageDisplayedListenerInvoker, as named in the interface's Register
        /// attribute, so the override can call it either way.
        /// </summary>
        static void n_RegisterNotificationMessageDisplayedListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_NotificationMessageDisplayedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.INotificationMessageDisplayedListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.INotificationMessageDisplayedListener> (native_p0, JniHandleOwnership.DoNotTransfer);
            // The null-forgiving operator only quiets the nullable warning; a null listener from
            // Java reaches the override as null.
            __this.RegisterNotificationMessageDisplayedListener (p0!);
        }
#pragma warning restore 0169

        private static Delegate cb_setShouldShowNotificationListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_ShouldShowNotificationListener_;
#pragma warning disable 0169
        static Delegate GetSetShouldShowNotificationListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_ShouldShowNotificationListener_Handler ()
        {
            // Built on first request and cached, like the other connector delegates.
            if (cb_setShouldShowNotificationListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_ShouldShowNotificationListener_ == null)
                cb_setShouldShowNotificationListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_ShouldShowNotificationListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetShouldShowNotificationListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_ShouldShowNotificationListener_);
            return cb_setShouldShowNotificationListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_ShouldShowNotificationListener_;
        }

        /// <summary>
        /// Java-to-C# path for setShouldShowNotificationListener. The listener arrives as an
        /// IShouldShowNotificationListener: either the original C# object or an invoker around the
        /// Java one.
        /// </summary>
        static void n_SetShouldShowNotificationListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_ShouldShowNotificationListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.IShouldShowNotificationListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.IShouldShowNotificationListener> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetShouldShowNotificationListener (p0!);
        }
#pragma warning restore 0169

        private static Delegate cb_unregisterNotificationMessageDisplayedListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_NotificationMessageDisplayedListener_;
#pragma warning disable 0169
        static Delegate GetUnregisterNotificationMessageDisplayedListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_NotificationMessageDisplayedListener_Handler ()
        {
            if (cb_unregisterNotificationMessageDisplayedListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_NotificationMessageDisplayedListener_ == null)
                cb_unregisterNotificationMessageDisplayedListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_NotificationMessageDisplayedListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UnregisterNotificationMessageDisplayedListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_NotificationMessageDisplayedListener_);
            return cb_unregisterNotificationMessageDisplayedListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_NotificationMessageDisplayedListener_;
        }

        /// <summary>
        /// Java-to-C# path for unregisterNotificationMessageDisplayedListener. The argument is
        /// resolved the same way as in the register handler before the override is called.
        /// </summary>
        static void n_UnregisterNotificationMessageDisplayedListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_NotificationMessageDisplayedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.INotificationMessageDisplayedListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.INotificationMessageDisplayedListener> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.UnregisterNotificationMessageDisplayedListener (p0!);
        }
#pragma warning restore 0169

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/class[@name='NotificationManager']/constructor[@name='NotificationManager' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public unsafe NotificationManager () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle here means a Java object is already attached to this instance, so
            // the constructor returns early instead of creating a second one.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // Passing this.GetType() makes the runtime create the Java class registered for
                // the actual subclass, so Java calls on the new object can reach the C# overrides.
                var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
                // The handle is attached, taking over the local reference, before the Java
                // constructor runs, so any callback during construction finds this instance.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Runs the Java no-argument constructor on the already allocated object.
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/class[@name='NotificationManager']/method[@name='areNotificationsEnabled' and count(parameter)=0]"
        [Register ("areNotificationsEnabled", "()Z", "GetAreNotificationsEnabledHandler")]
        public abstract bool AreNotificationsEnabled ();

        // Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/class[@name='NotificationManager']/method[@name='cancelNotificationMessage' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.salesforce.marketingcloud.notifications.NotificationMessage']]"
        [Register ("cancelNotificationMessage", "(Landroid/content/Context;Lcom/salesforce/marketingcloud/notifications/NotificationMessage;)V", "")]
        public static unsafe void CancelNotificationMessage (global::Android.Content.Context p0, global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p1)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // Null arguments go to Java as null references; otherwise the existing handle is
                // passed without creating a new reference.
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                __args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                // The key is the Java method name and its JNI signature joined by a dot. _members
                // resolves the static method from it, so the string must match the Java
                // declaration exactly.
                _members.StaticMethods.InvokeVoidMethod ("cancelNotificationMessage.(Landroid/content/Context;Lcom/salesforce/marketingcloud/notifications/NotificationMessage;)V", __args);
            } finally {
                // KeepAlive keeps both wrappers reachable until the JNI call has returned, so
                // finalization cannot release their handles mid-call.
                global::System.GC.KeepAlive (p0);
                global::System.GC.KeepAlive (p1);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/class[@name='NotificationManager']/method[@name='createDefaultNotificationChannel' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register ("createDefaultNotificationChannel", "(Landroid/content/Context;)Ljava/lang/String;", "")]
        public static unsafe string? CreateDefaultNotificationChannel (global::Android.Content.Context p0)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // Same null handling as the other static helpers: a null Context is sent as a null
                // reference.
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod ("createDefaultNotificationChannel.(Landroid/content/Context;)Ljava/lang/String;", __args);
                // TransferLocalRef lets GetString release the returned local reference after
                // copying it into a managed string; a null Java result yields null.
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::System.GC.KeepAlive (p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/class[@name='NotificationManager']/method[@name='createDefaultNotificationChannel' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='boolean']]"
        [Register ("createDefaultNotificationChannel", "(Landroid/content/Context;Z)Ljava/lang/String;", "")]
        public static unsafe string? CreateDefaultNotificationChannel (global::Android.Content.Context p0, bool p1)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // The bool is sent as a JNI boolean. The Z in the signature key selects this
                // overload rather than the one-argument form.
                __args [1] = new JniArgumentValue (p1);
                var __rm = _members.StaticMethods.InvokeObjectMethod ("createDefaultNotificationChannel.(Landroid/content/Context;Z)Ljava/lang/String;", __args);
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::System.GC.KeepAlive (p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/class[@name='NotificationManager']/method[@name='disableNotifications' and count(parameter)=0]"
        [Register ("disableNotifications", "()V", "GetDisableNotificationsHandler")]
        public abstract void DisableNotifications ();

        // Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/class[@name='NotificationManager']/method[@name='enableNotifications' and count(parameter)=0]"
        [Register ("enableNotifications", "()V", "GetEnableNotificationsHandler")]
        public abstract void EnableNotifications ();

        // Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/class[@name='NotificationManager']/method[@name='extractMessage' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
        [Register ("extractMessage", "(Landroid/content/Intent;)Lcom/salesforce/marketingcloud/notifications/NotificationMessage;", "")]
        public static unsafe global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage? ExtractMessage (global::Android.Content.Intent p0)
        {
            // The try/finally keeps p0 alive even if the call throws.
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod ("extractMessage.(Landroid/content/Intent;)Lcom/salesforce/marketingcloud/notifications/NotificationMessage;", __args);
                // The wrapper takes over the returned message's local reference. If that Java
                // object already has a managed instance, that instance is returned instead of a
                // new one.
                return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                global::System.GC.KeepAlive (p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/class[@name='NotificationManager']/method[@name='getDefaultNotificationBuilder' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.salesforce.marketingcloud.notifications.NotificationMessage'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='int']]"
        [Register ("getDefaultNotificationBuilder", "(Landroid/content/Context;Lcom/salesforce/marketingcloud/notifications/NotificationMessage;Ljava/lang/String;I)Landroidx/core/app/NotificationCompat$Builder;", "")]
        public static unsafe global::AndroidX.Core.App.NotificationCompat.Builder? GetDefaultNotificationBuilder (global::Android.Content.Context p0, global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p1, string p2, int p3)
        {
            // The managed string is copied into a new Java string before the call. This method
            // owns that local reference and deletes it in finally, whether or not the call throws.
            IntPtr native_p2 = JNIEnv.NewString (p2);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [4];
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                __args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                // Slot order mirrors the signature: Context, message, string, then the int in the
                // last slot as a JNI int.
                __args [2] = new JniArgumentValue (native_p2);
                __args [3] = new JniArgumentValue (p3);
                var __rm = _members.StaticMethods.InvokeObjectMethod ("getDefaultNotificationBuilder.(Landroid/content/Context;Lcom/salesforce/marketingcloud/notifications/NotificationMessage;Ljava/lang/String;I)Landroidx/core/app/NotificationCompat$Builder;", __args);
                return global::Java.Lang.Object.GetObject<global::AndroidX.Core.App.NotificationCompat.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Deletes the temporary Java string. p2 itself needs no KeepAlive, because the
                // Java copy was passed, not the managed string.
                JNIEnv.DeleteLocalRef (native_p2);
                global::System.GC.KeepAlive (p0);
                global::System.GC.KeepAlive (p1);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/class[@name='NotificationManager']/method[@name='redirectIntentForAnalytics' and count(parameter)=4 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.app.PendingIntent'] and parameter[3][@type='com.salesforce.marketingcloud.notifications.NotificationMessage'] and parameter[4][@type='boolean']]"
        [Register ("redirectIntentForAnalytics", "(Landroid/content/Context;Landroid/app/PendingIntent;Lcom/salesforce/marketingcloud/notifications/NotificationMessage;Z)Landroid/app/PendingIntent;", "")]
        public static unsafe global::Android.App.PendingIntent? RedirectIntentForAnalytics (global::Android.Content.Context p0, global::Android.App.PendingIntent? p1, global::Com.Salesforce.Marketingcloud.Notifications.NotificationMessage p2, bool p3)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [4];
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // p1 is the only parameter declared nullable; when null it is sent as a null
                // reference, like the others.
                __args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                __args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
                // The bool goes over as a JNI boolean in the fourth slot, matching the Z just
                // before the return type in the signature.
                __args [3] = new JniArgumentValue (p3);
                var __rm = _members.StaticMethods.InvokeObjectMethod ("redirectIntentForAnalytics.(Landroid/content/Context;Landroid/app/PendingIntent;Lcom/salesforce/marketingcloud/notifications/NotificationMessage;Z)Landroid/app/PendingIntent;", __args);
                // The PendingIntent result is wrapped with TransferLocalRef, so the wrapper owns
                // the returned reference.
                return global::Java.Lang.Object.GetObject<global::Android.App.PendingIntent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // All three object arguments stay reachable until the call completes.
                global::System.GC.KeepAlive (p0);
                global::System.GC.KeepAlive (p1);
                global::System.GC.KeepAlive (p2);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/class[@name='NotificationManager']/method[@name='registerNotificationMessageDisplayedListener' and count(parameter)=1 and parameter[1][@type='com.salesforce.marketingcloud.notifications.NotificationManager.NotificationMessageDisplayedListener']]"
        [Register ("registerNotificationMessageDisplayedListener", "(Lcom/salesforce/marketingcloud/notifications/NotificationManager$NotificationMessageDisplayedListener;)V", "GetRegisterNotificationMessageDisplayedListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_NotificationMessageDisplayedListener_Handler")]
        public abstract void RegisterNotificationMessageDisplayedListener (global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.INotificationMessageDisplayedListener p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/class[@name='NotificationManager']/method[@name='setShouldShowNotificationListener' and count(parameter)=1 and parameter[1][@type='com.salesforce.marketingcloud.notifications.NotificationManager.ShouldShowNotificationListener']]"
        [Register ("setShouldShowNotificationListener", "(Lcom/salesforce/marketingcloud/notifications/NotificationManager$ShouldShowNotificationListener;)V", "GetSetShouldShowNotificationListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_ShouldShowNotificationListener_Handler")]
        public abstract void SetShouldShowNotificationListener (global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.IShouldShowNotificationListener p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud.notifications']/class[@name='NotificationManager']/method[@name='unregisterNotificationMessageDisplayedListener' and count(parameter)=1 and parameter[1][@type='com.salesforce.marketingcloud.notifications.NotificationManager.NotificationMessageDisplayedListener']]"
        [Register ("unregisterNotificationMessageDisplayedListener", "(Lcom/salesforce/marketingcloud/notifications/NotificationManager$NotificationMessageDisplayedListener;)V", "GetUnregisterNotificationMessageDisplayedListener_Lcom_salesforce_marketingcloud_notifications_NotificationManager_NotificationMessageDisplayedListener_Handler")]
        public abstract void UnregisterNotificationMessageDisplayedListener (global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.INotificationMessageDisplayedListener p0);

        /// <summary>
        /// Weak reference to the one implementor behind the ShouldShowNotification event. Because
        /// it is weak, this field alone does not keep the implementor alive; if it has been
        /// collected, the next add creates a new one.
        /// </summary>
        WeakReference weak_implementor_SetShouldShowNotificationListener;

        global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.IShouldShowNotificationListenerImplementor __CreateIShouldShowNotificationListenerImplementor ()
        {
            // The manager passes itself, so handlers receive it as sender.
            return new global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.IShouldShowNotificationListenerImplementor (this);
        }

        /// <summary>
        /// Turns the single-listener Java setter into a C# event, so several handlers can share one
        /// listener object and its Handled result.
        /// </summary>
        public event global::System.EventHandler<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.ShouldShowNotificationEventArgs> ShouldShowNotification {
            add {
                // EventHelper reuses the implementor from the weak reference if it is still alive.
                // Otherwise it creates one through the factory, registers it with
                // SetShouldShowNotificationListener and stores it. The new delegate is then added
                // to the implementor's Handler.
                global::Java.Interop.EventHelper.AddEventHandler<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.IShouldShowNotificationListener, global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.IShouldShowNotificationListenerImplementor>(
                        ref weak_implementor_SetShouldShowNotificationListener,
                        __CreateIShouldShowNotificationListenerImplementor,
                        SetShouldShowNotificationListener,
                        __h => __h.Handler += value);
            }
            remove {
                // Removes the delegate from the implementor's Handler. When __IsEmpty then reports
                // no handlers left, SetShouldShowNotificationListener is called with null to unset
                // the listener, and the weak reference is cleared.
                global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.IShouldShowNotificationListener, global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.IShouldShowNotificationListenerImplementor>(
                        ref weak_implementor_SetShouldShowNotificationListener,
                        global::Com.Salesforce.Marketingcloud.Notifications.NotificationManager.IShouldShowNotificationListenerImplementor.__IsEmpty,
                        __v => SetShouldShowNotificationListener (null!),
                        __h => __h.Handler -= value);
            }
        }

    }
}
