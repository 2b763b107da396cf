/*
 * Page showing a web link through WebLinkViewModel. Only the URL constructor hides the navigation
 * bar and resets the shared AppWebViewPopupCount to zero.
 */
using SELLEZO.Constants;
using SELLEZO.Controls;
using SELLEZO.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views
{
    //Page to display a web link.
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebLinkPage : ContentPage
    {
        public WebLinkPage()
        {
            InitializeComponent();
        }

        public WebLinkPage(string url)
        {
            InitializeComponent();
            HTTPStrings.AppWebViewPopupCount = 0;
            NavigationPage.SetHasNavigationBar(this, false);
            BindingContext = new WebLinkViewModel(url);
        }
    }
}
