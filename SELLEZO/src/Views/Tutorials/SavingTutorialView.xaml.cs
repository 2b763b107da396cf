/*
 * Compiled-XAML CustomContentView; the constructor just builds the markup and sets no binding
 * context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Controls;

namespace SELLEZO.Views.Tutorials
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SavingTutorialView : CustomContentView
    {
        public SavingTutorialView()
        {
            InitializeComponent();
        }
    }
}
