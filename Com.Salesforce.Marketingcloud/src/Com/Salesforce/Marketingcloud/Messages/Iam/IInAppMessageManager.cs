using Java.Interop;
using System;
using Android.Runtime;
using Java.IO;
using Java.Lang;
using Java.Util;
using Content = Android.Content;
using Graph = Android.Graphics;
using N = Android.Net;
using Text = Android.Text;
using Util = Android.Util;
using Views = Android.Views;
using Widget = Android.Widget;

namespace Com.Salesforce.Marketingcloud.Messages.Iam
{
	/// <summary>
	/// Main interface for InAppMessages
	/// </summary>
    [Register("com/salesforce/marketingcloud/messages/iam/InAppMessageManager", "", "Com.Salesforce.Marketingcloud.Messages.Iam.IInAppMessageManagerInvoker")]
    public interface IInAppMessageManager : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// The interface you want to implement to customize In App Messages
		/// </summary>
		/// <param name="listener">An implementation of {@link EventListener}</param>
		[Register("setInAppMessageListener", "(Lcom/salesforce/marketingcloud/messages/iam/InAppMessageManager$EventListener;)V", "GetSetInAppMessageListener_Lcom_salesforce_marketingcloud_messages_iam_InAppMessageManager_EventListener_Handler:Com.Salesforce.Marketingcloud.Messages.Iam.IInAppMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void SetInAppMessageListener(global::Com.Salesforce.Marketingcloud.Messages.Iam.IInAppMessageManagerEventListener p0);

		/// <summary>
		/// Allow the client to change the status bar color behind the In App Web View
		/// Colors should be passed in in 4-byte ARGB format: 0xAARRGGBB
		/// e.g.: 0xFFFF0000 = solid red
		/// </summary>
		/// <param name="color">The status bar color in ARGB form</param>
		/// <since tools-version="3.0.0"/>
		[Register("setStatusBarColor", "(I)V", "GetSetStatusBarColor_IHandler:Com.Salesforce.Marketingcloud.Messages.Iam.IInAppMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void SetStatusBarColor(int p0);

		/// <summary>
		/// Allow the client to change the Typeface for the close button on In App messages.
		/// </summary>
		/// <param name="typeface">The system Typeface to use for the In App close button</param>
		/// <since tools-version="3.0.0"/>
		[Register("setTypeface", "(Landroid/graphics/Typeface;)V", "GetSetTypeface_Landroid_graphics_Typeface_Handler:Com.Salesforce.Marketingcloud.Messages.Iam.IInAppMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void SetTypeface(global::Android.Graphics.Typeface p0);

		/// <summary>
		/// Request the display of an In App Message by ID. This ID can be found as a parameter in the push notification you receive
		/// See also, {@link #setInAppMessageListener(EventListener)}
		/// </summary>
		/// <param name="id">String represnation of the ID value</param>
		[Register("showMessage", "(Ljava/lang/String;)V", "GetShowMessage_Ljava_lang_String_Handler:Com.Salesforce.Marketingcloud.Messages.Iam.IInAppMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void ShowMessage(string p0);
	}

	/// <summary>
	/// EventListener interface to provide the client a hook to check whether an In App Message should display and receive information regarding it's lifecycle to then invoke scripting or analytics.
	/// </summary>
	/// <since tools-version="3.0.0"/>
    [Register("com/salesforce/marketingcloud/messages/iam/InAppMessageManager$EventListener", "", "Com.Salesforce.Marketingcloud.Messages.Iam.IInAppMessageManagerEventListenerInvoker")]
    public interface IInAppMessageManagerEventListener : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// Callback for when an In App Message is dismissed by the user
		/// </summary>
		/// <param name="message">The <see cref="global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage"/> that was closed</param>
		/// <since tools-version="3.0.0"/>
		[Register("didCloseMessage", "(Lcom/salesforce/marketingcloud/messages/iam/InAppMessage;)V", "GetDidCloseMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_Handler:Com.Salesforce.Marketingcloud.Messages.Iam.IInAppMessageManagerEventListenerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void DidCloseMessage(global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage p0);

		/// <summary>
		/// Callback for when an In App Message is presented to the user
		/// </summary>
		/// <param name="message">The <see cref="global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage"/> that was displayed</param>
		/// <since tools-version="3.0.0"/>
		[Register("didShowMessage", "(Lcom/salesforce/marketingcloud/messages/iam/InAppMessage;)V", "GetDidShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_Handler:Com.Salesforce.Marketingcloud.Messages.Iam.IInAppMessageManagerEventListenerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void DidShowMessage(global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage p0);

		/// <summary>
		/// After the SDK loads content, we ask the client whether or not it should show the message.
		/// Described as proceed view controller. Return false here to prevent the message from showing.
		/// In most cases we will return true.
		/// </summary>
		/// <param name="message">The <see cref="global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage"/> about to be displayed</param>
		/// <returns>true to display the message, false otherwise.</returns>
		/// <since tools-version="3.0.0"/>
		[Register("shouldShowMessage", "(Lcom/salesforce/marketingcloud/messages/iam/InAppMessage;)Z", "GetShouldShowMessage_Lcom_salesforce_marketingcloud_messages_iam_InAppMessage_Handler:Com.Salesforce.Marketingcloud.Messages.Iam.IInAppMessageManagerEventListenerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		bool ShouldShowMessage(global::Com.Salesforce.Marketingcloud.Messages.Iam.InAppMessage p0);
	}
}
