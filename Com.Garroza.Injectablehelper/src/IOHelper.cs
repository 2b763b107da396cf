/*
 * Binds the Java class IOHelper, an InjectableHelper subclass with two stream methods that .NET
 * can call or a managed subclass can override. Calls from .NET go out through _members as virtual
 * JNI calls. Calls from Java into a managed override come in through the static n_ callbacks. Each
 * callback's delegate is built on first request by the Get…Handler method named in its Register
 * attribute and then cached in a cb_ field. Streams cross in both directions. InputStreamInvoker
 * wraps a Java InputStream as a System.IO.Stream, and InputStreamAdapter exposes a .NET Stream to
 * Java as an InputStream local reference.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Garroza.Injectablehelper {
	[global::Android.Runtime.Register ("com/garroza/injectablehelper/IOHelper", DoNotGenerateAcw=true)]
	public partial class IOHelper : global::Com.Garroza.Injectablehelper.InjectableHelper {
		/// <summary>
		/// Kept separate from InjectableHelper's cache, so ids resolve against the IOHelper class
		/// itself.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garroza/injectablehelper/IOHelper", typeof (IOHelper));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE0060:Remove unused parameter", Justification = "Required to satisfy C# generated constructor for Java constructor.")]
		protected IOHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Public, unlike the base class's constructor, so IOHelper can be created directly from
		/// .NET.
		/// </summary>
		[Register (".ctor", "()V", "")]
		public unsafe IOHelper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Holds the getInputStream callback delegate once it has been created. The static field
		/// keeps that delegate reachable for as long as Java may call it.
		/// </summary>
		static Delegate cb_getInputStream_I;
#pragma warning disable 0169
		static Delegate GetGetInputStream_IHandler ()
		{
			if (cb_getInputStream_I == null)
				cb_getInputStream_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_GetInputStream_I);
			return cb_getInputStream_I;
		}

		/// <summary>
		/// Java enters here when the managed type overrides GetInputStream. The callback finds the
		/// existing peer without taking ownership of native__this, runs the override, and returns
		/// its Stream to Java as a new local InputStream reference.
		/// </summary>
		static IntPtr n_GetInputStream_I (IntPtr jnienv, IntPtr native__this, int resourceId)
		{
			global::Com.Garroza.Injectablehelper.IOHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.IOHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (__this.GetInputStream (resourceId));
		}
#pragma warning restore 0169

		[Register ("getInputStream", "(I)Ljava/io/InputStream;", "GetGetInputStream_IHandler")]
		public virtual unsafe global::System.IO.Stream GetInputStream (int resourceId)
		{
			const string __id = "getInputStream.(I)Ljava/io/InputStream;";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (resourceId);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned Java InputStream as a .NET Stream that takes over the local
				// reference; reads on that Stream call back into Java.
				return global::Android.Runtime.InputStreamInvoker.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_toString_Ljava_io_InputStream_;
#pragma warning disable 0169
		static Delegate GetToString_Ljava_io_InputStream_Handler ()
		{
			if (cb_toString_Ljava_io_InputStream_ == null)
				cb_toString_Ljava_io_InputStream_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ToString_Ljava_io_InputStream_);
			return cb_toString_Ljava_io_InputStream_;
		}

		/// <summary>
		/// Java enters here for an overridden ToString(Stream). The incoming stream is wrapped with
		/// DoNotTransfer because the caller owns that reference. The string result becomes a new
		/// Java string for the return.
		/// </summary>
		static IntPtr n_ToString_Ljava_io_InputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_stream)
		{
			global::Com.Garroza.Injectablehelper.IOHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.IOHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.IO.Stream stream = global::Android.Runtime.InputStreamInvoker.FromJniHandle (native_stream, JniHandleOwnership.DoNotTransfer);
			global::System.String __ret = __this.ToString (stream);
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		[Register ("toString", "(Ljava/io/InputStream;)Ljava/lang/String;", "GetToString_Ljava_io_InputStream_Handler")]
		public virtual unsafe global::System.String ToString (global::System.IO.Stream stream)
		{
			// Exposes the .NET stream to Java as a fresh local reference. The finally block
			// deletes that reference so repeated calls do not pile up local references.
			IntPtr native_stream = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (stream);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_stream);
				// This overload takes a Stream, so it is unrelated to object.ToString(). The id
				// selects the Java toString that takes an InputStream and returns a String.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("toString.(Ljava/io/InputStream;)Ljava/lang/String;", this, __args);
				// Converts the returned Java string to a .NET string and releases its local
				// reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_stream);
				GC.KeepAlive (stream);
			}
		}
	}
}
