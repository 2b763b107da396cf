// Stands in for the Salesforce Marketing Cloud SDK binding classes of the region messages that Com.Salesforce.Marketingcloud names but the first
// commit lacks: Region (abstract base of Com.Salesforce.Marketingcloud's RegionInvoker), Message, LatLon and the geofence and proximity
// message responses. Compiled into the binding assembly SELLEZO.Android.Binding.SF.MobilePush (Com.Salesforce.Marketingcloud's project).
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Salesforce.Marketingcloud.Messages
{
    /// <summary>A geofence or beacon region; the abstract members are the ones Com.Salesforce.Marketingcloud's invoker overrides.</summary>
    [Register("com/salesforce/marketingcloud/messages/Region", DoNotGenerateAcw = true)]
    public abstract class Region : Java.Lang.Object, Android.OS.IParcelable, Java.Lang.IComparable
    {
        protected Region(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract Location.LatLon Center();
        public abstract string Description();
        public abstract string Id();
        public abstract int Major();
        public abstract IList<Message> Messages();
        public abstract int Minor();
        public abstract string Name();
        public abstract string ProximityUuid();
        public abstract int Radius();
        public abstract int RegionType();
        public abstract int DescribeContents();
        public abstract void WriteToParcel(Android.OS.Parcel dest, [GeneratedEnum] Android.OS.ParcelableWriteFlags flags);
        public abstract int CompareTo(Java.Lang.Object o);
    }

    /// <summary>A region message (a type name only here).</summary>
    [Register("com/salesforce/marketingcloud/messages/Message", DoNotGenerateAcw = true)]
    public class Message : Java.Lang.Object
    {
        protected Message(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Com.Salesforce.Marketingcloud.Messages.Geofence
{
    /// <summary>The SDK's answer to a geofence message request (a type name only here).</summary>
    [Register("com/salesforce/marketingcloud/messages/geofence/GeofenceMessageResponse", DoNotGenerateAcw = true)]
    public class GeofenceMessageResponse : Java.Lang.Object
    {
        protected GeofenceMessageResponse(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Com.Salesforce.Marketingcloud.Messages.Proximity
{
    /// <summary>The SDK's answer to a proximity (beacon) message request (a type name only here).</summary>
    [Register("com/salesforce/marketingcloud/messages/proximity/ProximityMessageResponse", DoNotGenerateAcw = true)]
    public class ProximityMessageResponse : Java.Lang.Object
    {
        protected ProximityMessageResponse(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Com.Salesforce.Marketingcloud.Location
{
    /// <summary>A latitude/longitude pair (a type name only here).</summary>
    [Register("com/salesforce/marketingcloud/location/LatLon", DoNotGenerateAcw = true)]
    public class LatLon : Java.Lang.Object
    {
        protected LatLon(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
