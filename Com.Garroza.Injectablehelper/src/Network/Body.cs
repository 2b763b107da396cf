/*
 * Binds a Java class whose methods act on an HttpURLConnection and expose a string entity, so
 * managed code can call them and can subclass it with Java calling back into the overrides.
 * Outward calls pack their arguments into JNI values and invoke through the per-class table
 * `_members`, which finds each Java method by a "name.signature" key. Inward calls arrive at the
 * static n_ methods, reached through delegates that the Register attributes name and that are
 * cached on first use. BodyInvoker is registered to the same Java class and gives the runtime a
 * concrete type for wrapping a Java Body, so the abstract Entity getter can still reach Java.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Garroza.Injectablehelper.Network {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Body']"
	[Register ("com/garroza/injectablehelper/network/Body", DoNotGenerateAcw=true)]
	public abstract partial class Body : global::Java.Lang.Object {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Body']/method[@name='setContentType' and count(parameter)=1 and parameter[1][@type='java.net.HttpURLConnection']]"
		[global::Android.Runtime.Register ("setContentType", "(Ljava/net/HttpURLConnection;)V", "GetSetContentType_Ljava_net_HttpURLConnection_Handler")]
		public virtual unsafe void SetContentType (global::Java.Net.HttpURLConnection? connection)
		{
			// The key is the Java method name and JNI signature joined by a dot; `_members` uses
			// it to look up and cache the method ID, so it must match the Java method exactly or
			// the lookup fails when the call is made.
			const string __id = "setContentType.(Ljava/net/HttpURLConnection;)V";
			try {
				// One JNI argument slot per Java parameter, on the stack. A null connection is
				// sent as a zero handle rather than being rejected here.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((connection == null) ? IntPtr.Zero : ((global::Java.Lang.Object) connection).Handle);
				// InvokeVirtualVoidMethod uses the object's peer type to choose between virtual
				// dispatch in Java and a non-virtual call to Body's own Java method. The
				// non-virtual call keeps a managed override that calls base from landing back in
				// itself.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the connection wrapper reachable until Java returns, so it cannot be
				// collected and its handle released while the call is still using it.
				GC.KeepAlive (connection);
			}
		}

		/// <summary>
		/// Bridge delegate for Java-to-managed setContentType calls. It is kept in a static field
		/// so it is built once and stays reachable while native code may call it.
		/// </summary>
		static Delegate cb_setContentType_Ljava_net_HttpURLConnection_;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on SetContentType names this method. The runtime asks for it when
		/// binding a managed subclass's override, so that Java's setContentType reaches managed
		/// code.
		/// </summary>
		static Delegate GetSetContentType_Ljava_net_HttpURLConnection_Handler ()
		{
			if (cb_setContentType_Ljava_net_HttpURLConnection_ == null)
				cb_setContentType_Ljava_net_HttpURLConnection_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetContentType_Ljava_net_HttpURLConnection_);
			return cb_setContentType_Ljava_net_HttpURLConnection_;
		}

		/// <summary>
		/// Entry point for Java callers. It maps the receiver and argument back to managed wrappers
		/// without taking ownership of the caller's local references, then calls the virtual method
		/// so a managed override runs.
		/// </summary>
		static void n_SetContentType_Ljava_net_HttpURLConnection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_connection)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Body> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var connection = global::Java.Lang.Object.GetObject<global::Java.Net.HttpURLConnection> (native_connection, JniHandleOwnership.DoNotTransfer);
			__this.SetContentType (connection);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Body']/method[@name='writeBody' and count(parameter)=1 and parameter[1][@type='java.net.HttpURLConnection']]"
		[global::Android.Runtime.Register ("writeBody", "(Ljava/net/HttpURLConnection;)V", "GetWriteBody_Ljava_net_HttpURLConnection_Handler")]
		protected virtual unsafe void WriteBody (global::Java.Net.HttpURLConnection? connection)
		{
			// Same call pattern as SetContentType, but for writeBody. The wrapper is protected, so
			// only subclasses can invoke it.
			const string __id = "writeBody.(Ljava/net/HttpURLConnection;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((connection == null) ? IntPtr.Zero : ((global::Java.Lang.Object) connection).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (connection);
			}
		}

		/// <summary>
		/// Bridge cache for writeBody, built on first request like the setContentType one.
		/// </summary>
		static Delegate cb_writeBody_Ljava_net_HttpURLConnection_;
#pragma warning disable 0169
		static Delegate GetWriteBody_Ljava_net_HttpURLConnection_Handler ()
		{
			if (cb_writeBody_Ljava_net_HttpURLConnection_ == null)
				cb_writeBody_Ljava_net_HttpURLConnection_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WriteBody_Ljava_net_HttpURLConnection_);
			return cb_writeBody_Ljava_net_HttpURLConnection_;
		}

		/// <summary>
		/// Java calls to writeBody come in here and are routed to the virtual WriteBody on the
		/// resolved managed peer.
		/// </summary>
		static void n_WriteBody_Ljava_net_HttpURLConnection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_connection)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Body> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var connection = global::Java.Lang.Object.GetObject<global::Java.Net.HttpURLConnection> (native_connection, JniHandleOwnership.DoNotTransfer);
			__this.WriteBody (connection);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the getEntity bridge. The Register attribute on the abstract Entity getter
		/// names GetGetEntityHandler.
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
		/// Runs the managed Entity getter for a Java caller and hands its string back as a new Java
		/// string local reference, which becomes the Java return value.
		/// </summary>
		static IntPtr n_GetEntity (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.Network.Body> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.Entity);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Body']/method[@name='getEntity' and count(parameter)=0]"
		protected abstract string? Entity {
			// Abstract getter: a managed subclass must supply the string, while BodyInvoker gets
			// it by calling Java.
			[global::Android.Runtime.Register ("getEntity", "()Ljava/lang/String;", "GetGetEntityHandler")]
			get;
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Body']/constructor[@name='Body' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe Body () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means a Java object is bound to this peer, so creating
			// another would leave two Java objects for one wrapper.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() lets a managed subclass get its own Java class instantiated.
				// Body is abstract, so this always runs for a subclass.
				var __ret = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The handle must be in place before FinishCreateInstance, which runs the Java
				// constructor on it. TransferLocalRef hands the returned local reference over to
				// this peer.
				SetHandle (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// JNI class reference of the Java Body class. It hides the base member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Per-class table tying the Java class name to this managed type. Every outward call in
		/// Body resolves its method through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garroza/injectablehelper/network/Body", typeof (Body));

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Conditionally suppressed when trimming is enabled.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns Body's table, so base-class code resolves members against Body's Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Conditionally suppressed when trimming is enabled.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// The runtime compares an instance's type against these threshold values to decide
			// between virtual and non-virtual invocation.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Conditionally suppressed when trimming is enabled.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; `transfer` states whether the new peer takes ownership of
		/// the passed reference.
		/// </summary>
		protected Body (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Body']"
	[global::Android.Runtime.Register ("com/garroza/injectablehelper/network/Body", DoNotGenerateAcw=true)]
	internal partial class BodyInvoker : Body {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.garroza.injectablehelper.network']/class[@name='Body']/method[@name='getEntity' and count(parameter)=0]"
		protected override unsafe string? Entity {
			[global::Android.Runtime.Register ("getEntity", "()Ljava/lang/String;", "GetGetEntityHandler")]
			get {
				// InvokeAbstractObjectMethod always dispatches virtually, so the Java object's own
				// getEntity runs.
				const string __id = "getEntity.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// Converts the returned Java string to a managed string and frees the local
					// reference; a null Java result comes back as null.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Lets the runtime wrap a Java Body whose class has no managed type of its own. Body
		/// cannot serve here because it is abstract.
		/// </summary>
		public BodyInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// A separate table keyed to BodyInvoker, so JniPeerMembers and ThresholdType on invoker
		/// instances report BodyInvoker rather than Body.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garroza/injectablehelper/network/Body", typeof (BodyInvoker));

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Conditionally suppressed when trimming is enabled.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Conditionally suppressed when trimming is enabled.")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

	}
}
