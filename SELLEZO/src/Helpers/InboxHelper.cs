using System;
using System.Threading.Tasks;
using SELLEZO.Data;
using SELLEZO.Services;
using SELLEZO.Settings;
using Xamarin.Forms;

namespace SELLEZO.Helpers
{
    /// <summary>
    /// Push inbox: copies the platform inbox (IInboxManager) into the local inbox table and opens
    /// the link a message carries.
    /// </summary>
    public static class InboxHelper
    {
        /// <summary>
        /// Reads the messages the platform inbox holds and stores the ones not stored yet. Stored
        /// messages keep their read status, and the platform inbox is emptied of them, so its
        /// count holds only messages the table has not taken yet.
        /// </summary>
        public static async Task RefreshMessage()
        {
            try
            {
                var inboxManager = DependencyService.Get<IInboxManager>();
                var messages = inboxManager?.getMessages();
                if (messages == null || messages.Count == 0)
                    return;

                // The device's inbox holds the signed-in contact's messages: one without a
                // ContactKey is theirs, and one without an end date does not expire.
                foreach (var message in messages)
                {
                    if (string.IsNullOrEmpty(message.ContactKey))
                        message.ContactKey = CustomerInfoHelper.Instance.GetCustomerMemberId();
                    if (message.EndDate == null)
                        message.EndDate = DateTime.MaxValue;
                }

                await InboxNotificationModelDatabase.AddMultipleInboxMessageAsync(messages).ConfigureAwait(false);
                inboxManager.markAllMessagesDeleted();
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "RefreshMessage");
            }
        }

        /// <summary>
        /// Opens the screen a message link names, through the app's deep link routing. A blank
        /// link opens nothing.
        /// </summary>
        public static void RedirectView(string url, IntentMode mode)
        {
            if (string.IsNullOrWhiteSpace(url))
                return;

            DeepLinkHelper.DeepLinkRouting(url.Trim(), mode);
        }
    }
}
