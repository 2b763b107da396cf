using System;
using System.Linq;
using Plugin.Messaging;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SELLEZO.Constants;
using SELLEZO.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Profile
{
    /// <summary>
    /// Popup that offers to call one store phone number. Callers set
    /// HTTPStrings.PhoneNumberDeviceDialerAlert before pushing it, so a back press sends
    /// "PhoneNumberDialerClick", which closes it like Cancel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhoneNumberDeviceDialer : PopupPage
    {
        /// <summary>
        /// Set when the dialer is opened over another popup (list detail, savings store details):
        /// only this popup is closed, not the whole popup stack.
        /// </summary>
        public bool IsFromListDetail { get; set; }

        /// <summary>
        /// The number shown and dialed, as the caller formatted it.
        /// </summary>
        public string PhoneNumber { get; }

        public PhoneNumberDeviceDialer(string phoneNumber)
        {
            InitializeComponent();
            PhoneNumber = phoneNumber;
            BindingContext = this;

            MessagingCenter.Unsubscribe<string>(this, "PhoneNumberDialerClick");
            MessagingCenter.Subscribe<string>(this, "PhoneNumberDialerClick", (sender) => Close());
        }

        private void Cancel_Clicked(object sender, EventArgs e)
        {
            Close();
        }

        private void Call_Clicked(object sender, EventArgs e)
        {
            try
            {
                IPhoneCallTask phoneDialer = CrossMessaging.Current.PhoneDialer;
                if (phoneDialer.CanMakePhoneCall && !string.IsNullOrWhiteSpace(PhoneNumber))
                {
                    phoneDialer.MakePhoneCall(PhoneNumber);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in calling the store", "Error in calling the store.");
            }
            Close();
        }

        /// <summary>
        /// Clears the dialer flag, tells the store details that the dialer is gone and closes the
        /// popup.
        /// </summary>
        private async void Close()
        {
            try
            {
                MessagingCenter.Unsubscribe<string>(this, "PhoneNumberDialerClick");
                HTTPStrings.PhoneNumberDeviceDialerAlert = false;
                MessagingCenter.Send<string>("PhoneNumberDialerBackButton", "PhoneNumberDialerBackButton");
                if (IsFromListDetail)
                {
                    if (PopupNavigation.Instance.PopupStack.Contains(this))
                    {
                        await PopupNavigation.Instance.RemovePageAsync(this);
                    }
                }
                else if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAllAsync();
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in cancelling the dialer", "Error in cancelling the dialer.");
            }
        }
    }
}
