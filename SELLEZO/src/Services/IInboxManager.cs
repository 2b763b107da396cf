/*
 * Reads inbox notifications as a list, counts them, and marks all of them deleted.
 */
using System.Collections.Generic;
using SELLEZO.Models;

namespace SELLEZO.Services
{
    public interface IInboxManager
    {
        List<InboxNotification> getMessages();
        void markAllMessagesDeleted();
        int getMessageCount();
    }
}
