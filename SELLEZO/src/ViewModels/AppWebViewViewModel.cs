/*
 * Holds the link for a modal web view page and a close command that pops the modal and lowers two
 * shared popup counters by one each.
 */
using System.Windows.Input;
using Xamarin.Forms;
using SELLEZO.Constants;

namespace SELLEZO.ViewModels
{
    class AppWebViewViewModel : BaseViewModel
    {
        private string _webViewLink;
        public AppWebViewViewModel(string webViewLink)
        {
            WebViewLink = webViewLink;
            CloseCommand = new Command(ExecuteCloseCommand);
        }
        public string WebViewLink
        {
            get
            {
                return _webViewLink;
            }
            set
            {
                _webViewLink = value;
                NotifyPropertyChanged(nameof(WebViewLink));
            }
        }
        public ICommand CloseCommand { get; private set; }
        void ExecuteCloseCommand()
        {
            // The pop is started without awaiting it, so both counters are decremented before the
            // modal's animation completes; each close lowers each counter by exactly one.
            Application.Current.MainPage.Navigation.PopModalAsync(true);
            HTTPStrings.AppWebViewPopupCount -= 1;
            HTTPStrings.URLViewPopupCount -= 1;
        }
    }
}
