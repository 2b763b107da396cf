/*
 * Content view code-behind; the constructor just loads the XAML markup.
 */
using Xamarin.Forms;

namespace SELLEZO.Views.Recipes.ItemTemplate
{
    public partial class CategoriesItemTemplate : ContentView
    {
        public CategoriesItemTemplate()
        {
            InitializeComponent();
        }
    }
}
