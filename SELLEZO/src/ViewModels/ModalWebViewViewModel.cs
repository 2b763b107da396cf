/*
 * Backs a popup that shows a web page. The link is set once by the constructor. Closing decrements
 * a shared popup counter and then pops every popup on the stack.
 */
using System;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using SELLEZO.Constants;
using SELLEZO.Helpers;
using Xamarin.Forms;

namespace SELLEZO.ViewModels
{
    public class ModalWebViewViewModel: BaseViewModel
    {
        private string _webViewLink;

        public string WebViewLink
        {
            get { return _webViewLink; }
            set
            {
                _webViewLink = value;
                NotifyPropertyChanged("WebViewLink");
            }
        }

        // Modal Overlay
        public double ModalOpacity
        {
            get { return 0.5; }
        }

        // Modal Close Icon Clicked
        public ICommand CloseCommand { get; private set; }
        /// <summary>
        /// The counter is decremented before the pop is awaited, so it drops even if popping
        /// throws.
        /// </summary>
        private async System.Threading.Tasks.Task ExecuteCloseCommand()
        {
            HTTPStrings.AppWebViewPopupCount--;
            await PopupNavigation.Instance.PopAllAsync(true);
        }


        public ModalWebViewViewModel(string aLink)
        {
            WebViewLink = aLink;

            CloseCommand = new Command(async () => await ExecuteCloseCommand());
        }
    }
}
