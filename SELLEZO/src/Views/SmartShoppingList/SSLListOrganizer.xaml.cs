/*
 * Sets up the list-organizer page. It creates the view model, makes it the binding context, adds a
 * row-reordering effect to the ShoppingLists list and hides the navigation bar. Any exception
 * during setup goes to ErrorHelper.ReportError instead of escaping the constructor. On leaving,
 * the page turns off the view model's ShowListTutorial flag.
 */
using System;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Helpers;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Services;
using SELLEZO.ViewModels.SmartShoppingList;

namespace SELLEZO.Views.SmartShoppingList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLListOrganizer : ContentPage
    {
        SSLListOrganizerViewModel viewModel { get; }

        public SSLListOrganizer()
        {
            try
            {

                InitializeComponent();
                viewModel = new SSLListOrganizerViewModel();
                // BindingContext is set only after InitializeComponent has created the XAML
                // controls, so their bindings resolve against this view model.
                BindingContext = viewModel;
                // The Android ListViewOrderableEffect lets rows be dragged into a new order while the list's AllowOrdering is on.
                ShoppingLists.Effects.Add(Effect.Resolve("Mireren.ListViewOrderableEffect"));
                NavigationPage.SetHasNavigationBar(this, false);
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
        }
        protected override void OnDisappearing()
        {
            this.viewModel.ShowListTutorial = false;
            base.OnDisappearing();
        }
    }
}
