using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.ListStarters
{
    /// <summary>
    /// One list starter in the list organizer's carousel (its BindingContext is a
    /// ListStarterDisplay): image, title and subtitle, or "See all" for the closing item.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListStarterItemTemplate : ContentView
    {
        public ListStarterItemTemplate()
        {
            InitializeComponent();
        }
    }
}
