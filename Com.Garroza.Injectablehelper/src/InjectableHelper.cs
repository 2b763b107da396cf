/*
 * Binds the Java class InjectableHelper, the base that IOHelper and LayoutHelper extend and the
 * type HelperManager.InjectService accepts. Besides the peer plumbing, it has one overridable
 * method, OnTrimMemory, which is reachable in both directions. .NET calls go out as a virtual JNI
 * call, and Java calls into a managed override come in through n_OnTrimMemory_I.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Garroza.Injectablehelper {
	[global::Android.Runtime.Register ("com/garroza/injectablehelper/InjectableHelper", DoNotGenerateAcw=true)]
	public partial class InjectableHelper : global::Java.Lang.Object {
		/// <summary>
		/// This type's own cache, separate from those of its subclasses.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garroza/injectablehelper/InjectableHelper", typeof (InjectableHelper));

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
		protected InjectableHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Protected, so only subclasses can reach this constructor.
		/// </summary>
		[Register (".ctor", "()V", "")]
		protected unsafe InjectableHelper () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Passing GetType() rather than this class means a managed subclass gets a Java object
			// of its own generated Java type, which is what lets Java calls reach its overrides.
			var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Holds the onTrimMemory callback delegate after its first creation.
		/// </summary>
		static Delegate cb_onTrimMemory_I;
#pragma warning disable 0169
		static Delegate GetOnTrimMemory_IHandler ()
		{
			if (cb_onTrimMemory_I == null)
				cb_onTrimMemory_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnTrimMemory_I);
			return cb_onTrimMemory_I;
		}

		/// <summary>
		/// Java enters here on an instance whose managed type overrides OnTrimMemory. It finds the
		/// existing peer without taking ownership and passes level through unchanged.
		/// </summary>
		static void n_OnTrimMemory_I (IntPtr jnienv, IntPtr native__this, int level)
		{
			global::Com.Garroza.Injectablehelper.InjectableHelper __this = global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.InjectableHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnTrimMemory (level);
		}
#pragma warning restore 0169

		/// <summary>
		/// For an instance of exactly this type, the call goes to Java's onTrimMemory. When a
		/// managed override calls base.OnTrimMemory, the runtime uses ThresholdType to invoke the
		/// Java method non-virtually, so the override is not re-entered.
		/// </summary>
		[Register ("onTrimMemory", "(I)V", "GetOnTrimMemory_IHandler")]
		public virtual unsafe void OnTrimMemory (int level)
		{
			const string __id = "onTrimMemory.(I)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (level);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}
	}
}
