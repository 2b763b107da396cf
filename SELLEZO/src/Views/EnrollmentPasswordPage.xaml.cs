/*
 * The code-behind builds the view model from the sign-up details and updates its two validity
 * flags as the entries change. ValidPassword comes from Utility.ValidatePassword, and
 * ValidConfirmPassword from whether the two entries match.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Helpers;
using SELLEZO.Models.Enrollment;
using SELLEZO.ViewModels;

namespace SELLEZO.Views
{
    /// <summary>
    /// Last sign-up step: password, terms and the deals email choice.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnrollmentPasswordPage : ContentPage
    {
        readonly EnrollmentPasswordPageViewModel viewModel;

        public EnrollmentPasswordPage(EnrollmentUserInfo userInfo, bool isNewUser)
        {
            InitializeComponent();
            BindingContext = viewModel = new EnrollmentPasswordPageViewModel(userInfo, isNewUser);
        }

        void PasswordEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // ValidatePassword returns an empty or null string for an acceptable password; any
            // text it returns marks the password invalid.
            viewModel.ValidPassword = string.IsNullOrEmpty(Utility.ValidatePassword(e.NewTextValue));
            // Rechecked here as well, because editing the password can make an already typed
            // confirmation match or stop matching.
            viewModel.ValidConfirmPassword = !string.IsNullOrEmpty(viewModel.ConfirmPassword) && viewModel.ConfirmPassword == e.NewTextValue;
        }

        void ConfirmPasswordEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // An empty confirmation never counts as matching, even when the password is empty too.
            viewModel.ValidConfirmPassword = !string.IsNullOrEmpty(e.NewTextValue) && e.NewTextValue == viewModel.NewPassword;
        }
    }
}
