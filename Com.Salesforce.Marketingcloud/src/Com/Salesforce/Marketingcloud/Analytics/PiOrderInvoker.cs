/*
 * Wraps a Java PiOrder object so managed code can call its abstract methods. Each override looks
 * up the Java method through the shared _members table, using a "name.signature" key, calls it,
 * and converts the result back. Object results become managed wrappers that take over the returned
 * local reference. Strings are copied into .NET strings, and doubles and ints are returned as they
 * are.
 */
using System;
using System.Text;
using Android.Runtime;
using Android.Util;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Org.Json;
using IDouble = Java.Lang.Double;
using IInteger = Java.Lang.Integer;
using IString = Java.Lang.String;

namespace Com.Salesforce.Marketingcloud.Analytics
{
	/// <summary>
	/// An order model for PiAnalytics.
	/// </summary>
	/// <since tools-version="3.0.0"/>
    [Register("com/salesforce/marketingcloud/analytics/PiOrder", DoNotGenerateAcw = true)]
    internal class PiOrderInvoker : PiOrder
	{
        /// <summary>
        /// Binds the Java class name to this type. Every Invoke call below looks up its method
        /// through this table, and JniPeerMembers and ThresholdType expose it to the base type.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/salesforce/marketingcloud/analytics/PiOrder", typeof(PiOrderInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Adopts an existing Java object; transfer decides whether this wrapper takes over the
		/// reference it is given.
		/// </summary>
		public PiOrderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}



		[Register ("a", "()Lorg/json/JSONObject;", "GetAHandler")]
		public override unsafe global::Org.Json.JSONObject A ()
		{
			try {
				// The key must match the Java method's name and JNI signature exactly: here "a"
				// takes no arguments and returns a JSONObject.
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("a.()Lorg/json/JSONObject;", this, null);
				// TransferLocalRef hands the JNI local reference to the returned wrapper rather
				// than leaving it to be released here.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		[Register ("cart", "()Lcom/salesforce/marketingcloud/analytics/PiCart;", "GetCartHandler")]
		public override unsafe global::Com.Salesforce.Marketingcloud.Analytics.PiCart Cart ()
		{
			try {
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("cart.()Lcom/salesforce/marketingcloud/analytics/PiCart;", this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Salesforce.Marketingcloud.Analytics.PiCart> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		[Register ("discount", "()D", "GetDiscountHandler")]
		public override unsafe double Discount ()
		{
			try {
				double __result = _members.InstanceMethods.InvokeAbstractDoubleMethod ("discount.()D", this, null);
				return __result;
			} finally {
			}
		}
		[Register ("orderNumber", "()Ljava/lang/String;", "GetOrderNumberHandler")]
		public override unsafe string OrderNumber ()
		{
			try {
				global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeAbstractObjectMethod ("orderNumber.()Ljava/lang/String;", this, null);
				// Copies the Java string into a .NET string and takes over the local reference in
				// the process.
				return JNIEnv.GetString (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		[Register ("shipping", "()D", "GetShippingHandler")]
		public override unsafe double Shipping ()
		{
			try {
				double __result = _members.InstanceMethods.InvokeAbstractDoubleMethod ("shipping.()D", this, null);
				return __result;
			} finally {
			}
		}
		[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public override unsafe int DescribeContents ()
		{
			try {
				int __result = _members.InstanceMethods.InvokeAbstractInt32Method ("describeContents.()I", this, null);
				return __result;
			} finally {
			}
		}
		[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public override unsafe void WriteToParcel (global::Android.OS.Parcel dest, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
		{
			try {
				// Two slots, in the Java parameter order (Parcel, int), held on the stack only for
				// the duration of the call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null parcel is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((dest == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dest).Handle);
				__args [1] = new JniArgumentValue ((int) flags);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("writeToParcel.(Landroid/os/Parcel;I)V", this, __args);
			} finally {
				// Keeps dest reachable until the Java call returns, since only its raw handle was
				// passed and collecting it earlier could free that handle mid-call.
				global::System.GC.KeepAlive (dest);
			}
		}

	}
}
