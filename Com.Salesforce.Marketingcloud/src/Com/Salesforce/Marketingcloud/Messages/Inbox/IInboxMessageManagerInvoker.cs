/*
 * Exposes a Java inbox message manager object, reached only through a raw JNI handle, as the
 * managed IInboxMessageManager interface. The constructor checks that the handle's object
 * implements the Java interface and keeps a global reference to its runtime class. Each managed
 * member looks up its Java method ID against that class on first use, caches it in an instance
 * field, and then calls through JNIEnv. Alongside, static n_ callbacks and their cached delegates
 * do the reverse, turning a Java call with raw handles into a call on the managed peer. Dispose
 * releases the class reference.
 */
using Android.Runtime;
using System;

namespace Com.Salesforce.Marketingcloud.Messages.Inbox
{
    /// <summary>
    /// Binds this managed class to the Java interface name. DoNotGenerateAcw tells the build not to
    /// create a Java callable wrapper for this class.
    /// </summary>
    [global::Android.Runtime.Register ("com/salesforce/marketingcloud/messages/inbox/InboxMessageManager", DoNotGenerateAcw=true)]
    internal class IInboxMessageManagerInvoker : global::Java.Lang.Object, global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager {
        /// <summary>
        /// Shared peer-member table keyed by the Java interface name. It supplies the interface's
        /// class reference to java_class_ref and the managed type to ThresholdType.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/inbox/InboxMessageManager", typeof (IInboxMessageManagerInvoker));

        /// <summary>
        /// Class reference of the Java interface itself, not of any one object. Validate needs it
        /// because it runs before any instance field exists.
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
            get { return class_ref; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Global reference to the wrapped object's runtime class. The constructor sets it and
        /// Dispose releases it. Every method ID below is resolved against it, so it must stay valid
        /// for as long as any member can be called.
        /// </summary>
        IntPtr class_ref;
        /// <summary>
        /// Returns the managed peer for a raw handle. transfer states whether the caller's
        /// reference passes to the wrapper or stays with the caller.
        /// </summary>
        public static new IInboxMessageManager? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager> (handle, transfer);
        }

        /// <summary>
        /// Throws InvalidCastException when the handle's object is not an instance of the Java
        /// interface. For example, a handle to a plain Java string gives a message naming
        /// java.lang.String and the interface. Otherwise it returns the handle unchanged so it can
        /// feed straight into the base constructor.
        /// </summary>
        static IntPtr Validate (IntPtr handle)
        {
            // IsInstanceOf is checked against the interface class, so any Java class that
            // implements it passes.
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.salesforce.marketingcloud.messages.inbox.InboxMessageManager"));
            return handle;
        }

        protected override void Dispose (bool disposing)
        {
            // The zero check prevents deleting a reference that was never created or was already
            // released.
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (class_ref);
            // Zeroing the field makes a second Dispose call skip the delete instead of freeing the
            // same global reference twice.
            class_ref = IntPtr.Zero;
            // The base class is disposed last, after this class's own reference is gone.
            base.Dispose (disposing);
        }

        /// <summary>
        /// Validate runs inside the base constructor argument, so a wrong handle throws before the
        /// base class takes ownership of it under the given transfer mode.
        /// </summary>
        public IInboxMessageManagerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass yields a local reference, which is valid only in the current JNI
            // frame.
            IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
            // Promoting it to a global reference lets class_ref outlive the frame and be used by
            // later calls on any thread.
            class_ref = JNIEnv.NewGlobalRef (local_ref);
            // The local reference is freed at once so it does not take up a slot in the local
            // reference table.
            JNIEnv.DeleteLocalRef (local_ref);
        }

        /// <summary>
        /// Cached delegate for the Java-to-managed callback. It stays null until its handler getter
        /// is first called.
        /// </summary>
        static Delegate? cb_getDeletedMessageCount;
#pragma warning disable 0169
        /// <summary>
        /// Creates the delegate on first request and returns the same one afterwards. The
        /// _JniMarshal_PP_I type matches a native signature that takes the JNI environment and the
        /// object pointer and returns an int. JNINativeWrapper wraps n_GetDeletedMessageCount so
        /// native code can call it through the runtime.
        /// </summary>
        static Delegate GetGetDeletedMessageCountHandler ()
        {
            if (cb_getDeletedMessageCount == null)
                cb_getDeletedMessageCount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDeletedMessageCount);
            return cb_getDeletedMessageCount;
        }

        /// <summary>
        /// Resolves the managed peer for the Java this pointer and returns its DeletedMessageCount.
        /// DoNotTransfer leaves ownership of native__this with the Java caller.
        /// </summary>
        static int n_GetDeletedMessageCount (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.DeletedMessageCount;
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached JNI method ID. Zero means it has not been looked up for this instance yet.
        /// </summary>
        IntPtr id_getDeletedMessageCount;
        public unsafe int DeletedMessageCount {
            get {
                // The first read resolves "()I", meaning no arguments and an int result, against
                // the object's runtime class. Later reads reuse the cached ID.
                if (id_getDeletedMessageCount == IntPtr.Zero)
                    id_getDeletedMessageCount = JNIEnv.GetMethodID (class_ref, "getDeletedMessageCount", "()I");
                // The Java int comes back directly as a C# int with no conversion.
                return JNIEnv.CallIntMethod (Handle, id_getDeletedMessageCount);
            }
        }

        static Delegate? cb_getDeletedMessages;
#pragma warning disable 0169
        /// <summary>
        /// Same lazy caching as the other handler getters. The _PP_L delegate type returns an
        /// object handle instead of an int.
        /// </summary>
        static Delegate GetGetDeletedMessagesHandler ()
        {
            if (cb_getDeletedMessages == null)
                cb_getDeletedMessages = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDeletedMessages);
            return cb_getDeletedMessages;
        }

        /// <summary>
        /// Reads DeletedMessages from the managed peer. ToLocalJniHandle then turns that managed
        /// list into a local reference to a Java list, which is returned to the Java caller.
        /// </summary>
        static IntPtr n_GetDeletedMessages (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JavaList<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage>.ToLocalJniHandle (__this.DeletedMessages);
        }
#pragma warning restore 0169

        IntPtr id_getDeletedMessages;
        public unsafe global::System.Collections.Generic.IList<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage> DeletedMessages {
            get {
                // "()Ljava/util/List;" describes a no-argument method that returns a
                // java.util.List.
                if (id_getDeletedMessages == IntPtr.Zero)
                    id_getDeletedMessages = JNIEnv.GetMethodID (class_ref, "getDeletedMessages", "()Ljava/util/List;");
                // CallObjectMethod returns a local reference. TransferLocalRef hands that
                // reference to the JavaList wrapper, so the wrapper becomes responsible for
                // releasing it. The result is a managed view over the Java list returned by this
                // call.
                return global::Android.Runtime.JavaList<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getDeletedMessages), JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate? cb_getMessageCount;
#pragma warning disable 0169
        static Delegate GetGetMessageCountHandler ()
        {
            if (cb_getMessageCount == null)
                cb_getMessageCount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMessageCount);
            return cb_getMessageCount;
        }

        /// <summary>
        /// Mirrors n_GetDeletedMessageCount but reads MessageCount from the managed peer.
        /// </summary>
        static int n_GetMessageCount (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.MessageCount;
        }
#pragma warning restore 0169

        IntPtr id_getMessageCount;
        public unsafe int MessageCount {
            get {
                // Each property has its own ID field, so resolving getMessageCount does not affect
                // the other getters.
                if (id_getMessageCount == IntPtr.Zero)
                    id_getMessageCount = JNIEnv.GetMethodID (class_ref, "getMessageCount", "()I");
                return JNIEnv.CallIntMethod (Handle, id_getMessageCount);
            }
        }

        static Delegate? cb_getMessages;
#pragma warning disable 0169
        static Delegate GetGetMessagesHandler ()
        {
            if (cb_getMessages == null)
                cb_getMessages = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetMessages);
            return cb_getMessages;
        }

        static IntPtr n_GetMessages (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The list handed back to Java is built from whatever IList the managed Messages
            // property returns.
            return JavaList<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage>.ToLocalJniHandle (__this.Messages);
        }
#pragma warning restore 0169

        IntPtr id_getMessages;
        public unsafe global::System.Collections.Generic.IList<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage> Messages {
            get {
                if (id_getMessages == IntPtr.Zero)
                    id_getMessages = JNIEnv.GetMethodID (class_ref, "getMessages", "()Ljava/util/List;");
                // Each read calls Java again and wraps a new result. Two reads can therefore give
                // different lists if the Java side changed in between.
                return global::Android.Runtime.JavaList<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getMessages), JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate? cb_getReadMessageCount;
#pragma warning disable 0169
        static Delegate GetGetReadMessageCountHandler ()
        {
            if (cb_getReadMessageCount == null)
                cb_getReadMessageCount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetReadMessageCount);
            return cb_getReadMessageCount;
        }

        static int n_GetReadMessageCount (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Returns the managed peer's ReadMessageCount to the Java caller unchanged.
            return __this.ReadMessageCount;
        }
#pragma warning restore 0169

        IntPtr id_getReadMessageCount;
        public unsafe int ReadMessageCount {
            get {
                if (id_getReadMessageCount == IntPtr.Zero)
                    id_getReadMessageCount = JNIEnv.GetMethodID (class_ref, "getReadMessageCount", "()I");
                // Calls getReadMessageCount on the wrapped Java object and returns its int result.
                return JNIEnv.CallIntMethod (Handle, id_getReadMessageCount);
            }
        }

        static Delegate? cb_getReadMessages;
#pragma warning disable 0169
        static Delegate GetGetReadMessagesHandler ()
        {
            if (cb_getReadMessages == null)
                cb_getReadMessages = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetReadMessages);
            return cb_getReadMessages;
        }

        static IntPtr n_GetReadMessages (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Converts the managed ReadMessages list into a Java list local reference for the
            // caller.
            return JavaList<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage>.ToLocalJniHandle (__this.ReadMessages);
        }
#pragma warning restore 0169

        IntPtr id_getReadMessages;
        public unsafe global::System.Collections.Generic.IList<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage> ReadMessages {
            get {
                if (id_getReadMessages == IntPtr.Zero)
                    id_getReadMessages = JNIEnv.GetMethodID (class_ref, "getReadMessages", "()Ljava/util/List;");
                // Wraps the Java list returned by getReadMessages, taking ownership of its local
                // reference.
                return global::Android.Runtime.JavaList<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getReadMessages), JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate? cb_getUnreadMessageCount;
#pragma warning disable 0169
        static Delegate GetGetUnreadMessageCountHandler ()
        {
            if (cb_getUnreadMessageCount == null)
                cb_getUnreadMessageCount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetUnreadMessageCount);
            return cb_getUnreadMessageCount;
        }

        static int n_GetUnreadMessageCount (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Returns the managed peer's UnreadMessageCount to the Java caller unchanged.
            return __this.UnreadMessageCount;
        }
#pragma warning restore 0169

        IntPtr id_getUnreadMessageCount;
        public unsafe int UnreadMessageCount {
            get {
                if (id_getUnreadMessageCount == IntPtr.Zero)
                    id_getUnreadMessageCount = JNIEnv.GetMethodID (class_ref, "getUnreadMessageCount", "()I");
                // Calls getUnreadMessageCount on the wrapped Java object and returns its int
                // result.
                return JNIEnv.CallIntMethod (Handle, id_getUnreadMessageCount);
            }
        }

        static Delegate? cb_getUnreadMessages;
#pragma warning disable 0169
        static Delegate GetGetUnreadMessagesHandler ()
        {
            if (cb_getUnreadMessages == null)
                cb_getUnreadMessages = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUnreadMessages);
            return cb_getUnreadMessages;
        }

        static IntPtr n_GetUnreadMessages (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Converts the managed UnreadMessages list into a Java list local reference for the
            // caller.
            return JavaList<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage>.ToLocalJniHandle (__this.UnreadMessages);
        }
#pragma warning restore 0169

        IntPtr id_getUnreadMessages;
        public unsafe global::System.Collections.Generic.IList<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage> UnreadMessages {
            get {
                if (id_getUnreadMessages == IntPtr.Zero)
                    id_getUnreadMessages = JNIEnv.GetMethodID (class_ref, "getUnreadMessages", "()Ljava/util/List;");
                // Wraps the Java list returned by getUnreadMessages, taking ownership of its local
                // reference.
                return global::Android.Runtime.JavaList<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getUnreadMessages), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Each Java overload gets its own delegate field, named after its JNI parameter type, so
        /// the InboxMessage and String versions of deleteMessage never share a cached delegate.
        /// </summary>
        static Delegate? cb_deleteMessage_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_;
#pragma warning disable 0169
        static Delegate GetDeleteMessage_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_Handler ()
        {
            if (cb_deleteMessage_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_ == null)
                cb_deleteMessage_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_DeleteMessage_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_);
            return cb_deleteMessage_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_;
        }

        /// <summary>
        /// Both handles arrive with DoNotTransfer, so the Java caller keeps ownership. native_p0 is
        /// resolved to the managed InboxMessage peer before the managed DeleteMessage overload that
        /// takes a message is called.
        /// </summary>
        static void n_DeleteMessage_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.DeleteMessage (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Caches the method ID for the InboxMessage overload of deleteMessage. It is kept apart
        /// from the String overload's ID because the two JNI signatures differ.
        /// </summary>
        IntPtr id_deleteMessage_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_;
        public unsafe void DeleteMessage (global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage p0)
        {
            if (id_deleteMessage_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_ == IntPtr.Zero)
                id_deleteMessage_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_ = JNIEnv.GetMethodID (class_ref, "deleteMessage", "(Lcom/salesforce/marketingcloud/messages/inbox/InboxMessage;)V");
            // One JValue slot on the stack holds the single argument, and it only needs to live
            // for the duration of the call.
            JValue* __args = stackalloc JValue [1];
            // A null message is sent as a zero handle, which Java receives as null. Otherwise the
            // message's own handle is passed with no new reference created.
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_deleteMessage_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_, __args);
        }

        static Delegate? cb_deleteMessage_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetDeleteMessage_Ljava_lang_String_Handler ()
        {
            if (cb_deleteMessage_Ljava_lang_String_ == null)
                cb_deleteMessage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_DeleteMessage_Ljava_lang_String_);
            return cb_deleteMessage_Ljava_lang_String_;
        }

        static void n_DeleteMessage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // GetString copies the Java string into a managed string. The Java caller keeps its
            // reference.
            string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.DeleteMessage (p0);
        }
#pragma warning restore 0169

        IntPtr id_deleteMessage_Ljava_lang_String_;
        public unsafe void DeleteMessage (string? p0)
        {
            if (id_deleteMessage_Ljava_lang_String_ == IntPtr.Zero)
                id_deleteMessage_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "deleteMessage", "(Ljava/lang/String;)V");
            // NewString creates a Java string as a local reference owned by this method.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_p0);
            JNIEnv.CallVoidMethod (Handle, id_deleteMessage_Ljava_lang_String_, __args);
            // The local reference is freed after the call. Without this, each call in a
            // long-running native frame would leave one string reference behind.
            JNIEnv.DeleteLocalRef (native_p0);
        }

        static Delegate? cb_markAllMessagesDeleted;
#pragma warning disable 0169
        static Delegate GetMarkAllMessagesDeletedHandler ()
        {
            if (cb_markAllMessagesDeleted == null)
                cb_markAllMessagesDeleted = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_MarkAllMessagesDeleted);
            return cb_markAllMessagesDeleted;
        }

        static void n_MarkAllMessagesDeleted (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Forwards a Java call with no arguments straight to the managed peer.
            __this.MarkAllMessagesDeleted ();
        }
#pragma warning restore 0169

        IntPtr id_markAllMessagesDeleted;
        public unsafe void MarkAllMessagesDeleted ()
        {
            // "()V" takes nothing and returns nothing, so the call below passes no argument array.
            if (id_markAllMessagesDeleted == IntPtr.Zero)
                id_markAllMessagesDeleted = JNIEnv.GetMethodID (class_ref, "markAllMessagesDeleted", "()V");
            JNIEnv.CallVoidMethod (Handle, id_markAllMessagesDeleted);
        }

        static Delegate? cb_markAllMessagesRead;
#pragma warning disable 0169
        static Delegate GetMarkAllMessagesReadHandler ()
        {
            if (cb_markAllMessagesRead == null)
                cb_markAllMessagesRead = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_MarkAllMessagesRead);
            return cb_markAllMessagesRead;
        }

        static void n_MarkAllMessagesRead (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.MarkAllMessagesRead ();
        }
#pragma warning restore 0169

        IntPtr id_markAllMessagesRead;
        public unsafe void MarkAllMessagesRead ()
        {
            if (id_markAllMessagesRead == IntPtr.Zero)
                id_markAllMessagesRead = JNIEnv.GetMethodID (class_ref, "markAllMessagesRead", "()V");
            // Calls markAllMessagesRead on the wrapped Java object with no arguments.
            JNIEnv.CallVoidMethod (Handle, id_markAllMessagesRead);
        }

        /// <summary>
        /// The delegate field and handler for refreshInbox follow the same caching pattern. Its one
        /// argument is a listener object rather than a message.
        /// </summary>
        static Delegate? cb_refreshInbox_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxRefreshListener_;
#pragma warning disable 0169
        static Delegate GetRefreshInbox_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxRefreshListener_Handler ()
        {
            if (cb_refreshInbox_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxRefreshListener_ == null)
                cb_refreshInbox_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxRefreshListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RefreshInbox_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxRefreshListener_);
            return cb_refreshInbox_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxRefreshListener_;
        }

        static void n_RefreshInbox_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxRefreshListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The listener handle is resolved to its managed peer, typed as the refresh listener
            // interface, before the call is forwarded.
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInboxRefreshListener p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInboxRefreshListener> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.RefreshInbox (p0);
        }
#pragma warning restore 0169

        IntPtr id_refreshInbox_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxRefreshListener_;
        public unsafe void RefreshInbox (global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInboxRefreshListener? p0)
        {
            if (id_refreshInbox_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxRefreshListener_ == IntPtr.Zero)
                id_refreshInbox_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxRefreshListener_ = JNIEnv.GetMethodID (class_ref, "refreshInbox", "(Lcom/salesforce/marketingcloud/messages/inbox/InboxMessageManager$InboxRefreshListener;)V");
            JValue* __args = stackalloc JValue [1];
            // The cast to Java.Lang.Object gets the listener's handle. A listener implementation
            // that is not a Java.Lang.Object would throw InvalidCastException here. A null
            // listener is sent as a zero handle.
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_refreshInbox_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxRefreshListener_, __args);
        }

        static Delegate? cb_registerInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_;
#pragma warning disable 0169
        static Delegate GetRegisterInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_Handler ()
        {
            if (cb_registerInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_ == null)
                cb_registerInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RegisterInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_);
            return cb_registerInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_;
        }

        static void n_RegisterInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInboxResponseListener p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInboxResponseListener> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            // Forwards a Java registration call to the managed peer with the resolved response
            // listener.
            __this.RegisterInboxResponseListener (p0);
        }
#pragma warning restore 0169

        IntPtr id_registerInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_;
        public unsafe void RegisterInboxResponseListener (global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInboxResponseListener? p0)
        {
            if (id_registerInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_ == IntPtr.Zero)
                id_registerInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_ = JNIEnv.GetMethodID (class_ref, "registerInboxResponseListener", "(Lcom/salesforce/marketingcloud/messages/inbox/InboxMessageManager$InboxResponseListener;)V");
            JValue* __args = stackalloc JValue [1];
            // Passes the response listener's handle, or zero for null, to
            // registerInboxResponseListener.
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_registerInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_, __args);
        }

        static Delegate? cb_setMessageRead_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_;
#pragma warning disable 0169
        static Delegate GetSetMessageRead_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_Handler ()
        {
            if (cb_setMessageRead_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_ == null)
                cb_setMessageRead_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetMessageRead_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_);
            return cb_setMessageRead_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_;
        }

        static void n_SetMessageRead_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            // Resolves the message handle to its managed peer and marks that message read on the
            // managed side.
            __this.SetMessageRead (p0);
        }
#pragma warning restore 0169

        IntPtr id_setMessageRead_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_;
        public unsafe void SetMessageRead (global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage p0)
        {
            if (id_setMessageRead_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_ == IntPtr.Zero)
                id_setMessageRead_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_ = JNIEnv.GetMethodID (class_ref, "setMessageRead", "(Lcom/salesforce/marketingcloud/messages/inbox/InboxMessage;)V");
            JValue* __args = stackalloc JValue [1];
            // A null message is sent as a zero handle. A non-null one is passed as its existing
            // handle without any new reference.
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_setMessageRead_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_, __args);
        }

        static Delegate? cb_setMessageRead_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetSetMessageRead_Ljava_lang_String_Handler ()
        {
            if (cb_setMessageRead_Ljava_lang_String_ == null)
                cb_setMessageRead_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetMessageRead_Ljava_lang_String_);
            return cb_setMessageRead_Ljava_lang_String_;
        }

        static void n_SetMessageRead_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.SetMessageRead (p0);
        }
#pragma warning restore 0169

        IntPtr id_setMessageRead_Ljava_lang_String_;
        public unsafe void SetMessageRead (string? p0)
        {
            if (id_setMessageRead_Ljava_lang_String_ == IntPtr.Zero)
                id_setMessageRead_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setMessageRead", "(Ljava/lang/String;)V");
            IntPtr native_p0 = JNIEnv.NewString (p0);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_p0);
            JNIEnv.CallVoidMethod (Handle, id_setMessageRead_Ljava_lang_String_, __args);
            // Frees the temporary Java string once setMessageRead returns, the same way
            // DeleteMessage(string) does.
            JNIEnv.DeleteLocalRef (native_p0);
        }

        static Delegate? cb_unregisterInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_;
#pragma warning disable 0169
        static Delegate GetUnregisterInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_Handler ()
        {
            if (cb_unregisterInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_ == null)
                cb_unregisterInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_UnregisterInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_);
            return cb_unregisterInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_;
        }

        static void n_UnregisterInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInboxResponseListener p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInboxResponseListener> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            // Forwards a Java unregistration call to the managed peer with the resolved response
            // listener.
            __this.UnregisterInboxResponseListener (p0);
        }
#pragma warning restore 0169

        IntPtr id_unregisterInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_;
        public unsafe void UnregisterInboxResponseListener (global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInboxResponseListener? p0)
        {
            if (id_unregisterInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_ == IntPtr.Zero)
                id_unregisterInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_ = JNIEnv.GetMethodID (class_ref, "unregisterInboxResponseListener", "(Lcom/salesforce/marketingcloud/messages/inbox/InboxMessageManager$InboxResponseListener;)V");
            JValue* __args = stackalloc JValue [1];
            // Passes the listener's handle, or zero for null, to unregisterInboxResponseListener,
            // mirroring RegisterInboxResponseListener.
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_unregisterInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_, __args);
        }

    }
}
