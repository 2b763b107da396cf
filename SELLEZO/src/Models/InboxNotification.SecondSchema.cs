using SQLite;

namespace SELLEZO.Models
{
    /// <summary>
    /// One row per inbox message, stored in the table created in BaseDatabase.
    /// </summary>
    public class InboxNotification
    {
        /// <summary>
        /// The server id is the key, so a plain insert of the same notification a second time fails
        /// on the duplicate key.
        /// </summary>
        [PrimaryKey]
        public int ID { get; set; } // `id` from the server 
        public int NotificationId { get; set; } // the same `id` value used for response and clear
        public string ServerData { get; set; } // Gets the notification data as output by the Briefcase SDK.
        public string MessageID { get; set; } // `messageId` from the server 

        /// <summary>
        /// Indexed so queries that filter or sort by delivery time avoid a full table scan.
        /// </summary>
        [Indexed]
        public double Timestamp { get; set; } // `timestamp` from the server - e.g: delivery date-time

        public double? OpenedAt { get; set; } // `opened_at` from the server - e.g: open date-time

        // e.g: opened_via'from the server
        /*
            app_opened  => 1
            notification => 5
        */
        public int? OpenDirect { get; set; }

        /*
            message_received  => 1
            push_open         => 2
            bb_open           => 3 
            data_update       => 4
        */
        //  Tells how the user has got this message
        public int? OpenSource { get; set; }

        // Stores the personalization data sent with personalization key
        // This will be used to override the text of the notification when user opens it from notification center
        public string NotifAlert { get; set; }

        // Stores the overridden message used in personalization when used with personalization key
        public string OverriddenAlert { get; set; }
        public bool IsPersonalizationNotification { get; set; }

        // This stores the UTC time of the notification
        // Will be used to show actual UTC time of notification when user opens it from notification center
        // When this var is set, we will show this time instead of current data time
        public string UtcDateTime { get; set; }

        // This stores the last notification Id for clearing the personalization alert in app
        // If app is running, this variable has to be cleared when the notification arrives
        public string ParsedJson { get; set; }
    }
}
