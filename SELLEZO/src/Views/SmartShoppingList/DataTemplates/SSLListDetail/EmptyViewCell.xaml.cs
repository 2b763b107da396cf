/*
 * View whose code only loads its XAML layout and adds no behavior of its own.
 */
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList.DataTemplates.SSLListDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmptyViewCell
    {
        public EmptyViewCell()
        {
            InitializeComponent();
        }
    }
}
