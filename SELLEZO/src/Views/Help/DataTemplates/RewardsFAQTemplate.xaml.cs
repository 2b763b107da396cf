/*
 * Content view whose layout and bindings live in its XAML; the constructor only loads that markup
 * and adds no behavior.
 */
using SELLEZO.Constants;
using SELLEZO.Localization;
using SELLEZO.Models.Profile;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Help.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardsFAQTemplate : ContentView
    {
        public RewardsFAQTemplate()
        {
            InitializeComponent();
        }
    }
}
