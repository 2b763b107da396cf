/*
 * Hosts a shopping-list page whose RecipeAddToShoppingListViewModel is built from the passed
 * recipe detail view model. It forwards checkbox taps to that view model's command and keeps its
 * messaging subscriptions open only while the page is on screen.
 */
using SELLEZO.Controls;
using SELLEZO.ViewModels.Recipes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Recipes
{
    public partial class RecipeAddToShopinglistView
    { 
        #region Private Properties
        RecipeAddToShoppingListViewModel viewModel;
        #endregion

        #region Constructor
        public RecipeAddToShopinglistView(SingleRecipeDetailViewModel ViewModel)
        {
            InitializeComponent();
            // One instance is stored in the field and also used as binding context, so bindings
            // and the event handlers below act on the same view model.
            BindingContext = viewModel = new RecipeAddToShoppingListViewModel(ViewModel);;  
        }

        private void chkCategory_IsCheckedChanged(object sender, TappedEventArgs e)
        {
            if (viewModel != null)
            {
                // The tapped control itself, not its checked state, is passed as the command
                // parameter.
                viewModel.CheckBoxCheckedCommand.Execute(sender);
            }
        }
        #endregion

        #region Event and Subscription Methods
        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (viewModel != null)
            {
                viewModel.SubscribeMessagingCentres();
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            if (viewModel != null)
            {
                // Pairs with the subscribe call in OnAppearing, so each appearance subscribes once
                // and each disappearance unsubscribes.
                viewModel.UnSubscribeMessagingCentres();
            }
        }
        #endregion
    }
}
