/*
 * Popup that loads the enrollment help screens URL from HTTPStrings.JALVIRIO into its web view.
 * The close button pops every open popup with animation, not only this one.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SELLEZO.Constants;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views
{
    /// <summary>
    /// Popup page showing the enrollment help screens in a web view
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnrollmentHelpPage : PopupPage
    {
        public EnrollmentHelpPage()
        {
            InitializeComponent();
            enrollmentHelpPageWebViewPopup.Source = HTTPStrings.JALVIRIO.Enrollment_HelpScreens_URL;
        }

        async void CloseButtonTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAllAsync(true);
        }
    }
}
