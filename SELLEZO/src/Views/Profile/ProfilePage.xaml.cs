using System.ComponentModel;
using SELLEZO.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.ViewModels.Profile;

namespace SELLEZO.Views.Profile
{
    /// <summary>
    /// Root page of the More tab: the profile sections of ProfilePageViewModel. Each sub-screen is
    /// a flag of the view model; the menu and summaries hide while a deeper screen shows.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : ContentPage
    {
        readonly ProfilePageViewModel viewModel;

        public ProfilePage()
        {
            InitializeComponent();
            BindingContext = viewModel = new ProfilePageViewModel();
            viewModel.ShowNotificationIcon = true;
            viewModel.PropertyChanged += OnViewModelChanged;
            viewModel.ChangePersonalInfoViewModelP.PropertyChanged += OnViewModelChanged;
            viewModel.ChangePasswordViewModelP.PropertyChanged += OnViewModelChanged;
            UpdateSections();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            viewModel.InitProfileInfo();
            if (string.IsNullOrEmpty(viewModel.HeaderLabel))
            {
                viewModel.HeaderLabel = viewModel.FirstName + " " + viewModel.LastName;
            }

            viewModel.CheckPushEnabled();
            viewModel.UpdateStoreDetails();
            viewModel.isProfileLoaded = true;
        }

        void OnViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateSections();
            // Only the typed fields are checked; the checks themselves raise the Valid flags.
            if (sender is ChangePersonalInfoViewModel info && !e.PropertyName.StartsWith("Valid") && e.PropertyName != nameof(info.EnableSave))
            {
                ValidatePersonalInfo(info);
            }
            else if (sender is ChangePasswordViewModel password && !e.PropertyName.StartsWith("Valid") && e.PropertyName != nameof(password.EnableSave))
            {
                ValidatePassword(password);
            }
        }

        /// <summary>
        /// The form's field checks (as the project's TextEdit makes them): names and city not
        /// blank, a valid email, a ten-digit phone and a five-digit zip.
        /// </summary>
        static void ValidatePersonalInfo(ChangePersonalInfoViewModel info)
        {
            info.ValidFirstName = !string.IsNullOrWhiteSpace(info.FirstName);
            info.ValidLastName = !string.IsNullOrWhiteSpace(info.LastName);
            info.ValidEmail = RegexUtilities.IsValidEmail(info.Email ?? string.Empty);
            info.ValidMobile = Utility.ValidPhoneNumberFormat(info.Phone ?? string.Empty);
            info.ValidCity = !string.IsNullOrWhiteSpace(info.City);
            info.ValidZip = info.ZipCode != null && info.ZipCode.Length == 5 && Utility.IsDigit(info.ZipCode);
        }

        /// <summary>
        /// The current password must be given, the new one must meet the rules and the
        /// confirmation must repeat it.
        /// </summary>
        static void ValidatePassword(ChangePasswordViewModel password)
        {
            password.ValidCurrentPassword = !string.IsNullOrEmpty(password.CurrentPassword);
            password.ValidPassword = string.IsNullOrEmpty(Utility.ValidatePassword(password.NewPassword ?? string.Empty));
            password.ValidConfirmPassword = !string.IsNullOrEmpty(password.ConfirmNewPassword) && password.ConfirmNewPassword == password.NewPassword;
        }

        void UpdateSections()
        {
            var vm = viewModel;
            menuView.IsVisible = !(vm.ShowMyProfile || vm.ShowMyPreferences || vm.ShowPushNotification || vm.IsProfileLegalView_Visible);
            profileSummaryView.IsVisible = !(vm.ChangePersonalInfoViewModelP.ShowPersonalInfo || vm.ChangePasswordViewModelP.ShowPasswordChange);
            preferencesSummaryView.IsVisible = !vm.SeeStoreDetailsPage;
            legalMenuView.IsVisible = !vm.IsLegalWebViewVisible;
            profileScrollView.IsVisible = !vm.ShowInboxHistory;
        }
    }
}
