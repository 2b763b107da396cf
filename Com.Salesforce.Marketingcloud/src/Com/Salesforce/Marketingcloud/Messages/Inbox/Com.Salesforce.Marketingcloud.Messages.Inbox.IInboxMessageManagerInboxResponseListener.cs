/*
 * Declares a one-method callback interface that IInboxMessageManager.RegisterInboxResponseListener
 * and UnregisterInboxResponseListener accept, so managed code can be told when the inbox message
 * list changes.
 */
using Android.Runtime;

namespace Com.Salesforce.Marketingcloud.Messages.Inbox
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.salesforce.marketingcloud.messages.inbox']/interface[@name='InboxMessageManager.InboxResponseListener']"
	[Register ("com/salesforce/marketingcloud/messages/inbox/InboxMessageManager$InboxResponseListener", "", "Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInboxResponseListenerInvoker")]
	public partial interface IInboxMessageManagerInboxResponseListener : global::Android.Runtime.IJavaObject
	{

		
		/// <summary>
		/// The Java side passes a raw java.util.List, which arrives typed as
		/// IList&lt;InboxMessage&gt;. The element type therefore depends on what the Java caller
		/// puts in the list.
		/// </summary>
		[Register ("onInboxMessagesChanged", "(Ljava/util/List;)V", "GetOnInboxMessagesChanged_Ljava_util_List_Handler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInboxResponseListenerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void OnInboxMessagesChanged (global::System.Collections.Generic.IList<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage> p0);

	}
}
