/*
 * Loading page bound to LoadingPageViewModel that, on each appearance, waits one second and then
 * starts app initialization.
 */
using SELLEZO.Helpers;
using SELLEZO.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views
{
    /// <summary>
    /// Splash page for a loading screen, doesn't do much
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingPage : ContentPage
    {
        public LoadingPage()
        {
            InitializeComponent();
            BindingContext = new LoadingPageViewModel();

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            StartUpDelay();
        }

        /// <summary>
        /// Runs fire-and-forget, so OnAppearing returns at once; appearing again schedules another
        /// delayed Begin call.
        /// </summary>
        async void StartUpDelay()
        {
            await System.Threading.Tasks.Task.Delay(1000);

            new AppInitHelper().Begin(false);
        }
    }
}
