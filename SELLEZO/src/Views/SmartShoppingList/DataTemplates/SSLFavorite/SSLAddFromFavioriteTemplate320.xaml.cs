/*
 * Row cell whose only logic forwards the end of a swipe to the list's view model, taken from the
 * parent's binding context, and passes the row's own bound item to it.
 */
using SELLEZO.ViewModels.SmartShoppingLIst;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList.DataTemplates.SSLFavorite
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLAddFromFavioriteTemplate320 : ViewCell
    {
        public SSLAddFromFavioriteTemplate320()
        {
            InitializeComponent();
        }

        void CustomSwipeViewSwipeEnded(object sender, SwipeEndedEventArgs e)
        {
            if (this.Parent?.BindingContext != null)
            {
                // A parent bound to any other type makes the cast null, so the swipe is ignored.
                var viewModel = (this.Parent?.BindingContext as SSLAddFromFavoritesViewModel);
                viewModel?.ResetCountersAndSwipeCommand?.Execute(this.BindingContext);
            }
        }
    }
}
