// Stands in for the Marketing Cloud SDK's inbox (its InboxMessageManager and the messages in it), which the first
// commit's binding (Com.Salesforce.Marketingcloud) lacks. It holds, in memory, the messages that the host's `push URL TEXT` command delivered.
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Salesforce.Marketingcloud.Messages.Inbox;

namespace SELLEZO.Stubs.MarketingCloud
{
    /// <summary>The inbox of the Marketing Cloud stand-in: push messages delivered by the host, held from then on.</summary>
    public static class PushInbox
    {
        static readonly object gate = new object();
        static readonly List<DeliveredInboxMessage> messages = new List<DeliveredInboxMessage>();
        static readonly List<IInboxMessageManagerInboxResponseListener> listeners = new List<IInboxMessageManagerInboxResponseListener>();

        /// <summary>A push message arrives: it goes into the inbox, unread, sent now.</summary>
        public static void Deliver(string url, string text)
        {
            lock (gate)
                messages.Add(new DeliveredInboxMessage(url, text));
            Changed();
        }

        internal static IList<InboxMessage> Select(Func<DeliveredInboxMessage, bool> filter)
        {
            lock (gate)
                return messages.Where(filter).Cast<InboxMessage>().ToList();
        }

        internal static void Update(Func<DeliveredInboxMessage, bool> filter, Action<DeliveredInboxMessage> change)
        {
            lock (gate)
                foreach (var m in messages.Where(filter))
                    change(m);
            Changed();
        }

        internal static void Listen(IInboxMessageManagerInboxResponseListener listener, bool on)
        {
            lock (gate)
            {
                listeners.Remove(listener);
                if (on && listener != null)
                    listeners.Add(listener);
            }
        }

        /// <summary>Tells the registered response listeners what the inbox now holds.</summary>
        static void Changed()
        {
            IInboxMessageManagerInboxResponseListener[] toTell;
            lock (gate)
                toTell = listeners.ToArray();
            if (toTell.Length == 0)
                return;
            var current = Select(m => !m.Deleted);
            foreach (var l in toTell)
                l.OnInboxMessagesChanged(current);
        }
    }

    /// <summary>The SDK's inbox manager over PushInbox.</summary>
    sealed class PushInboxMessageManager : Java.Lang.Object, IInboxMessageManager
    {
        public IList<InboxMessage> Messages => PushInbox.Select(m => !m.Deleted);
        public IList<InboxMessage> ReadMessages => PushInbox.Select(m => !m.Deleted && m.IsRead);
        public IList<InboxMessage> UnreadMessages => PushInbox.Select(m => !m.Deleted && !m.IsRead);
        public IList<InboxMessage> DeletedMessages => PushInbox.Select(m => m.Deleted);
        public int MessageCount => Messages.Count;
        public int ReadMessageCount => ReadMessages.Count;
        public int UnreadMessageCount => UnreadMessages.Count;
        public int DeletedMessageCount => DeletedMessages.Count;

        public void DeleteMessage(InboxMessage p0) => PushInbox.Update(m => m == p0, m => m.Deleted = true);
        public void DeleteMessage(string p0) => PushInbox.Update(m => m.Id() == p0, m => m.Deleted = true);
        public void MarkAllMessagesDeleted() => PushInbox.Update(m => !m.Deleted, m => m.Deleted = true);
        public void MarkAllMessagesRead() => PushInbox.Update(m => !m.Deleted, m => m.IsRead = true);
        public void SetMessageRead(InboxMessage p0) => PushInbox.Update(m => m == p0, m => m.IsRead = true);
        public void SetMessageRead(string p0) => PushInbox.Update(m => m.Id() == p0, m => m.IsRead = true);

        /// <summary>The inbox is local, so a refresh has nothing to fetch and completes at once.</summary>
        public void RefreshInbox(IInboxMessageManagerInboxRefreshListener p0) => p0?.OnRefreshComplete(true);

        public void RegisterInboxResponseListener(IInboxMessageManagerInboxResponseListener p0) => PushInbox.Listen(p0, true);
        public void UnregisterInboxResponseListener(IInboxMessageManagerInboxResponseListener p0) => PushInbox.Listen(p0, false);
    }

    /// <summary>An inbox message made from a delivered push: its text is its alert, subject and title.</summary>
    sealed class DeliveredInboxMessage : InboxMessage
    {
        readonly string id = Guid.NewGuid().ToString("N");
        readonly string url, text;
        readonly Java.Util.Date sent = new Java.Util.Date();

        public DeliveredInboxMessage(string url, string text) { this.url = url; this.text = text; }

        public bool IsRead { get; set; }
        public bool Deleted { get; set; }

        public override bool Read() => IsRead;
        public override string Id() => id;
        public override string Url() => url;
        public override string Alert() => text;
        public override string Subject() => text;
        public override string Title() => text;
        public override Java.Util.Date SendDateUtc() => sent;
        public override Java.Util.Date StartDateUtc() => sent;
        public override Java.Util.Date EndDateUtc() => null;
        public override IDictionary<string, string> CustomKeys() => new Dictionary<string, string>();
        public override string Custom() => null;
        public override string Sound() => null;
        public override Media InvokeMedia() => null;

        // Obfuscated SDK internals; nothing calls them.
        public override string A() => throw new NotSupportedException();
        public override string B() => throw new NotSupportedException();
        public override int C() => throw new NotSupportedException();
        public override int D() => throw new NotSupportedException();
        public override Org.Json.JSONObject F() => throw new NotSupportedException();
    }
}
