using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;
using Java.Util;

namespace Com.Salesforce.Marketingcloud.Events
{
	/// <summary>
	/// Interface for a custom event.
	/// </summary>
    [Register("com/salesforce/marketingcloud/events/Event", "", "Com.Salesforce.Marketingcloud.Events.IEventInvoker")]
    public interface IEvent : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// Represents a Dictionary of data for the {@link com.salesforce.marketingcloud.events.Event}.
		/// </summary>
		[Register("data", "()Ljava/util/Map;", "GetDataHandler:Com.Salesforce.Marketingcloud.Events.IEventInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> Data();

		/// <summary>
		/// An identifying key for the event.
		/// </summary>
		[Register("key", "()Ljava/lang/String;", "GetKeyHandler:Com.Salesforce.Marketingcloud.Events.IEventInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		string Key();
	}
}
