/*
 * Binds the Java class android/print/BuildConfig for managed code. It exposes five values as C#
 * constants, a Debug flag that is read from the Java static field on each access, and two
 * constructors: one wraps an existing Java instance, the other creates a new one through JNI. All
 * field and constructor lookups go through the shared _members table, which is keyed by the Java
 * class name.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Android.Print
{
	[global::Android.Runtime.RegisterAttribute ("android/print/BuildConfig", DoNotGenerateAcw=true)]
	public sealed class BuildConfig : global::Java.Lang.Object {

		/// <summary>
		/// Because these are const, their values are copied into each calling assembly when it
		/// compiles, so a change here reaches callers only after they rebuild.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("APPLICATION_ID")]
		public const string ApplicationId = "android.print";

		[global::Android.Runtime.RegisterAttribute ("BUILD_TYPE")]
		public const string BuildType = "debug";

		[global::Android.Runtime.RegisterAttribute ("FLAVOR")]
		public const string Flavor = "";

		[global::Android.Runtime.RegisterAttribute ("VERSION_CODE")]
		public const int VersionCode = 1;

		[global::Android.Runtime.RegisterAttribute ("VERSION_NAME")]
		public const string VersionName = "1.0";

		[global::Android.Runtime.RegisterAttribute ("DEBUG")]
		public static bool Debug {
			get {
				// The id joins the Java field name and its JNI type code, and Z marks a Java
				// boolean.
				const string __id = "DEBUG.Z";

				var __v = _members.StaticFields.GetBooleanValue (__id);
				return __v;
			}
		}

		internal static readonly JniPeerMembers _members = new XAPeerMembers ("android/print/BuildConfig", typeof (BuildConfig));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe BuildConfig ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// A nonzero handle means this peer is already being bound to a Java object created
			// from the Java side, so creating a second object is skipped.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				// TransferLocalRef lets the wrapper take over the local reference returned by
				// StartCreateInstance. FinishCreateInstance then completes construction on that
				// bound handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}
	}
}
