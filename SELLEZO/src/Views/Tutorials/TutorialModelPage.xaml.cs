/*
 * Popup page that builds its compiled XAML UI and binds it to the TutorialPageViewmodel handed to
 * the constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Tutorials
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TutorialModelPage : SELLEZO.Controls.RewardsPopupPage
    {
        public TutorialModelPage(ViewModels.Tutorial.TutorialPageViewmodel obj)
        {
            InitializeComponent();            
            this.BindingContext = obj;
        }      
    }
}
