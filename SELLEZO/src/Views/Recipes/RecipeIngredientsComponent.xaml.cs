/*
 * Loads the recipe ingredients layout from XAML; the code-behind holds no logic beyond
 * InitializeComponent.
 */
using Xamarin.Forms;
using SELLEZO.Models.Recipes.DomainModels;
using SELLEZO.Enums;


namespace SELLEZO.Views.Recipes
{
    public partial class RecipeIngredientsComponent : ContentView
    {
        public RecipeIngredientsComponent()
        {
            InitializeComponent();
        }
    }
}
