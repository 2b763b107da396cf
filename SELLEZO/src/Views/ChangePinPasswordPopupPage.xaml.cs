/*
 * Popup confirming a password or PIN change, showing PIN-specific localized text when asked and
 * recolouring the label on iOS. It closes every popup when it receives "CloseChangePinPopup"; its
 * own close button first sends "CloseChangePinPasswordPopupPage" so the change screen can close,
 * then pops all popups.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using static SELLEZO.Constants.Themes;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePinPasswordPopupPage : PopupPage
    {
        public ChangePinPasswordPopupPage(bool IsFromChangePin = false)
        {
            InitializeComponent();


            // A tap outside the popup also dismisses it.
            CloseWhenBackgroundIsClicked = true;
            if (Device.RuntimePlatform == Device.iOS)
            {
                passwordOrPinChangedText.TextColor = Color.FromHex(ElveMex.PrimaryTextColor);
            }
            if (IsFromChangePin == true)
            {
                passwordOrPinChangedText.Text = TranslateExtension.ProvideValue("Password2OrPinChangedTextAID");
            }

            // Removes any earlier subscription for this instance so the handler below is
            // registered once.
            MessagingCenter.Unsubscribe<string>(this, "CloseChangePinPopup");

            MessagingCenter.Subscribe<String>(this, "CloseChangePinPopup", async (data) =>
            {
                try
                {
                    await PopupNavigation.Instance.PopAllAsync(true);
                }
                catch (Exception ex)
                {
                    // The handler is an async lambda, so catching here keeps a failed pop from
                    // escaping it; the failure is logged instead.
                    ex.LoggingError("","","",".ctor");
                }

            });
        }

        async void CloseButtonTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            MessagingCenter.Send<string>("CloseChangePinPasswordPopupPage", "CloseChangePinPasswordPopupPage");//Message to close change pin/password screen.
            await PopupNavigation.Instance.PopAllAsync(true);
        }
    }
}
