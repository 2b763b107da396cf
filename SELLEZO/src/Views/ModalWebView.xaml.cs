using Rg.Plugins.Popup.Pages;
using SELLEZO.ViewModels;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views
{
    /// <summary>
    /// Popup page for in app or web browser link, using a view model for data binding
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ModalWebView : PopupPage
    {
        /// <summary>
        /// The link goes to the view model, which drives what the popup shows.
        /// </summary>
        public ModalWebView(string aLink)
        {
            InitializeComponent();
            BindingContext = new ModalWebViewViewModel(aLink);
        }
    }
}
