/*
 * Declares a one-method callback interface that C# code implements and passes to
 * IInboxMessageManager.RefreshInbox, with Java calls routed through
 * IInboxMessageManagerInboxRefreshListenerInvoker.
 */
using Android.Runtime;

namespace Com.Salesforce.Marketingcloud.Messages.Inbox
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.salesforce.marketingcloud.messages.inbox']/interface[@name='InboxMessageManager.InboxRefreshListener']"
	[Register ("com/salesforce/marketingcloud/messages/inbox/InboxMessageManager$InboxRefreshListener", "", "Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInboxRefreshListenerInvoker")]
	public partial interface IInboxMessageManagerInboxRefreshListener : global::Android.Runtime.IJavaObject
	{

		
		/// <summary>
		/// The "(Z)V" descriptor means the Java side passes a primitive boolean, which arrives here
		/// as the C# bool p0 and expects no return value.
		/// </summary>
		[Register ("onRefreshComplete", "(Z)V", "GetOnRefreshComplete_ZHandler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInboxRefreshListenerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void OnRefreshComplete (bool p0);

	}
}
