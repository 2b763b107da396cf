/*
 * Connects the Java listener interface for proximity message responses to .NET in both directions.
 * The Invoker wraps a Java object that already implements the interface, so managed code can call
 * onProximityMessageResponse on it through JNI; it keeps a global class reference and a lazily
 * resolved method ID per instance. Calls coming from Java go through the handler named in the
 * Register attribute, which wraps n_OnProximityMessageResponse...; that method finds the managed
 * object behind the Java 'this' and forwards the response. The Implementor turns each Java
 * callback into an EventHandler call, passing a fixed sender and
 * RegionMessageManagerProximityMessageResponseEventArgs.
 */
using Android.Runtime;
using Com.Salesforce.Marketingcloud.Messages.Proximity;
using Java.Interop;
using Java.Lang;
using System;

namespace Com.Salesforce.Marketingcloud.Messages
{
	/// <summary>
	/// Managed proxy for an existing Java implementation of the proximity listener;
	/// DoNotGenerateAcw suppresses a Java wrapper class, because the Java side already exists.
	/// </summary>
	[global::Android.Runtime.Register ("com/salesforce/marketingcloud/messages/RegionMessageManager$ProximityMessageResponseListener", DoNotGenerateAcw=true)]
	internal class IRegionMessageManagerProximityMessageResponseListenerInvoker : global::Java.Lang.Object, IRegionMessageManagerProximityMessageResponseListener {
		
		/// <summary>
		/// Validate runs inside the base-constructor call, so a wrong-typed handle fails with
		/// InvalidCastException before any peer is built. The class from GetObjectClass is a local
		/// reference valid only in this JNI frame, so it is promoted to a global reference and the
		/// local is deleted right away.
		/// </summary>
		public IRegionMessageManagerProximityMessageResponseListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr __class = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (__class);
			JNIEnv.DeleteLocalRef (__class);
		}

		/// <summary>
		/// Global reference to the wrapped object's concrete Java class, used for method lookup and
		/// as ThresholdClass; Dispose releases it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// JNI handle of the interface class itself, taken from _members; Validate checks instances
		/// against it.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Resolves a handle to a managed object typed as the proximity listener; transfer says
		/// whether the caller's reference is taken over.
		/// </summary>
		public static new IRegionMessageManagerProximityMessageResponseListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerProximityMessageResponseListener> (handle, transfer);
		}

		/// <summary>
		/// Static so it can run before the base constructor; passes a matching handle through
		/// unchanged and otherwise throws, naming the object's actual Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.salesforce.marketingcloud.messages.RegionMessageManager.ProximityMessageResponseListener"));
			return handle;
		}
		
		/// <summary>
		/// Setting class_ref to zero after deleting it makes a second Dispose skip the delete, so
		/// the global reference is never freed twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}
		
		/// <summary>
		/// Static delegate cache shared by all instances; the static field keeps the delegate
		/// reachable while native code may call it.
		/// </summary>
		static Delegate cb_onProximityMessageResponse_Lcom_salesforce_marketingcloud_messages_proximity_ProximityMessageResponse_;
#pragma warning disable 0169
		/// <summary>
		/// Looked up by the runtime through the Register attribute rather than called from C#;
		/// builds the delegate on the first request only.
		/// </summary>
		static Delegate GetOnProximityMessageResponse_Lcom_salesforce_marketingcloud_messages_proximity_ProximityMessageResponse_Handler ()
		{
			if (cb_onProximityMessageResponse_Lcom_salesforce_marketingcloud_messages_proximity_ProximityMessageResponse_ == null)
				cb_onProximityMessageResponse_Lcom_salesforce_marketingcloud_messages_proximity_ProximityMessageResponse_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnProximityMessageResponse_Lcom_salesforce_marketingcloud_messages_proximity_ProximityMessageResponse_);
			return cb_onProximityMessageResponse_Lcom_salesforce_marketingcloud_messages_proximity_ProximityMessageResponse_;
		}

		/// <summary>
		/// Java calls this with the JNI environment, the Java 'this' and the response. Both handles
		/// are borrowed (DoNotTransfer) and stay owned by Java; a null native_p0 becomes a null p0
		/// and is forwarded as is.
		/// </summary>
		static void n_OnProximityMessageResponse_Lcom_salesforce_marketingcloud_messages_proximity_ProximityMessageResponse_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerProximityMessageResponseListener __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.IRegionMessageManagerProximityMessageResponseListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Salesforce.Marketingcloud.Messages.Proximity.ProximityMessageResponse? p0 = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Messages.Proximity.ProximityMessageResponse> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnProximityMessageResponse (p0);
		}
#pragma warning restore 0169
		
		/// <summary>
		/// Method ID cached per instance; IntPtr.Zero until the first call resolves it.
		/// </summary>
		IntPtr id_onProximityMessageResponse_Lcom_salesforce_marketingcloud_messages_proximity_ProximityMessageResponse_;
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud.messages']/interface[@name='RegionMessageManager.ProximityMessageResponseListener']/method[@name='onProximityMessageResponse' and count(parameter)=1 and parameter[1][@type='com.salesforce.marketingcloud.messages.proximity.ProximityMessageResponse']]"
		[global::Android.Runtime.Register ("onProximityMessageResponse", "(Lcom/salesforce/marketingcloud/messages/proximity/ProximityMessageResponse;)V", "GetOnProximityMessageResponse_Lcom_salesforce_marketingcloud_messages_proximity_ProximityMessageResponse_Handler")]
		public unsafe void OnProximityMessageResponse (global::Com.Salesforce.Marketingcloud.Messages.Proximity.ProximityMessageResponse? p0)
		{
			// Looked up on class_ref with the exact Java signature: one ProximityMessageResponse
			// argument, void return.
			if (id_onProximityMessageResponse_Lcom_salesforce_marketingcloud_messages_proximity_ProximityMessageResponse_ == IntPtr.Zero)
				id_onProximityMessageResponse_Lcom_salesforce_marketingcloud_messages_proximity_ProximityMessageResponse_ = JNIEnv.GetMethodID (class_ref, "onProximityMessageResponse", "(Lcom/salesforce/marketingcloud/messages/proximity/ProximityMessageResponse;)V");
			// One JValue on the stack carries the argument; a null p0 becomes a null Java
			// reference rather than being dereferenced.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onProximityMessageResponse_Lcom_salesforce_marketingcloud_messages_proximity_ProximityMessageResponse_, __args);
		}
		
		/// <summary>
		/// Ties this peer type to the Java interface name; java_class_ref, JniPeerMembers and
		/// ThresholdType all derive from it.
		/// </summary>
		private static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/RegionMessageManager$ProximityMessageResponseListener", typeof (IRegionMessageManagerProximityMessageResponseListenerInvoker));
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Hands the runtime the concrete class captured in the constructor rather than the
			// interface class.
			get { return class_ref; }
		}
		
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}



	}
	/// <summary>
	/// Event data for one proximity callback; P0 holds the response exactly as received and can be
	/// null.
	/// </summary>
	public class RegionMessageManagerProximityMessageResponseEventArgs : global::System.EventArgs {

		public RegionMessageManagerProximityMessageResponseEventArgs (global::Com.Salesforce.Marketingcloud.Messages.Proximity.ProximityMessageResponse? p0)
		{
			this.p0 = p0;
		}

		Com.Salesforce.Marketingcloud.Messages.Proximity.ProximityMessageResponse? p0;
		public Com.Salesforce.Marketingcloud.Messages.Proximity.ProximityMessageResponse? P0 {
			get { return p0; }
		}
	}

	/// <summary>
	/// Java-visible object that lets a .NET event handler act as the Java proximity listener.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/salesforce/marketingcloud/messages/RegionMessageManager_ProximityMessageResponseListenerImplementor")]
	internal sealed class IRegionMessageManagerProximityMessageResponseListenerImplementor : global::Java.Lang.Object, IRegionMessageManagerProximityMessageResponseListener {

		object sender;

		/// <summary>
		/// StartCreateInstance creates the Java object through its no-argument constructor and
		/// transfers the local reference to this peer; FinishCreateInstance completes construction
		/// once the peer is bound. sender is then kept for every later handler call.
		/// </summary>
		public IRegionMessageManagerProximityMessageResponseListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/salesforce/marketingcloud/messages/RegionMessageManager_ProximityMessageResponseListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}


		/// <summary>
		/// Multicast handler each callback is forwarded to; when it is null, callbacks are silently
		/// dropped.
		/// </summary>
		public global::System.EventHandler<RegionMessageManagerProximityMessageResponseEventArgs>? Handler;


		public void OnProximityMessageResponse (global::Com.Salesforce.Marketingcloud.Messages.Proximity.ProximityMessageResponse? p0)
		{
			// Reading Handler once into a local avoids a null dereference if the last handler is
			// removed between the check and the call.
			var __h = Handler;
			if (__h != null)
				__h (sender, new RegionMessageManagerProximityMessageResponseEventArgs (p0));
		}

		/// <summary>
		/// True when Handler is null, meaning no subscriber remains.
		/// </summary>
		internal static bool __IsEmpty (IRegionMessageManagerProximityMessageResponseListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
