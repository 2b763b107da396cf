/*
 * Content view whose constructor only loads its XAML-defined layout.
 */
using Xamarin.Forms;

namespace SELLEZO.Views.Recipes.ItemTemplate
{
    public partial class CategoriesCarouselTemplate : ContentView
    {
        public CategoriesCarouselTemplate()
        {
            InitializeComponent();
        }
    }
}
