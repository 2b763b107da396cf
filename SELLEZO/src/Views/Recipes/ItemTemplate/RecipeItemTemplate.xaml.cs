/*
 * Compiled-XAML content view whose constructor just loads the markup, leaving the binding context
 * to its host.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Recipes.ItemTemplate
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecipeItemTemplate : ContentView
    {
        public RecipeItemTemplate()
        {  
            InitializeComponent();
        }        
    }
}
