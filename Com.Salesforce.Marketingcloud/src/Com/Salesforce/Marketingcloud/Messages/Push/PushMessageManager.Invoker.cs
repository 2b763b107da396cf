/*
 * Lets managed code call a Java PushMessageManager instance. Each abstract member is overridden to
 * invoke the Java method of the same name through _members.InstanceMethods, keyed by a
 * "name.signature" string, so the call dispatches on the Java object's own class. Strings and maps
 * are turned into JNI local references that finally blocks delete. Listener arguments go as their
 * existing Java handles. GC.KeepAlive holds the managed argument reachable until the Java call has
 * returned.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Org.Json;
using Java.Util;

namespace Com.Salesforce.Marketingcloud.Messages.Push
{
	public abstract partial class PushMessageManager
	{
	}

	[Register ("com/salesforce/marketingcloud/messages/push/PushMessageManager", DoNotGenerateAcw = true)]
	internal class PushMessageManagerInvoker : PushMessageManager
	{
		/// <summary>
		/// Binds method lookups to the Java PushMessageManager class by its JNI name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/push/PushMessageManager", typeof (PushMessageManagerInvoker));

		/// <summary>
		/// Passes the handle and ownership straight to the base class; no type check happens here.
		/// </summary>
		public PushMessageManagerInvoker (IntPtr handle, JniHandleOwnership transfer)
			: base (handle, transfer)
		{
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public override unsafe bool IsPushEnabled {
			[Register ("isPushEnabled", "()Z", "GetIsPushEnabledHandler")]
			get {
				// Signature ()Z: no arguments, a Java boolean result returned as bool.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isPushEnabled.()Z", this, null);
			}
		}

		public override unsafe JSONObject PushDebugInfo {
			[Register ("getPushDebugInfo", "()Lorg/json/JSONObject;", "GetGetPushDebugInfoHandler")]
			get {
				// The returned local reference is handed over by TransferLocalRef, so the
				// JSONObject wrapper owns and later releases it.
				var result = _members.InstanceMethods.InvokeAbstractObjectMethod ("getPushDebugInfo.()Lorg/json/JSONObject;", this, null);
				return Java.Lang.Object.GetObject<JSONObject> (result.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public override unsafe string PushToken {
			[Register ("getPushToken", "()Ljava/lang/String;", "GetGetPushTokenHandler")]
			get {
				var result = _members.InstanceMethods.InvokeAbstractObjectMethod ("getPushToken.()Ljava/lang/String;", this, null);
				// GetString converts the Java string and frees its local reference.
				return JNIEnv.GetString (result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setPushToken", "(Ljava/lang/String;)V", "GetSetPushToken_Ljava_lang_String_Handler")]
			set {
				// NewString makes a local Java string; the finally block deletes it whether or not
				// the Java setter throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setPushToken.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[Register ("disablePush", "()V", "GetDisablePushHandler")]
		public override unsafe void DisablePush ()
		{
			// Calls disablePush with no arguments and discards nothing, since the signature ()V
			// returns void.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("disablePush.()V", this, null);
		}

		[Register ("enablePush", "()V", "GetEnablePushHandler")]
		public override unsafe void EnablePush ()
		{
			_members.InstanceMethods.InvokeAbstractVoidMethod ("enablePush.()V", this, null);
		}

		[Register ("handleMessage", "(Ljava/util/Map;)Z", "GetHandleMessage_Ljava_util_Map_Handler")]
		public override unsafe bool HandleMessage (IDictionary<string, string> p0)
		{
			// Builds a Java Map from the dictionary as a local reference; the boolean from
			// handleMessage is returned unchanged.
			IntPtr native_p0 = JavaDictionary<string, string>.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("handleMessage.(Ljava/util/Map;)Z", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps the dictionary reachable until after the Java call finishes.
				GC.KeepAlive (p0);
			}
		}

		[Register ("registerSilentPushListener", "(Lcom/salesforce/marketingcloud/messages/push/PushMessageManager$SilentPushListener;)V", "GetRegisterSilentPushListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_SilentPushListener_Handler")]
		public override unsafe void RegisterSilentPushListener (PushMessageManager.ISilentPushListener p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener is passed as a null Java reference; otherwise p0 is cast to
				// Java.Lang.Object, so a listener that is not one throws InvalidCastException.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("registerSilentPushListener.(Lcom/salesforce/marketingcloud/messages/push/PushMessageManager$SilentPushListener;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		[Register ("registerTokenRefreshListener", "(Lcom/salesforce/marketingcloud/messages/push/PushMessageManager$PushTokenRefreshListener;)V", "GetRegisterTokenRefreshListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_PushTokenRefreshListener_Handler")]
		public override unsafe void RegisterTokenRefreshListener (PushMessageManager.IPushTokenRefreshListener p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same handle rule as RegisterSilentPushListener: null maps to a null reference,
				// and anything else must be a Java.Lang.Object.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("registerTokenRefreshListener.(Lcom/salesforce/marketingcloud/messages/push/PushMessageManager$PushTokenRefreshListener;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		[Register ("unregisterSilentPushListener", "(Lcom/salesforce/marketingcloud/messages/push/PushMessageManager$SilentPushListener;)V", "GetUnregisterSilentPushListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_SilentPushListener_Handler")]
		public override unsafe void UnregisterSilentPushListener (PushMessageManager.ISilentPushListener p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes the same Java handle used to register, so Java receives the identical
				// listener object to remove.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("unregisterSilentPushListener.(Lcom/salesforce/marketingcloud/messages/push/PushMessageManager$SilentPushListener;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		[Register ("unregisterTokenRefreshListener", "(Lcom/salesforce/marketingcloud/messages/push/PushMessageManager$PushTokenRefreshListener;)V", "GetUnregisterTokenRefreshListener_Lcom_salesforce_marketingcloud_messages_push_PushMessageManager_PushTokenRefreshListener_Handler")]
		public override unsafe void UnregisterTokenRefreshListener (PushMessageManager.IPushTokenRefreshListener p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null maps to a null reference; otherwise the listener's own Java handle is
				// passed, matching what registration sent.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("unregisterTokenRefreshListener.(Lcom/salesforce/marketingcloud/messages/push/PushMessageManager$PushTokenRefreshListener;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}
	}
}
