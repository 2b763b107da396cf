using SELLEZO.Controls;
using SELLEZO.Models.ListStarters;
using SELLEZO.ViewModels.ListStarters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.ListStarters
{
    /// <summary>
    /// One list starter: its products, which can be checked and added to a shopping list.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListStarterDetailView : SSLPopupPage
    {
        readonly ListStarterDetailViewModel viewModel;
        bool productsLoaded;

        public ListStarterDetailView(ListStarterDisplay listStarter)
        {
            InitializeComponent();
            BindingContext = viewModel = new ListStarterDetailViewModel(listStarter);
        }

        /// <summary>
        /// The products load on the first appearance only; the messaging subscriptions are held
        /// while the page is shown and paired with the unsubscribe in OnDisappearing.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            viewModel.SubscribeMessagingCenters();
            if (!productsLoaded)
            {
                productsLoaded = true;
                await viewModel.GetListStarterProducts();
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            viewModel.UnSubscribeMessagingCenters();
        }

        void Product_IsCheckedChanged(object sender, TappedEventArgs e)
        {
            viewModel.CheckBoxCheckedCommand.Execute(null);
        }
    }
}
