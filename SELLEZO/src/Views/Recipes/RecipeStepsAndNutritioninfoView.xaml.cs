/*
 * Loads the recipe steps and nutrition info layout from its compiled XAML; the code-behind adds no
 * behaviour.
 */
using Xamarin.Forms.Xaml;
using SELLEZO.Models.Recipes;
using SELLEZO.Enums;
using Xamarin.Forms;

namespace SELLEZO.Views.Recipes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecipeStepsAndNutritioninfoView : ContentView
    {
        public RecipeStepsAndNutritioninfoView()
        {
            InitializeComponent();
        }
    }
}
