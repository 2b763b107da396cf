/*
 * Bridges the Marketing Cloud SDK inbox to the app's IInboxManager, which is registered as a
 * Xamarin.Forms dependency. getMessages requests an inbox refresh and then at once copies the
 * SDK's current message list. It maps each message to an InboxNotification and converts Java dates
 * to local wall-clock DateTime values. The count and delete methods pass straight through to
 * InboxMessageManager. ResponseListener posts "NewInboxReceived" through MessagingCenter when the
 * SDK reports a change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Com.Salesforce.Marketingcloud;
using Com.Salesforce.Marketingcloud.Messages.Inbox;
using Java.Util;
using SELLEZO.Helpers;
using SELLEZO.Models;
using SELLEZO.Services;

[assembly: Xamarin.Forms.Dependency(typeof(SELLEZO.Droid.MobilePush.InboxManager))]
namespace SELLEZO.Droid.MobilePush
{
    class InboxManager : IInboxManager
    {
        [Obsolete]
        public List<InboxNotification> getMessages()
        {
            var inboxmessages = new List<InboxNotification>();
            try
            {
                // The next line reads the list without waiting for this listener, whose callback
                // is empty, so the result is whatever the SDK holds at this moment.
                MarketingCloudSdk.Instance.InboxMessageManager.RefreshInbox(new RefreshListener());
                var messages = new List<InboxMessage>(MarketingCloudSdk.Instance.InboxMessageManager.Messages);
                // Declared outside the loop, so a message whose CustomKeys is null keeps the key
                // taken from the previous message. The first such message gets an empty string.
                var ContactKey = string.Empty;
                foreach (var message in messages)
                {
                    if (message.CustomKeys() != null)
                    {
                        // Takes the first key that contains "ContactKey" anywhere in it. With no
                        // match, the default pair has a null Value, so ContactKey becomes null.
                        var kvp = message.CustomKeys().FirstOrDefault(kvp => kvp.Key.Contains("ContactKey"));
                        ContactKey = kvp.Value;
                    }

                    // A missing send date falls back to the current local time, so ReceivedDate is
                    // never null, while EndDate stays null when absent.
                    inboxmessages.Add(new InboxNotification
                    {
                        ContactKey = ContactKey,
                        Description = message.Alert(),
                        EndDate = ConvertJavaDateToDateTime(message.EndDateUtc()),
                        Id = message.Id(),
                        IsRead = message.Read(),
                        ReceivedDate = ConvertJavaDateToDateTime(message.SendDateUtc()) ?? DateTime.Now,
                        Subject = message.Subject(),
                        Title = message.Title(),
                        ActionUrl = message.Url()
                    });
                }
            }
            catch (Exception ex)
            {
                // A failure part-way returns the messages already mapped, so callers can receive a
                // partial list.
                ErrorHelper.LoggingError(ex);
                return inboxmessages;
            }

            return inboxmessages;
        }

        public void markAllMessagesDeleted()
        {
            try
            {
                MarketingCloudSdk.Instance.InboxMessageManager.MarkAllMessagesDeleted();
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }

        public int getMessageCount()
        {
            return MarketingCloudSdk.Instance.InboxMessageManager.MessageCount;
        }

        public int getReadMessageCount()
        {
            return MarketingCloudSdk.Instance.InboxMessageManager.ReadMessageCount;
        }

        public int getUnreadMessageCount()
        {
            return MarketingCloudSdk.Instance.InboxMessageManager.UnreadMessageCount;
        }

        [Obsolete]
        static DateTime? ConvertJavaDateToDateTime(Date date)
        {
            try
            {
                // Java's TimezoneOffset is local minus UTC in minutes, so subtracting it shifts
                // the instant to local wall-clock time. On a UTC+1 device the offset is -60, which
                // adds 3,600,000 ms, so 12:00 UTC becomes 13:00.
                return date != null ? System.DateTimeOffset.FromUnixTimeMilliseconds(((date.Time) - date.TimezoneOffset * 60 * 1000)).DateTime : (DateTime?)null;
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
                return null;
            }
        }

        [Obsolete]
        static DateTime? ConvertToDateTime(Date date)
        {
            try
            {
                return date != null ? Convert.ToDateTime(date.ToLocaleString()) : (DateTime?)null;
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
                return null;
            }
        }
    }

    public class ResponseListener : Java.Lang.Object, Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInboxResponseListener
    {
        public void OnInboxMessagesChanged(IList<InboxMessage> p0)
        {
            // Only a non-empty inbox raises the notice, so a change that leaves zero messages
            // posts nothing.
            if (MarketingCloudSdk.Instance.InboxMessageManager.MessageCount > 0)
            {
                Xamarin.Forms.MessagingCenter.Send("NewInboxReceived", "NewInboxReceived");
            }
        }
    }

    public class RefreshListener : Java.Lang.Object, Com.Salesforce.Marketingcloud.Messages.Inbox.IInboxMessageManagerInboxRefreshListener
    {
        public void OnRefreshComplete(bool p0)
        {
        }
    }
}
