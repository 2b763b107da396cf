/*
 * Defines an inbox message record stored with SQLite-net. Id is the primary key, so a table can
 * hold only one row per Id. EndDate is optional, and IsRead tracks whether the message was read.
 */
using System;

namespace SELLEZO.Models
{
    public class InboxNotification
    {
        [SQLite.PrimaryKey]
        public string Id { get; set; }
        public string ContactKey { get; set; }
        public string Category { get; set; }
        public string ActionUrl { get; set; }
        public DateTime ReceivedDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string Title { get; set; }
        public string Subject { get; set; }
        public string InboxSubject { get; set; }
        public string Description { get; set; }
        public bool IsRead { get; set; }

    }
}
