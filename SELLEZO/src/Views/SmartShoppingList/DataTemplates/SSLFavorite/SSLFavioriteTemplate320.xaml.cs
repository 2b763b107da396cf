/*
 * Row cell for the favorites list that hands two row events to the list view model held in the
 * parent's binding context. A finished swipe resets counters and swipe for the row's item, and a
 * check-box change reports that item.
 */
using SELLEZO.ViewModels.SmartShoppingLIst;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList.DataTemplates.SSLFavorite
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLFavioriteTemplate320 : ViewCell
    {
        public SSLFavioriteTemplate320()
        {
            InitializeComponent();
        }

        void CustomSwipeViewSwipeEnded(object sender, SwipeEndedEventArgs e)
        {
            if (this.Parent?.BindingContext != null)
            {
                // If the parent holds another view model type, the cast gives null and the command
                // does not run.
                var viewModel = (this.Parent?.BindingContext as SSLFavoritesListViewModel);
                viewModel?.ResetCountersAndSwipeCommand?.Execute(this.BindingContext);
            }
        }

        /// <summary>A ticked or cleared row lets the list view model enable or disable its Done.</summary>
        void CheckBoxCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            var viewModel = this.Parent?.BindingContext as SSLFavoritesListViewModel;
            viewModel?.ProductCheckedCommand?.Execute(this.BindingContext);
        }
    }
}
