/*
 * Loads the recipe overview layout from its compiled XAML, with no further logic in the
 * code-behind.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Recipes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecipeOverviewView : ContentView
    {
        public RecipeOverviewView()
        {
            InitializeComponent();
        }
    }
}
