/*
 * Declares the managed view of a Java callback that takes a Context and two strings and returns a
 * PendingIntent. The Register attribute names the invoker type used to wrap Java implementations.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.IO;
using Java.Lang;

namespace Com.Salesforce.Marketingcloud
{
	/// <summary>
	/// Interface Definition for Extending Custom Url Handling.
	/// </summary>
	[Register("com/salesforce/marketingcloud/UrlHandler", "", "Com.Salesforce.Marketingcloud.IUrlHandlerInvoker")]
	public interface IUrlHandler : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// p2 is marked as a string constant drawn from the Action field of IUrlHandler.
		/// </summary>
		[Register("handleUrl", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;)Landroid/app/PendingIntent;", "GetHandleUrl_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Handler:Com.Salesforce.Marketingcloud.IUrlHandlerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		global::Android.App.PendingIntent HandleUrl(global::Android.Content.Context p0, string p1, [global::Android.Runtime.StringDef(Type = "Com.Salesforce.Marketingcloud.IUrlHandler", Fields = new string[] { "Action" })] string p2);
	}
}
