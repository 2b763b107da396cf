using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SELLEZO.Helpers;
using SELLEZO.Models;

namespace SELLEZO.Data
{
    /// <summary>
    /// Static helpers over the InboxNotification table. Each call gets its connection from
    /// BaseDatabase.
    /// </summary>
    public class InboxNotificationModelDatabase : BaseDatabase
    {
        /// <summary>
        /// To get all inbox message records
        /// </summary>
        /// <returns></returns>
        public static async Task<List<InboxNotification>> GetAllInboxMessagesAsync()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            // There is no filter on customer or expiry, so expired messages and every contact key
            // are included, newest ReceivedDate first.
            return await db.Table<InboxNotification>().OrderByDescending(t => t.ReceivedDate).ToListAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Get all the inbox message belongs to the contact key
        /// whose End Date is greater than or equal to the current date, newest first
        /// </summary>
        /// <param name="contactKey"></param>
        /// <returns></returns>
        public static async Task<List<InboxNotification>> GetAllInboxMessagesByContactKeyAsync(string contactKey)
        {
            try 
            {
                var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
                // EndDate is compared with the device's local time when the query runs, so a
                // message drops out of the results once its EndDate has passed.
                return await db.Table<InboxNotification>().OrderByDescending(t => t.ReceivedDate).
                    Where(x => x.ContactKey == contactKey && 
                        (x.EndDate >= DateTime.Now
                        )).ToListAsync().ConfigureAwait(false);
            }
            catch(Exception ex)
            {
                // Failures are logged and returned as an empty list, which callers cannot tell
                // apart from a customer with no messages.
                ErrorHelper.LoggingError(ex, "", "", "", "GetAllInboxMessagesByContactKeyAsync");
                return new List<InboxNotification>();
            }
        }

        /// <summary>
        /// To get a specific inbox message item
        /// </summary>
        /// <param name="messageID"></param>
        /// <returns></returns>
        public static async Task<InboxNotification> GetInboxMessageAsync(string messageID)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            // Returns null when no message has that id.
            return await db.Table<InboxNotification>().Where(x => x.Id.Equals(messageID)).FirstOrDefaultAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// To update the inbox message read status
        /// </summary>
        /// <param name="messageID"></param>
        /// <param name="isRead"></param>
        /// <returns></returns>
        public static async Task UpdateInboxMessageReadStatusAsync(string messageID, bool isRead)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            InboxNotification inboxNotification = await db.Table<InboxNotification>().Where(x => x.Id.Equals(messageID)).FirstOrDefaultAsync().ConfigureAwait(false);

            if (inboxNotification == null)
                return;

            inboxNotification.IsRead = isRead;
            await db.InsertOrReplaceAsync(inboxNotification).ConfigureAwait(false);
        }

        /// <summary>
        /// To update the read status of all unread inbox message records to the given value.
        /// </summary>
        /// <returns></returns>
        public static async Task UpdateAllInboxMessageReadStatusAsync(bool isRead = false)
        {
            try
            {
                var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
                // Only unread rows are loaded, so rows already read keep their state whatever
                // isRead is.
                List<InboxNotification> inboxMessages = await db.Table<InboxNotification>().Where(x => x.IsRead == false).
                    ToListAsync().ConfigureAwait(false);
                inboxMessages.ForEach(x => x.IsRead = isRead);
                await db.UpdateAllAsync(inboxMessages).ConfigureAwait(false);
            }
            catch(Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "UpdateAllInboxMessageReadStatusAsync");
            }
        }

        /// <summary>
        /// To insert new inbox message
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static async Task AddInboxMessageAsync(InboxNotification message)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            await db.InsertOrReplaceAsync(message).ConfigureAwait(false);
        }

        /// <summary>
        /// To insert multiple inbox messages
        /// 
        /// Messages without an id or whose id already exists are skipped.
        /// 
        /// </summary>
        /// <param name="messages"></param>
        /// <returns></returns>
        public static async Task AddMultipleInboxMessageAsync(List<InboxNotification> messages)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            // Each message is checked against the table as it stands, including rows inserted
            // earlier in this loop. A repeated id later in the same list is skipped, and an id
            // already stored keeps its old row rather than being updated.
            foreach (var message in messages)
            {
                if (message.Id != null)
                {
                    var flag = await NotificationExistAsync(db, message.Id);

                    if (!flag)
                    {
                        await db.InsertAsync(message).ConfigureAwait(false);
                    }
                }
            }
        }

        /// <summary>
        /// To refresh all inbox messages - cleaning up the existing data and replace with the new data
        /// </summary>
        /// <param name="messages"></param>
        /// <returns></returns>
        public static async Task RefreshInboxMessagesAsync(List<InboxNotification> messages)
        {
            try
            {
                var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
                // Delete and insert share one transaction, so if any insert fails the delete is
                // rolled back and the previous messages stay.
                await db.RunInTransactionAsync(tran =>
                {
                    tran.DeleteAll<InboxNotification>();
                    tran.InsertAll(messages, true);
                });
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "RefreshInboxMessagesAsync");
                // The exception is rethrown after logging, so callers must handle the failure.
                throw;
            }
        }

        /// <summary>
        /// To delete an inbox message
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static async Task DeleteInboxMessageAsync(InboxNotification message)
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            await db.DeleteAsync(message).ConfigureAwait(false);
        }

        /// <summary>
        /// To delete all inbox messages
        /// </summary>
        /// <returns></returns>
        public static async Task DeleteAllInboxMessageAsync()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
            await db.DeleteAllAsync<InboxNotification>();
        }

        public static async Task DeleteExpiredInboxMessageAsync()
        {
            var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Uses the caller's connection rather than opening its own. Returns true when at least one
        /// row has that id.
        /// </summary>
        public static async Task<bool> NotificationExistAsync(SQLiteAsyncConnection db, string messageId)
        {
            var notificationCount = await db.Table<InboxNotification>().
                Where(c => c.Id == messageId).CountAsync();

            if (notificationCount > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts unread rows across every contact key and ignores EndDate, so expired messages
        /// still count. Errors give 0.
        /// </summary>
        public static async Task<int> GetUnreadMessageCountAsync()
        { try
            {
                var db = await GetDatabaseConnectionAsync().ConfigureAwait(false);
                return await db.Table<InboxNotification>().
                    Where(c => c.IsRead == false).
                    CountAsync();
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "GetUnreadMessageCountAsync");
                return 0;
            }

           
        }
    }
}
