using Rg.Plugins.Popup.Pages;
using SELLEZO.Enums;
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    /// <summary>
    /// The in-app toast that Helpers.JALVIRIO.Toast pushes as a popup: a coloured bar near the
    /// bottom with the message and, when given, an action button.
    /// </summary>
    public class ToastPopup : PopupPage
    {
        /// <summary>
        /// Runs when the toast's action button is tapped.
        /// </summary>
        public delegate void ToastHandler();

        readonly Frame toastFrame;
        readonly Label messageLabel;
        readonly Button actionButton;
        ToastHandler actionHandler;

        public ToastPopup()
        {
            CloseWhenBackgroundIsClicked = false;
            messageLabel = new Label { TextColor = Color.White, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
            actionButton = new Button { TextColor = Color.White, BackgroundColor = Color.Transparent, IsVisible = false };
            actionButton.Clicked += (sender, e) => actionHandler?.Invoke();
            toastFrame = new Frame
            {
                CornerRadius = 4,
                Padding = new Thickness(16, 12),
                Margin = new Thickness(16, 0),
                VerticalOptions = LayoutOptions.EndAndExpand,
                Content = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { messageLabel, actionButton } }
            };
            Content = toastFrame;
        }

        /// <summary>
        /// Sets the colour for the toast type, the message, the distance from the bottom and the
        /// action; with no action text the button is hidden.
        /// </summary>
        public void UpdateToast(ToastType type, string message, int toastBottomMargin, string actionText, ToastHandler handler)
        {
            toastFrame.BackgroundColor = type == ToastType.Success ? Color.FromHex("#2E7D32") : type == ToastType.Warning ? Color.FromHex("#F9A825") : Color.FromHex("#C62828");
            toastFrame.Margin = new Thickness(16, 0, 16, toastBottomMargin);
            messageLabel.Text = message;
            actionButton.Text = actionText;
            actionButton.IsVisible = !string.IsNullOrEmpty(actionText);
            actionHandler = handler;
        }
    }
}
