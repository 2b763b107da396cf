/*
 * Code-behind for a content view compiled from its XAML; it only loads that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Recipes.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FavouriteEmptyItemTemplate : ContentView
    {
        public FavouriteEmptyItemTemplate()
        {
            InitializeComponent();
        }
    }
}
