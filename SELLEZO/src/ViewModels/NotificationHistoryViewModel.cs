/*
 * Loads the current customer's inbox notifications and exposes them as a bindable list. A
 * "GetInbox" message from any BaseViewModel triggers GetAllNotifications, and on iOS the same
 * message from MainPage does too. GetAllNotifications pulls new messages from the server, reads
 * the stored messages for the customer, can mark them all read, and then updates the main page's
 * awareness dot. Selecting a message marks that one read and redirects to its action URL. IsBusy
 * keeps loads from overlapping.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using SELLEZO.Data;
using SELLEZO.Helpers;
using Xamarin.Forms;
using SELLEZO.Models;
using SELLEZO.Localization;
using SELLEZO.Views;

namespace SELLEZO.ViewModels
{
    public class NotificationHistoryViewModel : BaseViewModel
    {
        #region Property Change Methods
        private ObservableRangeCollection<InboxNotification> _messages;
        public ObservableRangeCollection<InboxNotification> Messages
        {
            get { return _messages; }
            set
            {
                _messages = value;
                NotifyPropertyChanged("Messages");
            }
        }

        // Updated Date
        private string _updated;
        public string Updated
        {
            get { return _updated; }
            set
            {
                _updated = value;
                NotifyPropertyChanged("Updated");
            }
        }

        #endregion

        #region Command Delegates
        public ICommand MessageSelectedCommand { get; private set; }
        #endregion

        #region Constructor
        public NotificationHistoryViewModel()
        {
            try
            {                
                HeaderTheme = "LIGHT";
                // Records the construction time as hour, minute and AM/PM, for example "3:07 PM".
                // Later loads do not update it.
                Updated = DateTime.Now.ToString("h:mm tt");
            
                MessageSelectedCommand = new Xamarin.Forms.Command<InboxNotification>((message) => ExecuteMessageSelectedCommandAsync(message));

                // To avoid adding multiple subscription instances, we need to unsubscribe before subscribing
                MessagingCenter.Unsubscribe<BaseViewModel, bool>(this, "GetInbox");
                // The bool payload becomes isClicked, so the sender decides whether this load also
                // marks every message read.
                MessagingCenter.Subscribe<BaseViewModel, bool>(this, "GetInbox", async (view, isClicked) =>
                {
                    await GetAllNotifications(isClicked).ConfigureAwait(false);
                });

                if (Device.RuntimePlatform == Device.iOS) {
                    // To avoid adding multiple subscription instances, we need to unsubscribe before subscribing
                    MessagingCenter.Unsubscribe<MainPage>(this, "GetInbox");
                    MessagingCenter.Subscribe<MainPage>(this, "GetInbox", (sender) =>
                    {
                        // This message carries no payload, so this path never marks messages read.
                        // The load is started without being awaited.
                        GetAllNotifications(false).ConfigureAwait(false);
                    });
                }


            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }

        #endregion

        #region Execution Methods
        /// <summary>
        /// A call made while IsBusy is true returns at once and loads nothing. IsBusy is cleared at
        /// the end and in the catch, so a failure does not block later loads.
        /// </summary>
        public async Task GetAllNotifications(bool isClicked = false)
        {
            try { 
                if (IsBusy == false)
                {
                    IsBusy = true;
                    List<InboxNotification> liInboxMessages = new List<InboxNotification>();

                    //get inbox new messages from the server
                    await InboxHelper.RefreshMessage();

                    // Get Messages
                    List<InboxNotification> Inboxes =  await InboxNotificationModelDatabase.GetAllInboxMessagesByContactKeyAsync(CustomerInfoHelper.Instance.GetCustomerMemberId());

                    liInboxMessages = Inboxes;
                    // Messages is replaced with a new collection rather than filled in place, so
                    // bindings get a single property change per load.
                    Messages = new ObservableRangeCollection<InboxNotification>(liInboxMessages);
                
                    // Update message as read, which will set the Unread Counter to 0, as well.
                    if (isClicked)
                    {
                        // Runs only after Messages has been built from the stored messages.
                        await InboxNotificationModelDatabase.UpdateAllInboxMessageReadStatusAsync(true);
                    }

                    // Update notification icon.
                    if (Xamarin.Forms.Application.Current.MainPage != null && Xamarin.Forms.Application.Current.MainPage is MainPage)
                    {
                        // Runs after the optional read update so the dot can reflect it. It is
                        // skipped when the current main page is not a MainPage.
                        await ((MainPage)Xamarin.Forms.Application.Current.MainPage).SetAwarenessDotAsync();
                    }

                    IsBusy = false;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
                IsBusy = false;
            }
        }

        private async void ExecuteMessageSelectedCommandAsync(InboxNotification message)
        {
            // Marks only the selected message read before redirecting, and passes the
            // push-notification intent mode.
            await InboxNotificationModelDatabase.UpdateInboxMessageReadStatusAsync(message.Id,true);
            InboxHelper.RedirectView(message.ActionUrl, SELLEZO.Settings.IntentMode.PushNotification);
        }
        #endregion

    }
}
