/*
 * Savings page that owns a SavingsPageViewModel with a red header and no navigation bar. On
 * appearing it starts an unawaited refresh, which may reload recommended coupons and then resets
 * the navigation flags, and it loads store locator info. On disappearing it runs the back command
 * unless the coupon sort page is visible, and it hides the details view.
 */
using System;
using Xamarin.Forms;
using SELLEZO.Localization;
using SELLEZO.ViewModels;
using Xamarin.Forms.Xaml;
using SELLEZO.Models.MVVMModels;
using SELLEZO.Settings;
using SELLEZO.Helpers;
using System.Threading.Tasks;

namespace SELLEZO.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SavingsPage : ContentPage
    {
        SavingsPageViewModel currentContext;

        public SavingsPage()
        {
            InitializeComponent();
            BindingContext = currentContext = new SavingsPageViewModel(Navigation);
            currentContext.HeaderTheme = "RED";
            NavigationPage.SetHasNavigationBar(this, false);
        }

        protected override void OnAppearing()
        {
            // Not awaited, so only the refresh's steps before its first await are sure to run
            // before the rest of OnAppearing.
            RefreshPageAsync().ConfigureAwait(false);
            base.OnAppearing();
            if (currentContext != null)
            {
                currentContext.LoadStoreLocatorInfoFromHomePage();
                currentContext.isSavingsLoaded = true;
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Leaving for the sort page keeps WeeklyAdFrom and the current view; any other exit
            // clears WeeklyAdFrom and runs BackCommand.
            if (currentContext.Coupons == null || !currentContext.Coupons.SortPageVisible)
            {
                currentContext.WeeklyAdFrom = string.Empty;
                currentContext.BackCommand?.Execute(null);
            }
            currentContext.IsDetailsView_Visible = false;
        }

        async Task RefreshPageAsync()
        {
            if (currentContext.UpdateSavings || (currentContext.Coupons != null && currentContext.Coupons.IsNavigatedFromSort))
            {
                await currentContext.RefreshRecommendedCoupons();
            }

            // The coupon and details views are hidden only when the page was reached neither from
            // sort nor from promo; both flags are then cleared, so the next appearance starts from
            // the default state.
            if (currentContext.Coupons != null && !currentContext.Coupons.IsNavigatedFromSort && !currentContext.IsNavigatedFromPromo)
            {
                currentContext.IsCouponsView_Visible = currentContext.IsDetailsView_Visible = false;
            }
            if (currentContext.Coupons != null)
            {
                currentContext.Coupons.IsNavigatedFromSort = false;
            }
            currentContext.IsNavigatedFromPromo = false;

            // Started without awaiting, so RefreshPageAsync can finish before the promo work
            // completes.
            currentContext.ManagePromosAsync();
        }
    }
}
