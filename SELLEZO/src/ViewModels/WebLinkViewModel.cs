/*
 * Holds a link for a web view page and supplies a command that closes that modal page.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using SELLEZO.Constants;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SELLEZO.ViewModels
{
    public class WebLinkViewModel : BaseViewModel
    {

        private string _url;
        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }
        }

        /// <summary>
        /// Leaves CloseCommand null; only the url constructor creates it.
        /// </summary>
        public WebLinkViewModel()
        {

        }

        public ICommand CloseCommand { get; private set; }

        /// <summary>
        /// Lowers the shared count of open web view popups, then pops the modal page from the main
        /// page's navigation stack.
        /// </summary>
        private async Task ExecuteCloseCommand()
        {
            HTTPStrings.AppWebViewPopupCount--;
            await Application.Current.MainPage.Navigation.PopModalAsync();
        }

        public WebLinkViewModel(string url)
        {
            Url = url;
            CloseCommand = new Command(async () => await ExecuteCloseCommand());
        }

    }
}
