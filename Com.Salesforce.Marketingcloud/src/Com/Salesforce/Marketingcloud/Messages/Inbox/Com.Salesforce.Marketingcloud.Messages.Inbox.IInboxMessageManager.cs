/*
 * Exposes a Java inbox-message manager to C# so managed code can query and change inbox state on a
 * Java object through JNI. Each member's Register attribute pairs the Java method name with its
 * JNI type signature and a connector that names a handler on IInboxMessageManagerInvoker, which
 * the runtime uses to route calls between the two sides. The members fall into three groups:
 * counts and lists of messages split into all, read, unread and deleted; void calls that mark or
 * delete messages, either by message object or by string; and a refresh call plus a
 * register/unregister pair that take the listener interfaces declared alongside this one.
 */
using Android.Runtime;

namespace Com.Salesforce.Marketingcloud.Messages.Inbox
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.salesforce.marketingcloud.messages.inbox']/interface[@name='InboxMessageManager']"
	[Register ("com/salesforce/marketingcloud/messages/inbox/InboxMessageManager", "", "Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInvoker")]
	public partial interface IInboxMessageManager : global::Android.Runtime.IJavaObject
	{

		
		/// <summary>
		/// The two DeleteMessage overloads differ only in their JNI descriptor, InboxMessage here
		/// and java.lang.String below, and C# picks one by argument type. A bare null literal
		/// matches both overloads and won't compile, so cast it to choose one.
		/// </summary>
		[Register ("deleteMessage", "(Lcom/salesforce/marketingcloud/messages/inbox/InboxMessage;)V", "GetDeleteMessage_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_Handler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void DeleteMessage (global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage p0);

		[Register ("deleteMessage", "(Ljava/lang/String;)V", "GetDeleteMessage_Ljava_lang_String_Handler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void DeleteMessage (string p0);

		/// <summary>
		/// Only a getter is registered, so this is read-only from C#. The "()I" descriptor means
		/// the Java method returns an int, which arrives as a C# int.
		/// </summary>
		int DeletedMessageCount {
			[Register ("getDeletedMessageCount", "()I", "GetGetDeletedMessageCountHandler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")] get;
		}

		/// <summary>
		/// The Java getter returns a raw java.util.List, and the binding types it as
		/// IList&lt;InboxMessage&gt;. The element type therefore depends on the Java side actually
		/// putting InboxMessage objects in the list.
		/// </summary>
		global::System.Collections.Generic.IList<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage> DeletedMessages {
			[Register ("getDeletedMessages", "()Ljava/util/List;", "GetGetDeletedMessagesHandler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")] get;
		}

		/// <summary>
		/// The "()V" descriptor means no arguments and no result, so nothing here reports success.
		/// To see the effect, read the counts or lists again or listen through a registered
		/// response listener.
		/// </summary>
		[Register ("markAllMessagesDeleted", "()V", "GetMarkAllMessagesDeletedHandler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void MarkAllMessagesDeleted ();

		/// <summary>
		/// Like MarkAllMessagesDeleted, this returns nothing, so the caller gets no confirmation
		/// from the call itself.
		/// </summary>
		[Register ("markAllMessagesRead", "()V", "GetMarkAllMessagesReadHandler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void MarkAllMessagesRead ();

		/// <summary>
		/// This is a read-only Java int getter, one of the count properties that sit beside each
		/// message list.
		/// </summary>
		int MessageCount {
			[Register ("getMessageCount", "()I", "GetGetMessageCountHandler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")] get;
		}

		/// <summary>
		/// This list covers every message, while the read, unread and deleted properties return the
		/// split views.
		/// </summary>
		global::System.Collections.Generic.IList<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage> Messages {
			[Register ("getMessages", "()Ljava/util/List;", "GetGetMessagesHandler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")] get;
		}

		/// <summary>
		/// This is the count that goes with ReadMessages, read from its own Java getter.
		/// </summary>
		int ReadMessageCount {
			[Register ("getReadMessageCount", "()I", "GetGetReadMessageCountHandler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")] get;
		}

		/// <summary>
		/// This has the same raw-List-to-IList&lt;InboxMessage&gt; mapping as DeletedMessages.
		/// </summary>
		global::System.Collections.Generic.IList<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage> ReadMessages {
			[Register ("getReadMessages", "()Ljava/util/List;", "GetGetReadMessagesHandler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")] get;
		}

		/// <summary>
		/// The '$' in the descriptor marks InboxRefreshListener as a nested Java type. The call
		/// itself returns void, so the outcome reaches the caller only through the listener's
		/// OnRefreshComplete(bool).
		/// </summary>
		[Register ("refreshInbox", "(Lcom/salesforce/marketingcloud/messages/inbox/InboxMessageManager$InboxRefreshListener;)V", "GetRefreshInbox_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxRefreshListener_Handler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void RefreshInbox (global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInboxRefreshListener p0);

		/// <summary>
		/// This takes the response listener whose OnInboxMessagesChanged receives an
		/// IList&lt;InboxMessage&gt;. It has a matching UnregisterInboxResponseListener further
		/// down.
		/// </summary>
		[Register ("registerInboxResponseListener", "(Lcom/salesforce/marketingcloud/messages/inbox/InboxMessageManager$InboxResponseListener;)V", "GetRegisterInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_Handler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void RegisterInboxResponseListener (global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInboxResponseListener p0);

		/// <summary>
		/// This overload takes a message object. The string overload below uses a java.lang.String
		/// descriptor, and a bare null literal is ambiguous between the two.
		/// </summary>
		[Register ("setMessageRead", "(Lcom/salesforce/marketingcloud/messages/inbox/InboxMessage;)V", "GetSetMessageRead_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessage_Handler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void SetMessageRead (global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage p0);

		/// <summary>
		/// This is the string form of SetMessageRead, registered with the "(Ljava/lang/String;)V"
		/// descriptor.
		/// </summary>
		[Register ("setMessageRead", "(Ljava/lang/String;)V", "GetSetMessageRead_Ljava_lang_String_Handler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void SetMessageRead (string p0);

		/// <summary>
		/// This list is the unread counterpart to ReadMessages, served by the getUnreadMessages
		/// getter.
		/// </summary>
		global::System.Collections.Generic.IList<global::Com.Salesforce.Marketingcloud.Messages.Inbox.InboxMessage> UnreadMessages {
			[Register ("getUnreadMessages", "()Ljava/util/List;", "GetGetUnreadMessagesHandler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")] get;
		}

		/// <summary>
		/// This is a read-only Java int getter that pairs with UnreadMessages.
		/// </summary>
		int UnreadMessageCount {
			[Register ("getUnreadMessageCount", "()I", "GetGetUnreadMessageCountHandler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")] get;
		}

		/// <summary>
		/// This takes the same listener type as RegisterInboxResponseListener and returns void, so
		/// nothing tells the caller whether the listener was found.
		/// </summary>
		[Register ("unregisterInboxResponseListener", "(Lcom/salesforce/marketingcloud/messages/inbox/InboxMessageManager$InboxResponseListener;)V", "GetUnregisterInboxResponseListener_Lcom_salesforce_marketingcloud_messages_inbox_InboxMessageManager_InboxResponseListener_Handler:Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInvoker, SELLEZO.Android.Binding.SF.MobilePush")]
		void UnregisterInboxResponseListener (global::Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInboxResponseListener p0);

	}
}
