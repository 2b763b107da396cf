/*
 * Popup page that loads its compiled XAML and binds to a new AppTrackingViewModel created for each
 * page instance.
 */
using SELLEZO.ViewModels.ATTPrompt;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace SELLEZO.Views.ATTPromptPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ATTPrePermissionPromptPage : PopupPage
    {
        public ATTPrePermissionPromptPage()
        {
            InitializeComponent();
            BindingContext = new AppTrackingViewModel();
        }
    }
   
}
