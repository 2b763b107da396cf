/*
 * Gives managed code a concrete type for Java inbox-message objects whose exact class has no
 * managed counterpart, since the base class is abstract. Each override calls the Java method of
 * the same name and signature on the wrapped object through the peer-member table and converts the
 * result. Strings go through JNIEnv.GetString, object results through the runtime's object lookup,
 * the map into a JavaDictionary, and ints are returned as they are. Object results are taken with
 * TransferLocalRef, so the returned string or wrapper takes over the local reference produced by
 * the call.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Salesforce.Marketingcloud.Messages.Inbox {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.salesforce.marketingcloud.messages.inbox']/class[@name='InboxMessage']"
	[global::Android.Runtime.RegisterAttribute ("com/salesforce/marketingcloud/messages/inbox/InboxMessage", DoNotGenerateAcw=true)]
	internal class InboxMessageInvoker : global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage {

		/// <summary>
		/// Peer-member table keyed by the Java class name. Every override goes through its
		/// InstanceMethods with a "name.signature" string, so a renamed or re-typed Java method
		/// must be changed in both the Register attribute and that string.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/salesforce/marketingcloud/messages/inbox/InboxMessage", typeof (InboxMessageInvoker));

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Takes an existing Java handle with no type check of its own; transfer decides whether
		/// the base takes over the reference.
		/// </summary>
		public InboxMessageInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// Invokes the abstract Java method a with no arguments (null argument list) and turns the
		/// returned string reference into a managed string, releasing the local reference.
		/// </summary>
		[Register ("a", "()Ljava/lang/String;", "GetAHandler")]
		public unsafe override string A ()
		{
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("a.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[Register ("alert", "()Ljava/lang/String;", "GetAlertHandler")]
		public unsafe override string Alert ()
		{
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("alert.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[Register ("b", "()Ljava/lang/String;", "GetBHandler")]
		public unsafe override string B ()
		{
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("b.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// A primitive int result comes back by value, so there is no reference to release here.
		/// </summary>
		[Register ("c", "()I", "GetCHandler")]
		public unsafe override int C ()
		{
			try {
				int __ret = _members.InstanceMethods.InvokeAbstractInt32Method ("c.()I", this, null);
				return __ret;
			} finally {
			}
		}

		[Register ("custom", "()Ljava/lang/String;", "GetCustomHandler")]
		public unsafe override string Custom ()
		{
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("custom.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// The Java Map result is returned as a string-to-string JavaDictionary that takes over the
		/// returned local reference.
		/// </summary>
		[Register ("customKeys", "()Ljava/util/Map;", "GetCustomKeysHandler")]
		public unsafe override global::System.Collections.Generic.IDictionary<string, string> CustomKeys ()
		{
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("customKeys.()Ljava/util/Map;", this, null);
				return JavaDictionary<string, string>.FromJniHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[Register ("d", "()I", "GetDHandler")]
		public unsafe override int D ()
		{
			try {
				int __ret = _members.InstanceMethods.InvokeAbstractInt32Method ("d.()I", this, null);
				return __ret;
			} finally {
			}
		}

		/// <summary>
		/// Returns the Java Date wrapper rather than a DateTime; a caller wanting DateTime must
		/// convert it.
		/// </summary>
		[Register ("endDateUtc", "()Ljava/util/Date;", "GetEndDateUtcHandler")]
		public unsafe override global::Java.Util.Date EndDateUtc ()
		{
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("endDateUtc.()Ljava/util/Date;", this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Returns an org.json object wrapper that owns the call's local reference.
		/// </summary>
		[Register ("f", "()Lorg/json/JSONObject;", "GetFHandler")]
		public unsafe override global::Org.Json.JSONObject F ()
		{
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("f.()Lorg/json/JSONObject;", this, null);
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[Register ("id", "()Ljava/lang/String;", "GetIdHandler")]
		public unsafe override string Id ()
		{
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("id.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// The managed name cannot be Media because that is the nested type InboxMessage.Media, so
		/// the Java method media is exposed as InvokeMedia; the Register attribute and the lookup
		/// string keep the Java name.
		/// </summary>
		[Register ("media", "()Lcom/salesforce/marketingcloud/messages/inbox/InboxMessage$Media;", "GetInvokeMediaHandler")]
		public unsafe override global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage.Media InvokeMedia ()
		{
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("media.()Lcom/salesforce/marketingcloud/messages/inbox/InboxMessage$Media;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage.Media> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Same Date handling as EndDateUtc, for the sendDateUtc getter.
		/// </summary>
		[Register ("sendDateUtc", "()Ljava/util/Date;", "GetSendDateUtcHandler")]
		public unsafe override global::Java.Util.Date SendDateUtc ()
		{
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("sendDateUtc.()Ljava/util/Date;", this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[Register ("sound", "()Ljava/lang/String;", "GetSoundHandler")]
		public unsafe override string Sound ()
		{
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("sound.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[Register ("startDateUtc", "()Ljava/util/Date;", "GetStartDateUtcHandler")]
		public unsafe override global::Java.Util.Date StartDateUtc ()
		{
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("startDateUtc.()Ljava/util/Date;", this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[Register ("subject", "()Ljava/lang/String;", "GetSubjectHandler")]
		public unsafe override string Subject ()
		{
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("subject.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[Register ("title", "()Ljava/lang/String;", "GetTitleHandler")]
		public unsafe override string Title ()
		{
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("title.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Last of the string getters, following the same call-and-convert steps as Id.
		/// </summary>
		[Register ("url", "()Ljava/lang/String;", "GetUrlHandler")]
		public unsafe override string Url ()
		{
			try {
				JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("url.()Ljava/lang/String;", this, null);
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
