/*
 * Shows an error popup bound to a plain base view model, with a button that closes the topmost
 * popup.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.ViewModels;
using SELLEZO.ViewModels.SmartShoppingList;
using Xamarin.Essentials;
using Xamarin.Forms;


using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using SELLEZO.Controls;

namespace SELLEZO.Views.SmartShoppingList
{
    public partial class SSLErrorPopup : SSLPopupPage
    {
        public SSLErrorPopup()
        {
            InitializeComponent();
            BindingContext = new BaseViewModel();
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            // Passing false pops the page without the closing animation.
            await PopupNavigation.Instance.PopAsync(false);
        }
    }
}
