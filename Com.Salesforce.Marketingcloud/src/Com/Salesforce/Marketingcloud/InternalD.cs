/*
 * Exposes an existing Java class to .NET through JNI, so managed code can read its integer
 * constants and call its methods. A single table of peer members for the class is shared by all
 * the methods here: they look up each Java method by its name and JNI signature and forward calls
 * through it. For the three virtual methods, a lazily cached delegate and a static `n_` callback
 * let Java call back into a managed override, resolving the managed wrapper from the raw handle.
 * The nested abstract `B` binds the inner class `d$b`, and `BInvoker` is the concrete type used to
 * wrap such Java objects.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Salesforce.Marketingcloud {
	/// <summary>
	/// The attribute ties this type to the Java class name, and `DoNotGenerateAcw` stops a Java
	/// wrapper class from being generated, because the Java class already exists.
	/// </summary>
	[global::Android.Runtime.Register ("com/salesforce/marketingcloud/d", DoNotGenerateAcw=true)]
	public class InternalD : global::Java.Lang.Object {
		/// <summary>
		/// These constants are distinct powers of two, running from 4 (bit 2) to 4096 (bit 12), so
		/// no two of them share a set bit.
		/// </summary>
		[global::Android.Runtime.Register ("d")]
		public const int D = (int) 4;

		[global::Android.Runtime.Register ("e")]
		public const int E = (int) 8;

		[global::Android.Runtime.Register ("f")]
		public const int F = (int) 16;

		[global::Android.Runtime.Register ("g")]
		public const int G = (int) 32;

		[global::Android.Runtime.Register ("h")]
		public const int H = (int) 64;

		[global::Android.Runtime.Register ("i")]
		public const int I = (int) 128;

		[global::Android.Runtime.Register ("j")]
		public const int J = (int) 256;

		[global::Android.Runtime.Register ("k")]
		public const int K = (int) 512;

		[global::Android.Runtime.Register ("l")]
		public const int L = (int) 1024;

		[global::Android.Runtime.Register ("m")]
		public const int M = (int) 2048;

		[global::Android.Runtime.Register ("n")]
		public const int N = (int) 4096;

		/// <summary>
		/// This stays null until `GetAHandler` first runs; after that the same delegate is reused.
		/// </summary>
		static Delegate? cb_a;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this method by the name given in the `Register` attribute on `A()`
		/// when it binds a managed subclass that overrides `A()`.
		/// </summary>
		static Delegate GetAHandler ()
		{
			if (cb_a is null)
				cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
			return cb_a;
		}

		/// <summary>
		/// Java calls this method when it invokes `a()` on a managed subclass. `DoNotTransfer`
		/// looks up the existing wrapper without taking ownership of `native__this`, and the
		/// returned object is turned into a local reference for the Java caller.
		/// </summary>
		static IntPtr n_A (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.InternalD __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.InternalD> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.A ());
		}
#pragma warning restore 0169

		/// <summary>
		/// This cache works like `cb_a`, but for the `(Z)V` overload.
		/// </summary>
		static Delegate? cb_a_Z;
#pragma warning disable 0169
		static Delegate GetA_ZHandler ()
		{
			if (cb_a_Z is null)
				cb_a_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_A_Z);
			return cb_a_Z;
		}

		/// <summary>
		/// The JNI boolean arrives as `p0` and is passed straight to the managed override.
		/// </summary>
		static void n_A_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Salesforce.Marketingcloud.InternalD __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.InternalD> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.A (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// This cache works like `cb_a`, but for `b()`, which is exposed in C# as `InvokeB`.
		/// </summary>
		static Delegate? cb_b;
#pragma warning disable 0169
		static Delegate GetInvokeBHandler ()
		{
			if (cb_b is null)
				cb_b = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_InvokeB);
			return cb_b;
		}

		static IntPtr n_InvokeB (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Salesforce.Marketingcloud.InternalD __this = global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.InternalD> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// `NewString` copies the managed result into a new Java string, because Java cannot
			// receive a .NET string directly.
			return JNIEnv.NewString (__this.InvokeB ());
		}
#pragma warning restore 0169

		/// <summary>
		/// The table is keyed by the JNI class name, and static and instance calls alike look up
		/// methods in it by `name.signature` strings.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/d", typeof (global::Com.Salesforce.Marketingcloud.InternalD));
		/// <summary>
		/// This returns the JNI handle of the Java class object behind the binding.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Overriding this makes the base `Java.Lang.Object` resolve members against this class,
		/// not its parent.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Instance required for interface registration")]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Instance required for interface registration")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap a Java object that already exists; `transfer`
		/// tells it whether the wrapper takes over the reference.
		/// </summary>
		protected InternalD (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='d']/method[@name='a' and count(parameter)=0]"
		[Register ("a", "()Lorg/json/JSONObject;", "GetAHandler")]
		public virtual unsafe global::Org.Json.JSONObject A () {
			try {
				// The call is looked up by its name and JNI signature, which has no arguments and
				// returns `JSONObject`. `null` is passed because there are no arguments.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("a.()Lorg/json/JSONObject;", this, null);
				// `TransferLocalRef` hands the local reference returned by the call to the
				// wrapper, so that reference is not leaked.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='d']/method[@name='a' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("a", "(Z)V", "GetA_ZHandler")]
		public virtual unsafe void A (bool p0) {
			const string __id = "a.(Z)V";
			try {
				// A single stack slot holds the argument; it lives only for the duration of the
				// call and needs no heap allocation.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='d']/method[@name='a' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("a", "(II)Z", "")]
		public static unsafe bool A (int p0, int p1) {
			// In the signature `(II)Z`, the method takes two ints and returns a JNI boolean.
			const string __id = "a.(II)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				// The call goes through `StaticMethods`, so no instance is involved, only the
				// class.
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='d']/method[@name='b' and count(parameter)=0]"
		[Register ("b", "()Ljava/lang/String;", "GetInvokeBHandler")]
		public virtual unsafe string? InvokeB () {
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("b.()Ljava/lang/String;", this, null);
				// The Java string is copied into a managed string and its local reference is
				// released. The nullable return type allows the Java side to return null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='d']/method[@name='b' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("b", "(II)Z", "")]
		public static unsafe bool InvokeB (int p0, int p1) {
			// This has the same `(II)Z` shape as the static `A(int, int)`, but it calls the Java
			// method `b`.
			const string __id = "b.(II)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.salesforce.marketingcloud']/class[@name='d']/method[@name='c' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("c", "(II)Z", "")]
		public static unsafe bool C (int p0, int p1) {
			// This is the third static `(II)Z` method, bound to the Java method `c`.
			const string __id = "c.(II)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// `B` is abstract, so Java objects of this type are wrapped through `BInvoker`.
		/// </summary>
		[global::Android.Runtime.Register ("com/salesforce/marketingcloud/d$b", DoNotGenerateAcw=true)]
		public abstract class B : global::Java.Lang.Object {
			/// <summary>
			/// `B` has its own member table, keyed to the inner class name `d$b`.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/d$b", typeof (global::Com.Salesforce.Marketingcloud.InternalD.B));
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Instance required for interface registration")]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1822:MarkMembersAsStatic", Justification = "Instance required for interface registration")]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			protected B (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}

		/// <summary>
		/// `BInvoker` is the concrete subclass that the runtime creates when it has to represent a
		/// Java `d$b` instance as the abstract `B`.
		/// </summary>
		[global::Android.Runtime.Register ("com/salesforce/marketingcloud/d$b", DoNotGenerateAcw=true)]
		internal class BInvoker : global::Com.Salesforce.Marketingcloud.InternalD.B {
			public BInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
			{
			}

			/// <summary>
			/// This table names the same Java class as `B`'s but is tied to `BInvoker`, so lookups
			/// report the concrete managed type.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/d$b", typeof (global::Com.Salesforce.Marketingcloud.InternalD.BInvoker));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// This reports `BInvoker` rather than `B` as the managed type behind this peer.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
		}
	}
}
