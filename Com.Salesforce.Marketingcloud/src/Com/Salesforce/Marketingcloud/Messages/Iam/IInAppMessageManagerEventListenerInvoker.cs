/*
 * Bridges the Java in-app message event listener interface and managed code in both directions.
 * The invoker class wraps a Java object that already implements the interface. Its constructor
 * checks the object's type and holds the object's runtime class in a global reference. Each
 * interface method looks up and caches a JNI method ID on that class before calling it. The static
 * n_ methods and their cached delegates run the other way, turning a Java callback into a call on
 * the managed listener found for the handle. The implementor class is a Java-visible listener that
 * forwards each callback to a settable EventHandler, using the three event-args classes to carry
 * the message.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;

namespace Com.Salesforce.Marketingcloud.Messages.Iam {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.salesforce.marketingcloud.messages.iam']/interface[@name='InAppMessageManager.EventListener']"
	[Register ("com/salesforce/marketingcloud/messages/iam/InAppMessageManager$EventListener", DoNotGenerateAcw=true)]
	internal class IInAppMessageManagerEventListenerInvoker : global::Java.Lang.Object, IInAppMessageManagerEventListener {

		/// <summary>
		/// Peer-member table keyed by the Java interface name; java_class_ref resolves through it,
		/// so Validate tests handles against the interface itself rather than against an
		/// implementing class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/iam/InAppMessageManager$EventListener", typeof (IInAppMessageManagerEventListenerInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the object's runtime class held in class_ref, so after Dispose this is
		/// IntPtr.Zero.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		/// <summary>
		/// Wraps a raw handle as the listener interface through the runtime's object lookup;
		/// transfer says whether the handle's JNI reference is taken over or left with the caller.
		/// </summary>
		public static IInAppMessageManagerEventListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IInAppMessageManagerEventListener> (handle, transfer);
		}

		/// <summary>
		/// Runs as the base-constructor argument, so a handle whose object does not implement the
		/// Java interface is rejected with InvalidCastException before any wrapper state is set up;
		/// on success the same handle is passed through unchanged.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.salesforce.marketingcloud.messages.iam.InAppMessageManager.EventListener"));
			return handle;
		}

		/// <summary>
		/// Releases the global class reference taken in the constructor, then zeroes it so a second
		/// Dispose skips the delete instead of freeing the same reference twice; the base class
		/// then handles the object handle itself.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// The validated handle goes to the base first. The object's runtime class is then fetched
		/// as a local reference and promoted to a global one that outlives the current JNI frame.
		/// The local reference is freed at once so it does not pile up in that frame.
		/// </summary>
		public IInAppMessageManagerEventListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate cache for the Java-to-managed didCloseMessage path, built on first request and
		/// reused afterwards.
		/// </summary>
		static Delegate cb_didCloseMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_;
#pragma warning disable 0169
		static Delegate GetDidCloseMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_Handler ()
		{
			if (cb_didCloseMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_ == null)
				cb_didCloseMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_DidCloseMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_));
			return cb_didCloseMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_;
		}

		/// <summary>
		/// Entry point when Java calls didCloseMessage: the receiver and argument handles are both
		/// looked up with DoNotTransfer, since Java still owns those references, and the call is
		/// forwarded to the managed listener.
		/// </summary>
		static void n_DidCloseMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.IInAppMessageManagerEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.IInAppMessageManagerEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DidCloseMessage (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for didCloseMessage, resolved on first call against the runtime class in
		/// class_ref and reused by later calls on this instance.
		/// </summary>
		IntPtr id_didCloseMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_;
		public unsafe void DidCloseMessage (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage p0)
		{
			if (id_didCloseMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_ == IntPtr.Zero)
				id_didCloseMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_ = JNIEnv.GetMethodID (class_ref, "didCloseMessage", "(Lcom/salesforce/marketingcloud/messages/iam/InAppMessage;)V");
			// One-slot argument array on the stack; a null message is sent as a zero handle, which
			// Java receives as null.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (  Handle, id_didCloseMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_, __args);
		}

		/// <summary>
		/// Same caching and forwarding pattern as the didCloseMessage members, applied to
		/// didShowMessage.
		/// </summary>
		static Delegate cb_didShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_;
#pragma warning disable 0169
		static Delegate GetDidShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_Handler ()
		{
			if (cb_didShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_ == null)
				cb_didShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_DidShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_));
			return cb_didShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_;
		}

		static void n_DidShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.IInAppMessageManagerEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.IInAppMessageManagerEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.DidShowMessage (p0);
		}
#pragma warning restore 0169

		IntPtr id_didShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_;
		public unsafe void DidShowMessage (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage p0)
		{
			if (id_didShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_ == IntPtr.Zero)
				id_didShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_ = JNIEnv.GetMethodID (class_ref, "didShowMessage", "(Lcom/salesforce/marketingcloud/messages/iam/InAppMessage;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (  Handle, id_didShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_, __args);
		}

		/// <summary>
		/// Uses the Z-returning marshal delegate because shouldShowMessage returns a Java boolean,
		/// which goes back to Java as the callback's result.
		/// </summary>
		static Delegate cb_shouldShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_;
#pragma warning disable 0169
		static Delegate GetShouldShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_Handler ()
		{
			if (cb_shouldShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_ == null)
				cb_shouldShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_Z (n_ShouldShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_));
			return cb_shouldShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_;
		}

		static bool n_ShouldShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Salesforce.Marketingcloud.Messages.Iam.IInAppMessageManagerEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.IInAppMessageManagerEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.ShouldShowMessage (p0);
			return __ret;
		}
#pragma warning restore 0169

		IntPtr id_shouldShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_;
		public unsafe bool ShouldShowMessage (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage p0)
		{
			// Same lookup as DidCloseMessage but with the ()Z signature, and the Java boolean
			// result is returned to the caller.
			if (id_shouldShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_ == IntPtr.Zero)
				id_shouldShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_ = JNIEnv.GetMethodID (class_ref, "shouldShowMessage", "(Lcom/salesforce/marketingcloud/messages/iam/InAppMessage;)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			bool __ret = JNIEnv.CallBooleanMethod (  Handle, id_shouldShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_, __args);
			return __ret;
		}

	}

	/// <summary>
	/// Carries the message passed to didCloseMessage to an EventHandler; P0 is read-only.
	/// </summary>
	public class DidCloseMessageEventArgs : global::System.EventArgs {

		public DidCloseMessageEventArgs (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage p0)
		{
			this.p0 = p0;
		}

		global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage p0;
		public global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage P0 {
			get { return p0; }
		}
	}

	public class DidShowMessageEventArgs : global::System.EventArgs {

		public DidShowMessageEventArgs (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage p0)
		{
			this.p0 = p0;
		}

		global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage p0;
		public global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage P0 {
			get { return p0; }
		}
	}

	/// <summary>
	/// Handled is the only writable member. The implementor creates these args with Handled true
	/// and returns whatever value it holds after all handlers have run, so a handler sets it to
	/// false to make ShouldShowMessage return false.
	/// </summary>
	public class ShouldShowMessageEventArgs : global::System.EventArgs {

		public ShouldShowMessageEventArgs (bool handled, global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage p0)
		{
			this.handled = handled;
			this.p0 = p0;
		}

		bool handled;
		public bool Handled {
			get { return handled; }
			set { handled = value; }
		}
		global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage p0;
		public global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage P0 {
			get { return p0; }
		}
	}

	/// <summary>
	/// Java-visible listener that routes each callback to a public handler field, passing the
	/// sender given at construction as the event source.
	/// </summary>
	[Register ("mono/com/salesforce/marketingcloud/messages/iam/InAppMessageManager_EventListenerImplementor")]
	internal sealed class IInAppMessageManagerEventListenerImplementor : global::Java.Lang.Object, IInAppMessageManagerEventListener {

		object sender;

		/// <summary>
		/// Creates the Java-side instance of the registered implementor class with its no-argument
		/// constructor, in two steps around the base constructor, and takes over the local
		/// reference it returns; sender is stored only after the Java object exists.
		/// </summary>
		public IInAppMessageManagerEventListenerImplementor (object sender) :
			base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/salesforce/marketingcloud/messages/iam/InAppMessageManager_EventListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public EventHandler<global::Com.Salesforce.Marketingcloud.Messages.Iam.DidCloseMessageEventArgs> DidCloseMessageHandler;
		public void DidCloseMessage (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage p0)
		{
			// Copying the field first means a handler removed on another thread between the check
			// and the call cannot cause a null dereference.
			var __h = DidCloseMessageHandler;
			if (__h != null)
				__h (sender, new global::Com.Salesforce.Marketingcloud.Messages.Iam.DidCloseMessageEventArgs (p0));
		}

		public EventHandler<global::Com.Salesforce.Marketingcloud.Messages.Iam.DidShowMessageEventArgs> DidShowMessageHandler;
		public void DidShowMessage (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage p0)
		{
			var __h = DidShowMessageHandler;
			if (__h != null)
				__h (sender, new global::Com.Salesforce.Marketingcloud.Messages.Iam.DidShowMessageEventArgs (p0));
		}

		public EventHandler<global::Com.Salesforce.Marketingcloud.Messages.Iam.ShouldShowMessageEventArgs> ShouldShowMessageHandler;
		public bool ShouldShowMessage (global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage p0)
		{
			// With no handler the answer is false. With handlers, the args start with Handled
			// true, so a handler that leaves it alone yields true. A multicast delegate passes one
			// shared args object to every handler, so the last assignment wins: handlers setting
			// false and then true return true.
			var __h = ShouldShowMessageHandler;
			if (__h == null)
				return false;
			var __e = new global::Com.Salesforce.Marketingcloud.Messages.Iam.ShouldShowMessageEventArgs (true, p0);
			__h (sender, __e);
			return __e.Handled;
		}

		/// <summary>
		/// True only when all three handler fields are null, meaning the listener forwards nothing.
		/// </summary>
		internal static bool __IsEmpty (global::Com.Salesforce.Marketingcloud.Messages.Iam.IInAppMessageManagerEventListenerImplementor value)
		{
			return value.DidCloseMessageHandler == null && value.DidShowMessageHandler == null && value.ShouldShowMessageHandler == null;
		}

	}
}
