/*
 * Gives managed code a concrete wrapper for Java objects of the abstract Java class Region when no
 * managed subclass exists for them. Each override forwards its call over JNI to the Java method
 * that has the same name and signature, and then converts the result: strings to .NET strings, the
 * list to an IList of Message, the LatLon reference to its wrapper, and ints as plain values.
 * Every call resolves through the one static _members, which is bound to the Java class name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Android.Runtime;
using Java.Interop;

namespace Com.Salesforce.Marketingcloud.Messages {
	[global::Android.Runtime.Register ("com/salesforce/marketingcloud/messages/Region", DoNotGenerateAcw=true)]
	internal class RegionInvoker : Region {
		/// <summary>
		/// Wraps an existing Java Region reference; transfer tells the base class whether to take
		/// over that reference or to make its own.
		/// </summary>
		public RegionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), EditorBrowsable (EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		[global::Android.Runtime.Register ("center", "()Lcom/salesforce/marketingcloud/location/LatLon;", "GetCenterHandler")]
		public override unsafe global::Com.Salesforce.Marketingcloud.Location.LatLon Center ()
		{
			try {
				// The method is looked up by the combined name and JNI signature string, which
				// must match the Java method exactly or the lookup fails at run time; the call
				// dispatches virtually on the Java object.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("center.()Lcom/salesforce/marketingcloud/location/LatLon;", this, null);
				// TransferLocalRef hands the returned local reference to the wrapper, so no
				// separate release step is needed here.
				return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Location.LatLon> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("description", "()Ljava/lang/String;", "GetDescriptionHandler")]
		public override unsafe string? Description ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("description.()Ljava/lang/String;", this, null);
				// Converts the returned java.lang.String into a .NET string and releases the local
				// reference, as TransferLocalRef requires.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("id", "()Ljava/lang/String;", "GetIdHandler")]
		public override unsafe string? Id ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("id.()Ljava/lang/String;", this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("major", "()I", "GetMajorHandler")]
		public override unsafe int Major ()
		{
			try {
				// An int result comes back as a plain value, so there is no reference to convert
				// or release.
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("major.()I", this, null);
				return __rm;
			} finally {
			}
		}

		[global::Android.Runtime.Register ("messages", "()Ljava/util/List;", "GetMessagesHandler")]
		public override unsafe global::System.Collections.Generic.IList<global::Com.Salesforce.Marketingcloud.Messages.Message>? Messages ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("messages.()Ljava/util/List;", this, null);
				// Wraps the returned java.util.List handle as an IList of Message and takes over
				// its local reference.
				return global::Android.Runtime.JavaList<global::Com.Salesforce.Marketingcloud.Messages.Message>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("minor", "()I", "GetMinorHandler")]
		public override unsafe int Minor ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("minor.()I", this, null);
				return __rm;
			} finally {
			}
		}

		[global::Android.Runtime.Register ("name", "()Ljava/lang/String;", "GetNameHandler")]
		public override unsafe string? Name ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("name.()Ljava/lang/String;", this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("proximityUuid", "()Ljava/lang/String;", "GetProximityUuidHandler")]
		public override unsafe string? ProximityUuid ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("proximityUuid.()Ljava/lang/String;", this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("radius", "()I", "GetRadiusHandler")]
		public override unsafe int Radius ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("radius.()I", this, null);
				return __rm;
			} finally {
			}
		}

		[global::Android.Runtime.Register ("regionType", "()I", "GetRegionTypeHandler")]
		public override unsafe int RegionType ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("regionType.()I", this, null);
				return __rm;
			} finally {
			}
		}

		[global::Android.Runtime.Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public override unsafe int DescribeContents ()
		{
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("describeContents.()I", this, null);
				return __rm;
			} finally {
			}
		}

		[global::Android.Runtime.Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public override unsafe void WriteToParcel (global::Android.OS.Parcel dest, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
		{
			try {
				// Builds a two-slot argument block on the stack, ordered as the signature
				// declares: the Parcel first, then the int flags.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null dest is sent to Java as a null reference (IntPtr.Zero) instead of
				// throwing here.
				__args [0] = new JniArgumentValue ((object?) dest == null ? IntPtr.Zero : ((global::Java.Lang.Object) dest).Handle);
				// The flags enum is passed as its underlying int value, because the Java signature
				// takes an int.
				__args [1] = new JniArgumentValue ((int) flags);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("writeToParcel.(Landroid/os/Parcel;I)V", this, __args);
			} finally {
			// Keeps dest alive until after the JNI call, so its handle in the argument block is
			// not released early by collection.
			GC.KeepAlive (dest);
	}
		}

		[global::Android.Runtime.Register ("compareTo", "(Ljava/lang/Object;)I", "GetCompareTo_Ljava_lang_Object_Handler")]
		public override unsafe int CompareTo (global::Java.Lang.Object? o)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null o is sent as a null Java reference; what Java's compareTo then does is up
				// to the Java object.
				__args [0] = new JniArgumentValue ((object?) o == null ? IntPtr.Zero : ((global::Java.Lang.Object) o).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method ("compareTo.(Ljava/lang/Object;)I", this, __args);
				return __rm;
			} finally {
			// Keeps o alive until the JNI call has returned.
			GC.KeepAlive (o);
	}
		}

		/// <summary>
		/// The single binding shared by all calls, created once per type from the Java class name
		/// and RegionInvoker.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/salesforce/marketingcloud/messages/Region", typeof (RegionInvoker));
	}
}
