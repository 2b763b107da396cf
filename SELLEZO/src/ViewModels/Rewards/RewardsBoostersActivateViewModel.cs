/*
 * Backs the popup for activating a rewards booster: the constructor takes a RewardsOffer, exposes
 * its Reward coupon as CurrentCoupon, and decides once whether the qualifying-products button is
 * shown. That flag is true only when the coupon is neither deal of the week nor of type "MBO", has
 * at least one ItemUPCInc entry, and ApplicationSettings.WD_Address is non-empty. The
 * qualifying-products command builds a products popup from the same offer and coupon UPCs and
 * pushes it. The activate command only closes every popup on the stack.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.EagleEye;
using SELLEZO.Models.MVVMModels;
using SELLEZO.Settings;
using SELLEZO.Views.Rewards;
using Xamarin.Forms;
using System.Linq;

namespace SELLEZO.ViewModels.Rewards
{
    public class RewardsBoostersActivateViewModel : BaseViewModel
    {
        private RewardsOffer _rewards;
        public RewardsOffer Rewards
        {
            get { return _rewards; }
            set
            {
                _rewards = value;
                NotifyPropertyChanged("Rewards");
            }
        }
        private EECoupon _currentCoupon;
        public EECoupon CurrentCoupon
        {
            get { return _currentCoupon; }
            set
            {
                _currentCoupon = value;
                NotifyPropertyChanged("CurrentCoupon");
            }
        }

        private bool showQualifyingProductCTA;
        public bool ShowQualifyingProductCTA { 
            get
            {
                return showQualifyingProductCTA;
            }
            set
            {
                showQualifyingProductCTA = value;
                NotifyPropertyChanged("ShowQualifyingProductCTA");
            }
        }
       
        public ICommand ActivateOfferCommand { get; private set; }

        public ICommand QualifyingProductsCommand { get; private set; }

        public RewardsBoostersActivateViewModel(RewardsOffer rewards)
        {           
            Rewards = rewards;
            // rewards must be non-null here, but Reward may be null; the null-conditional checks
            // below treat a null coupon as having no UPCs, which leaves the flag false.
            CurrentCoupon = rewards.Reward;
            ActivateOfferCommand = new Command(ExecuteActivateOfferCommand);
            QualifyingProductsCommand = new Command(async () =>  await ExecuteQualifyingProductsCommand());

            //Hide this CTA for Product type coupon
            if (CurrentCoupon?.DealOfTheWeek != true && CurrentCoupon?.CouponType != "MBO")
            {
                ShowQualifyingProductCTA = CurrentCoupon?.ItemUPCInc != null && CurrentCoupon.ItemUPCInc.Any() ? true : false;
            }

            //If WD is null, then hide this CTA
            if (string.IsNullOrEmpty(ApplicationSettings.WD_Address))
            {
                ShowQualifyingProductCTA = false;
            }
        }

        public async Task ExecuteQualifyingProductsCommand()
        {
            // Ignores taps while a previous run is still loading, so repeated taps don't open
            // several popups.
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;
                RewardsQualifyingProductsView qualifyingProductsPage = new RewardsQualifyingProductsView(this.Rewards);
                // Products are loaded before the push so the popup appears already filled; if
                // loading throws, nothing is pushed and the catch resets IsBusy.
                await qualifyingProductsPage.LoadQualifyingProducts(CurrentCoupon?.ItemUPCInc);
                await PopupNavigation.Instance.PushAsync(qualifyingProductsPage);
                IsBusy = false;
            }
            catch (System.Exception exception)
            {
                // Resetting IsBusy here is what lets the command run again after a failure;
                // without it the guard above would block every later tap.
                IsBusy = false;
                ErrorHelper.LoggingError(exception, "Error in executing qualifying products command.", "Error in executing qualifying products command.",
                    "","ExecuteQualifyingProductsCommand",false);
            }
        }
        public async void ExecuteActivateOfferCommand()
        {
            try
            {
                // PopAllAsync(true) closes every popup with animation, and the check skips it when
                // the stack is empty. The method is async void, so this catch is the only place
                // its exceptions are handled.
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAllAsync(true);
                }
            }
            catch (System.Exception exception)
            {
                ErrorHelper.LoggingError(exception, "Error in closing executeactivateoffercommand", "Error in closing executeactivateoffercommand", "", "ExecuteActivateOfferCommand", false);
            }
        }
    }
}
