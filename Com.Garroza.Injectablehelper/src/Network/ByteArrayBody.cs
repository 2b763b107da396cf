/*
 * Binds a Java Body subclass that is built from a byte array and a content-type string, and
 * exposes its Java getEntity through the managed Entity property. The constructor turns both
 * arguments into temporary Java objects and creates the Java instance. It then copies the Java
 * array's contents back into the caller's array and frees the temporaries. A managed subclass that
 * overrides Entity is reached from Java through this class's own GetEntity bridge, which hides
 * Body's bridge of the same name.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Garroza.Injectablehelper.Network {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='ByteArrayBody']"
	[global::Android.Runtime.Register ("com/garroza/injectablehelper/network/ByteArrayBody", DoNotGenerateAcw=true)]
	public partial class ByteArrayBody : global::Com.Garroza.Injectablehelper.Network.Body {
		protected override unsafe string? Entity {
			[global::Android.Runtime.Register ("getEntity", "()Ljava/lang/String;", "GetGetEntityHandler")]
			get {
				const string __id = "getEntity.()Ljava/lang/String;";
				try {
					// Unlike BodyInvoker, this takes the virtual-method path, so a managed
					// subclass that overrides Entity and calls base gets the Java implementation.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Kept separate from Body's cache, so Java getEntity calls on this class's subclasses are
		/// bound to the handler below.
		/// </summary>
		static Delegate cb_getEntity;
#pragma warning disable 0169
		static Delegate GetGetEntityHandler ()
		{
			if (cb_getEntity == null)
				cb_getEntity = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetEntity);
			return cb_getEntity;
		}

		/// <summary>
		/// The receiver is resolved as ByteArrayBody before Entity is called on it.
		/// </summary>
		static IntPtr n_GetEntity (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.ByteArrayBody> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Entity);
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='ByteArrayBody']/constructor[@name='ByteArrayBody' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='java.lang.String']]"
		[Register (".ctor", "([BLjava/lang/String;)V", "")]
		public unsafe ByteArrayBody (byte[]? data, string? contentType) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already present means the Java object already exists for this peer,
			// so none is created.
			if (Handle != IntPtr.Zero)
				return;

			// Both conversions produce new JNI local references, and the finally block must
			// release them.
			IntPtr native_data = JNIEnv.NewArray (data);
			IntPtr native_contentType = JNIEnv.NewString (contentType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (native_contentType);
				// The key string carries the constructor's JNI signature: a byte array, then a
				// String.
				var __ret = _members.InstanceMethods.StartCreateInstance ("([BLjava/lang/String;)V", GetType (), __args);
				// The handle has to be set before FinishCreateInstance runs the Java constructor
				// against it.
				SetHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([BLjava/lang/String;)V", this, __args);
			} finally {
				// The copy runs after construction, so changes the Java side made to the array
				// show up in data. It is skipped when data is null, since there is no managed
				// array to fill.
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				// Released whether or not construction succeeded.
				JNIEnv.DeleteLocalRef (native_contentType);
				// Keeps data reachable until the copy back has finished.
				GC.KeepAlive (data);
			}
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Table for the ByteArrayBody Java class. Its outward Entity call looks up getEntity here.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garroza/injectablehelper/network/ByteArrayBody", typeof (ByteArrayBody));

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Conditionally suppressed when trimming is enabled.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Conditionally suppressed when trimming is enabled.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Conditionally suppressed when trimming is enabled.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java ByteArrayBody; the runtime uses this constructor when a Java
		/// reference has to be surfaced as this type.
		/// </summary>
		protected ByteArrayBody (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
