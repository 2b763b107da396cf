/*
 * Popup showing a settings warning; the warning type and count go straight into a new view model
 * that serves as its binding context.
 */
using SELLEZO.Controls;
using SELLEZO.ViewModels.SmartShoppingLIst;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLSettingsWarningView : SSLPopupPage
    {
        public SSLSettingsWarningView(string warningType, int count)
        {
            InitializeComponent();
            this.BindingContext = new SSLSettingsWarningViewModel(warningType, count);
        }
    }
}
