/*
 * Popup that loads the enrollment terms-and-conditions URL into its web view and closes when its
 * close control is tapped.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SELLEZO.Constants;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsAndConditionsPopupPage : PopupPage
    {
        public TermsAndConditionsPopupPage()
        {
            InitializeComponent();

            termsAndConditionsWebViewPopup.Source = HTTPStrings.JALVIRIO.Enrollment_TermsAndConditions_URL;
        }

        private async void CloseButtonTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // PopAllAsync closes every open popup, not only this one.
            await PopupNavigation.Instance.PopAllAsync();
        }
    }
}
