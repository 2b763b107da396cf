/*
 * XAML-compiled ContentView code-behind whose constructor only calls InitializeComponent to load
 * the markup.
 */
using SELLEZO.Helpers;
using SELLEZO.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.ViewModels;
using SELLEZO.ViewModels.Home;

namespace SELLEZO.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecommendedRecipesView : ContentView
    {
        public RecommendedRecipesView()
        {
            InitializeComponent();
        }
    }
}
