/*
 * Exposes the Java class HelperManager to .NET as a set of static calls. InjectService passes a
 * Java Class together with an InjectableHelper. GetService and HasService pass only a Class.
 * ClearServices and the static OnTrimMemory pass no Class at all. Each call packs its arguments
 * into a stack-allocated JniArgumentValue array and asks the shared _members cache to resolve the
 * Java static method by its "name.signature" id and invoke it. It then converts any returned
 * handle into a managed wrapper. The managed side keeps no service state of its own, so whatever
 * these calls store lives in the Java object.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Garroza.Injectablehelper {
	[global::Android.Runtime.Register ("com/garroza/injectablehelper/HelperManager", DoNotGenerateAcw=true)]
	public partial class HelperManager : global::Java.Lang.Object {
		/// <summary>
		/// Caches the JNI class reference and the method ids that every call below looks up by id
		/// string. It is static, so all HelperManager wrappers share one cache and each method id
		/// is resolved at most once per id.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garroza/injectablehelper/HelperManager", typeof (HelperManager));

		/// <summary>
		/// Hides the base property of the same name and yields this Java class's own jclass handle.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base-class invocation code this type's cache, so inherited plumbing resolves
		/// ids against HelperManager rather than java.lang.Object.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType let the runtime tell an instance of exactly this bound
		/// type from a managed subclass. That distinction decides whether an instance call
		/// dispatches virtually or non-virtually.
		/// </summary>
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

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists. The transfer value says
		/// whether the new wrapper takes over the given reference or only borrows it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE0060:Remove unused parameter", Justification = "Required to satisfy C# generated constructor for Java constructor.")]
		protected HelperManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates a Java object through its no-argument "()V" constructor. The handle check
		/// returns early when a Java object is already bound, as when Java created the instance, so
		/// a second object is never made.
		/// </summary>
		[Register (".ctor", "()V", "")]
		protected unsafe HelperManager () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// SetHandle takes over the local reference returned by StartCreateInstance. It must
			// come before FinishCreateInstance, which completes construction on the now-bound
			// peer.
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Reads the Java static getManager. TransferLocalRef lets the wrapper take over the
		/// returned local reference, and a zero handle yields null.
		/// </summary>
		protected static unsafe global::Com.Garroza.Injectablehelper.HelperManager Manager {
			[Register ("getManager", "()Lcom/garroza/injectablehelper/HelperManager;", "")]
			get {
				const string __id = "getManager.()Lcom/garroza/injectablehelper/HelperManager;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return global::Java.Lang.Object.GetObject<global::Com.Garroza.Injectablehelper.HelperManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		[Register ("clearServices", "()V", "")]
		public static unsafe void ClearServices ()
		{
			const string __id = "clearServices.()V";
			try {
				_members.StaticMethods.InvokeVoidMethod (__id, null);
			} finally {
			}
		}

		/// <summary>
		/// The Java method is generic with T bounded by InjectableHelper. Erasure leaves its JNI
		/// return type as InjectableHelper, so the result is exposed as Java.Lang.Object and
		/// callers cast it themselves.
		/// </summary>
		[global::Java.Interop.JavaTypeParameters (new string [] {"T extends com.garroza.injectablehelper.InjectableHelper"})]
		[Register ("getService", "(Ljava/lang/Class;)Lcom/garroza/injectablehelper/InjectableHelper;", "")]
		public static unsafe global::Java.Lang.Object GetService (global::Java.Lang.Class clazz)
		{
			const string __id = "getService.(Ljava/lang/Class;)Lcom/garroza/injectablehelper/InjectableHelper;";
			try {
				var __args = stackalloc JniArgumentValue [1];
				// A null clazz is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((clazz == null) ? IntPtr.Zero : ((global::Java.Lang.Object) clazz).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the clazz wrapper from being collected, and its handle released, while the
				// JNI call is still reading that handle.
				GC.KeepAlive (clazz);
			}
		}

		[global::Java.Interop.JavaTypeParameters (new string [] {"T extends com.garroza.injectablehelper.InjectableHelper"})]
		[Register ("hasService", "(Ljava/lang/Class;)Z", "")]
		public static unsafe bool HasService (global::Java.Lang.Class clazz)
		{
			const string __id = "hasService.(Ljava/lang/Class;)Z";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((clazz == null) ? IntPtr.Zero : ((global::Java.Lang.Object) clazz).Handle);
				// The Java boolean arrives directly as a C# bool, leaving no handle to convert or
				// release.
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				GC.KeepAlive (clazz);
			}
		}

		[Register ("injectService", "(Ljava/lang/Class;Lcom/garroza/injectablehelper/InjectableHelper;)V", "")]
		public static unsafe void InjectService (global::Java.Lang.Class clazz, global::Com.Garroza.Injectablehelper.InjectableHelper service)
		{
			const string __id = "injectService.(Ljava/lang/Class;Lcom/garroza/injectablehelper/InjectableHelper;)V";
			try {
				// Two slots, filled in signature order: the Class first, then the helper.
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((clazz == null) ? IntPtr.Zero : ((global::Java.Lang.Object) clazz).Handle);
				__args [1] = new JniArgumentValue ((service == null) ? IntPtr.Zero : ((global::Java.Lang.Object) service).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				GC.KeepAlive (clazz);
				GC.KeepAlive (service);
			}
		}

		/// <summary>
		/// Passes level unchanged to the Java static onTrimMemory. This is separate from the
		/// instance method InjectableHelper.OnTrimMemory.
		/// </summary>
		[Register ("onTrimMemory", "(I)V", "")]
		public static unsafe void OnTrimMemory (int level)
		{
			const string __id = "onTrimMemory.(I)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (level);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
			}
		}
	}
}
