using System.Collections.ObjectModel;
using SELLEZO.Controls;
using SELLEZO.Models.ListStarters;
using SELLEZO.ViewModels.ListStarters;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.ListStarters
{
    /// <summary>
    /// Every list starter, opened from the carousel on the list organizer.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLListStarterSeeAllPage : SSLPopupPage
    {
        public SSLListStarterSeeAllPage(ObservableCollection<ListStarterDisplay> listStarterItems)
        {
            InitializeComponent();
            BindingContext = new SSLListStarterSeeAllPageViewModel(listStarterItems);
        }
    }
}
