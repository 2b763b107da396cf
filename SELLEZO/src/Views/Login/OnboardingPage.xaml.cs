using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Models.Enrollment;
using SELLEZO.ViewModels.Login;

namespace SELLEZO.Views.Login
{
    /// <summary>
    /// The signed-out first screen: the onboarding carousel, the email-or-phone entry that starts
    /// sign-in and the link to sign up.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnboardingPage : ContentPage
    {
        readonly OnboardingPageViewModel viewModel;

        public OnboardingPage()
        {
            InitializeComponent();
            BindingContext = viewModel = new OnboardingPageViewModel();
            onboardingCarousel.IndicatorView = onboardingIndicator;
            // The automatic advance pauses while the shopper drags the carousel.
            onboardingCarousel.PropertyChanged += OnCarouselPropertyChanged;
        }

        void OnCarouselPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == CarouselView.IsDraggingProperty.PropertyName)
                viewModel.IsCarouselUserInteracting = onboardingCarousel.IsDragging;
        }

        /// <summary>
        /// Sign-in is offered once something is typed; the view model checks what it is.
        /// </summary>
        void EmailOrPhoneEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            viewModel.IsInputValid = !string.IsNullOrWhiteSpace(e.NewTextValue);
        }

        async void SignUpTapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new EnrollmentUserInfoPage(new EnrollmentUserInfo(), true));
        }
    }
}
