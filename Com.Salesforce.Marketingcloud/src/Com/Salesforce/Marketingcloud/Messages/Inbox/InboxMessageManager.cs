/*
 * Lets .NET code and Java exchange the inbox manager's two listener callbacks, plus a read of its
 * static TAG field. Each listener has three parts. The Invoker wraps a Java object that implements
 * the interface so managed code can call it over JNI. The static n_ method is the path Java takes
 * into a managed implementation. The Implementor is a Java peer created from managed code that
 * turns each callback into an EventHandler call, with an EventArgs holding the single argument.
 * Each Invoker keeps its wrapped object's class as a global reference from construction until
 * Dispose and looks up its method ID only on first use.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Util;
using Java.Interop;

namespace Com.Salesforce.Marketingcloud.Messages.Inbox
{
	[Register ("com/salesforce/marketingcloud/messages/inbox/InboxMessageManager$InboxRefreshListener", DoNotGenerateAcw = true)]
	internal class IInboxMessageManagerInboxRefreshListenerInvoker : Java.Lang.Object, IInboxMessageManagerInboxRefreshListener
	{
		/// <summary>
		/// Resolves the Java listener type by its JNI name; java_class_ref, JniPeerMembers and
		/// ThresholdType all read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/inbox/InboxMessageManager$InboxRefreshListener", typeof (IInboxMessageManagerInboxRefreshListenerInvoker));

		/// <summary>
		/// Shared by all instances; it stays null until GetOnRefreshComplete_ZHandler first runs
		/// and is reused after that.
		/// </summary>
		static Delegate cb_onRefreshComplete_Z;

		/// <summary>
		/// Global reference to the runtime class of the wrapped object, used for method lookup and
		/// as ThresholdClass; taken in the constructor and released in Dispose.
		/// </summary>
		IntPtr class_ref;
		/// <summary>
		/// Zero until the first OnRefreshComplete call, which looks the method up and caches it
		/// here.
		/// </summary>
		IntPtr id_onRefreshComplete_Z;

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static IInboxMessageManagerInboxRefreshListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IInboxMessageManagerInboxRefreshListener> (handle, transfer);
		}

		/// <summary>
		/// Runs as the base constructor argument, so a handle of the wrong Java type throws
		/// InvalidCastException before any peer is bound to it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.salesforce.marketingcloud.messages.inbox.InboxMessageManager.InboxRefreshListener'.");
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing class_ref after the delete means a repeated Dispose skips DeleteGlobalRef.
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IInboxMessageManagerInboxRefreshListenerInvoker (IntPtr handle, JniHandleOwnership transfer)
			: base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference valid only in the current JNI frame, so it
			// is promoted to a global one and the local is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate GetOnRefreshComplete_ZHandler ()
		{
			if (cb_onRefreshComplete_Z == null)
				cb_onRefreshComplete_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_OnRefreshComplete_Z));
			return cb_onRefreshComplete_Z;
		}

		/// <summary>
		/// Entry point when Java calls onRefreshComplete on a managed implementation: it finds the
		/// managed peer without taking ownership of the handle and passes the flag on unchanged.
		/// </summary>
		static void n_OnRefreshComplete_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = Java.Lang.Object.GetObject<IInboxMessageManagerInboxRefreshListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnRefreshComplete (p0);
		}

		public unsafe void OnRefreshComplete (bool p0)
		{
			// Signature (Z)V means one boolean argument and a void return; the ID is resolved
			// against class_ref, the wrapped object's own class.
			if (id_onRefreshComplete_Z == IntPtr.Zero)
				id_onRefreshComplete_Z = JNIEnv.GetMethodID (class_ref, "onRefreshComplete", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_onRefreshComplete_Z, __args);
		}
	}

	/// <summary>
	/// Carries onRefreshComplete's boolean to event handlers as P0.
	/// </summary>
	public class InboxMessageManagerInboxRefreshEventArgs : EventArgs
	{
		bool p0;

		public InboxMessageManagerInboxRefreshEventArgs (bool p0)
		{
			this.p0 = p0;
		}

		public bool P0 {
			get { return p0; }
		}
	}

	/// <summary>
	/// The registered name is the Java class the runtime instantiates for this type, so Java sees
	/// it as an InboxRefreshListener.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/salesforce/marketingcloud/messages/inbox/InboxMessageManager_InboxRefreshListenerImplementor")]
	internal sealed class IInboxMessageManagerInboxRefreshListenerImplementor : Java.Lang.Object, IInboxMessageManagerInboxRefreshListener
	{
		object sender;

		/// <summary>
		/// Public multicast delegate; subscribers are added to or removed from this field directly.
		/// </summary>
		public EventHandler<InboxMessageManagerInboxRefreshEventArgs> Handler;

		public IInboxMessageManagerInboxRefreshListenerImplementor (object sender)
			: base (JNIEnv.StartCreateInstance ("mono/com/salesforce/marketingcloud/messages/inbox/InboxMessageManager_InboxRefreshListenerImplementor", "()V", Array.Empty<JValue> ()), JniHandleOwnership.TransferLocalRef)
		{
			JNIEnv.FinishCreateInstance (Handle, "()V", Array.Empty<JValue> ());
			this.sender = sender;
		}

		public void OnRefreshComplete (bool p0)
		{
			// Reading the field once means a handler removed between the check and the call cannot
			// cause a NullReferenceException; with no handler the callback is dropped.
			var handler = Handler;
			if (handler != null)
				handler (sender, new InboxMessageManagerInboxRefreshEventArgs (p0));
		}

		internal static bool __IsEmpty (IInboxMessageManagerInboxRefreshListenerImplementor value)
		{
			// True when no subscriber is attached.
			return value.Handler == null;
		}
	}

	[Register ("com/salesforce/marketingcloud/messages/inbox/InboxMessageManager$InboxResponseListener", DoNotGenerateAcw = true)]
	internal class IInboxMessageManagerInboxResponseListenerInvoker : Java.Lang.Object, IInboxMessageManagerInboxResponseListener
	{
		/// <summary>
		/// Same scheme as the refresh invoker, bound to the InboxResponseListener Java type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/inbox/InboxMessageManager$InboxResponseListener", typeof (IInboxMessageManagerInboxResponseListenerInvoker));

		static Delegate cb_onInboxMessagesChanged_Ljava_util_List_;

		IntPtr class_ref;
		/// <summary>
		/// Zero until the first OnInboxMessagesChanged call.
		/// </summary>
		IntPtr id_onInboxMessagesChanged_Ljava_util_List_;

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static IInboxMessageManagerInboxResponseListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IInboxMessageManagerInboxResponseListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.salesforce.marketingcloud.messages.inbox.InboxMessageManager.InboxResponseListener'.");
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IInboxMessageManagerInboxResponseListenerInvoker (IntPtr handle, JniHandleOwnership transfer)
			: base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate GetOnInboxMessagesChanged_Ljava_util_List_Handler ()
		{
			if (cb_onInboxMessagesChanged_Ljava_util_List_ == null)
				cb_onInboxMessagesChanged_Ljava_util_List_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnInboxMessagesChanged_Ljava_util_List_));
			return cb_onInboxMessagesChanged_Ljava_util_List_;
		}

		static void n_OnInboxMessagesChanged_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = Java.Lang.Object.GetObject<IInboxMessageManagerInboxResponseListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java list without taking ownership, so handlers see a live view of it
			// rather than a copy.
			var p0 = JavaList<InboxMessage>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnInboxMessagesChanged (p0);
		}

		public unsafe void OnInboxMessagesChanged (IList<InboxMessage> p0)
		{
			if (id_onInboxMessagesChanged_Ljava_util_List_ == IntPtr.Zero)
				id_onInboxMessagesChanged_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "onInboxMessagesChanged", "(Ljava/util/List;)V");
			// Converts the managed list to a Java List local reference, which is freed after the
			// call returns.
			IntPtr native_p0 = JavaList<InboxMessage>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod (Handle, id_onInboxMessagesChanged_Ljava_util_List_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	public class InboxMessageManagerInboxResponseEventArgs : EventArgs
	{
		/// <summary>
		/// Holds the list reference it was given, not a copy.
		/// </summary>
		IList<InboxMessage> p0;

		public InboxMessageManagerInboxResponseEventArgs (IList<InboxMessage> p0)
		{
			this.p0 = p0;
		}

		public IList<InboxMessage> P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/salesforce/marketingcloud/messages/inbox/InboxMessageManager_InboxResponseListenerImplementor")]
	internal sealed class IInboxMessageManagerInboxResponseListenerImplementor : Java.Lang.Object, IInboxMessageManagerInboxResponseListener
	{
		object sender;

		/// <summary>
		/// Each OnInboxMessagesChanged call builds a new InboxMessageManagerInboxResponseEventArgs
		/// for this handler.
		/// </summary>
		public EventHandler<InboxMessageManagerInboxResponseEventArgs> Handler;

		public IInboxMessageManagerInboxResponseListenerImplementor (object sender)
			: base (JNIEnv.StartCreateInstance ("mono/com/salesforce/marketingcloud/messages/inbox/InboxMessageManager_InboxResponseListenerImplementor", "()V", Array.Empty<JValue> ()), JniHandleOwnership.TransferLocalRef)
		{
			JNIEnv.FinishCreateInstance (Handle, "()V", Array.Empty<JValue> ());
			this.sender = sender;
		}

		public void OnInboxMessagesChanged (IList<InboxMessage> p0)
		{
			var handler = Handler;
			if (handler != null)
				handler (sender, new InboxMessageManagerInboxResponseEventArgs (p0));
		}

		internal static bool __IsEmpty (IInboxMessageManagerInboxResponseListenerImplementor value)
		{
			// True when no subscriber is attached.
			return value.Handler == null;
		}
	}

	[Register ("com/salesforce/marketingcloud/messages/inbox/InboxMessageManager", DoNotGenerateAcw = true)]
	public abstract class InboxMessageManager : Java.Lang.Object
	{
		/// <summary>
		/// Member lookup for the Java InboxMessageManager class, used here only to read its static
		/// field.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/inbox/InboxMessageManager", typeof (InboxMessageManager));

		/// <summary>
		/// Internal constructor, so only this assembly can derive from the class.
		/// </summary>
		internal InboxMessageManager ()
		{
		}

		[Register ("TAG")]
		public static string Tag {
			get {
				// Reads the static field by name and JNI type; GetString with TransferLocalRef
				// converts the value and frees the returned local reference.
				var value = _members.StaticFields.GetObjectValue ("TAG.Ljava/lang/String;");
				return JNIEnv.GetString (value.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}

	[Register ("com/salesforce/marketingcloud/messages/inbox/InboxMessageManager", DoNotGenerateAcw = true)]
	[Obsolete ("Use the 'InboxMessageManager' type. This type will be removed in a future release.", true)]
	public abstract class InboxMessageManagerConsts : InboxMessageManager
	{
		private InboxMessageManagerConsts ()
		{
		}
	}
}
