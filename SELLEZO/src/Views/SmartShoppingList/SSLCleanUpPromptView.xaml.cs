/*
 * Popup page for the shopping-list clean-up prompt; its constructor loads the markup and binds a
 * new SSLCleanUpPromptViewModel, so the markup's bindings resolve against that view model.
 */
using Xamarin.Forms.Xaml;
using SELLEZO.ViewModels;
using Xamarin.Forms;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Helpers;
using SELLEZO.ViewModels.SmartShoppingLIst;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using SELLEZO.Constants;
using SELLEZO.Services;

namespace SELLEZO.Views.SmartShoppingList
{
    public partial class SSLCleanUpPromptView : Controls.SSLPopupPage
    {
        public SSLCleanUpPromptView()
        {
            InitializeComponent();
            this.BindingContext = new SSLCleanUpPromptViewModel();
        }
    }
}
