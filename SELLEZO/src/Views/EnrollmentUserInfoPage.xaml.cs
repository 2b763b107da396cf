/*
 * The code-behind only loads the page and binds it to an EnrollmentUserInfoPageViewModel built
 * from the given userInfo and isNewUser, which does all the checks and navigation.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Models.Enrollment;
using SELLEZO.ViewModels;

namespace SELLEZO.Views
{
    /// <summary>
    /// First sign-up step, prefilled with userInfo.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnrollmentUserInfoPage : ContentPage
    {
        public EnrollmentUserInfoPage(EnrollmentUserInfo userInfo, bool isNewUser)
        {
            InitializeComponent();
            BindingContext = new EnrollmentUserInfoPageViewModel(userInfo, isNewUser);
        }
    }
}
