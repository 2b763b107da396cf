// Stands in for the Salesforce Marketing Cloud SDK binding classes PiOrder (abstract base of Com.Salesforce.Marketingcloud's PiOrderInvoker) and
// PiCart, which the first commit lacks. Compiled into the binding assembly SELLEZO.Android.Binding.SF.MobilePush
// (Com.Salesforce.Marketingcloud's project).
using System;
using Android.Runtime;

namespace Com.Salesforce.Marketingcloud.Analytics
{
    /// <summary>An order for the SDK's analytics; the abstract members are the ones Com.Salesforce.Marketingcloud's invoker overrides.</summary>
    [Register("com/salesforce/marketingcloud/analytics/PiOrder", DoNotGenerateAcw = true)]
    public abstract class PiOrder : Java.Lang.Object, Android.OS.IParcelable
    {
        protected PiOrder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract Org.Json.JSONObject A();
        public abstract PiCart Cart();
        public abstract double Discount();
        public abstract string OrderNumber();
        public abstract double Shipping();
        public abstract int DescribeContents();
        public abstract void WriteToParcel(Android.OS.Parcel dest, [GeneratedEnum] Android.OS.ParcelableWriteFlags flags);
    }

    /// <summary>A cart for the SDK's analytics (a type name only here).</summary>
    [Register("com/salesforce/marketingcloud/analytics/PiCart", DoNotGenerateAcw = true)]
    public class PiCart : Java.Lang.Object
    {
        protected PiCart(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
