/*
 * Hosts a web view whose binding context is built from the given link. A hardware back press
 * lowers two static popup counters in HTTPStrings before the default back handling runs.
 */
using Rg.Plugins.Popup.Pages;
using SELLEZO.Constants;
using SELLEZO.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Settings;
using SELLEZO.Helpers;
namespace SELLEZO.Views
{
    /// <summary>
    /// Page for application WebView, using a view model for binding
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppWebView : ContentPage
    {
        public AppWebView(string webViewLink)
        {
            InitializeComponent();
            BindingContext = new AppWebViewViewModel(webViewLink);

        }

        protected override bool OnBackButtonPressed()
        {
            // Both counters are shared with other pages; each back press here lowers each of them
            // by exactly one.
            HTTPStrings.AppWebViewPopupCount--;
            HTTPStrings.URLViewPopupCount--;
            return base.OnBackButtonPressed();
        }

    }
}
