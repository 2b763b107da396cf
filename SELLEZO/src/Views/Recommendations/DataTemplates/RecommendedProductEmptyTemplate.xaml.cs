/*
 * Builds the empty-state template for recommended products as a Grid loaded from compiled XAML,
 * without code logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Recommendations.DataTemplates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecommendedProductEmptyTemplate : Grid
    {
        public RecommendedProductEmptyTemplate()
        {
            InitializeComponent();
        }
    }
}
