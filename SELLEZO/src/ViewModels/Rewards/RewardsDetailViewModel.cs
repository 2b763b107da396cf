/*
 * Backs the reward detail popup: the constructor takes a RewardsOffer, exposes its Reward as
 * CouponDetail, and fills the date label text and the qualifying-products flag once. A
 * deal-of-the-week coupon gets "From " plus its begin date as month/day, and the flag stays at its
 * default false. Any other coupon gets the localized expiry text, no begin date, and the flag set
 * when it is not of type "MBO", has ItemUPCInc entries and WD_Address is non-empty. The got-it
 * command closes every open popup, and the products command opens a popup listing the coupon's UPC
 * products.
 */
using System;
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
using System.Globalization;

namespace SELLEZO.ViewModels.Rewards
{
    public class RewardsDetailViewModel : BaseViewModel
    {
        public ICommand GotItCommand { get; private set; }

        public ICommand QualifyingProductsCommand { get; private set; }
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
        private EECoupon _couponDetail;
        public EECoupon CouponDetail
        {
            get { return _couponDetail; }
            set
            {
                _couponDetail = value;
                NotifyPropertyChanged("CouponDetail");
            }
        }

        /// <summary>
        /// DateText and BeginDate raise no change notification; they are set only in the
        /// constructor.
        /// </summary>
        public string DateText { get; set; }

        public string BeginDate { get; set; }

        private bool showQualifyingProductCTA;
        public bool ShowQualifyingProductCTA { 
            get { return showQualifyingProductCTA;}
            set
            {
                showQualifyingProductCTA = value;
                NotifyPropertyChanged("ShowQualifyingProductCTA");
            }
        }


        public RewardsDetailViewModel(RewardsOffer rewards)
        {
            Rewards = rewards;
            CouponDetail = rewards.Reward;

            GotItCommand = new Command(ExecuteGotItCommand);
            QualifyingProductsCommand = new Command(async () => await ExecuteQualifyingProductsCommand());

            try
            {
                // ?? false makes a null coupon or null flag count as not deal of the week.
                if (CouponDetail?.DealOfTheWeek ?? false)
                {
                    this.DateText = "From ";
                    // For example, a begin date of 5 March gives "03/05 - "; InvariantCulture
                    // keeps the slash separator whatever the device culture.
                    this.BeginDate = CouponDetail.CouponBeginDate.ToString("MM/dd", CultureInfo.InvariantCulture) + " - ";
                }
                else
                {
                    this.DateText = TranslateExtension.ProvideValue("RewardsBoostersActiveBoostersExpiresText");
                    // Null leaves no begin date for coupons that are not deal of the week.
                    this.BeginDate = null;
                    if (CouponDetail.CouponType != "MBO")
                    {
                        // An "MBO" coupon skips this and keeps the flag false; otherwise it is
                        // true only when ItemUPCInc has at least one entry.
                        ShowQualifyingProductCTA = CouponDetail?.ItemUPCInc != null && CouponDetail.ItemUPCInc.Any() ? true : false;
                    }

                    //If WD is null, then hide this CTA
                    if (string.IsNullOrEmpty(ApplicationSettings.WD_Address))
                    {
                        ShowQualifyingProductCTA = false;
                    }
                }
            }
            catch (Exception exception)
            {
                // A failure while building the labels is logged with empty messages and the view
                // model is still created, possibly with the date text unset.
                ErrorHelper.LoggingError(exception, "", "", "", ".ctor", false);
            }
        }

        public async void ExecuteGotItCommand()
        {
            // Closes every popup, animated, only when the stack holds any.
            if (PopupNavigation.Instance.PopupStack.Any())
            {
                await PopupNavigation.Instance.PopAllAsync(true);
            }
        }

        public async Task ExecuteQualifyingProductsCommand()
        {
            // Skips re-entry while a previous run is loading so repeated taps don't stack popups.
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;
                RewardsQualifyingProductsView qualifyingProductsPage = new RewardsQualifyingProductsView(this.Rewards);
                // Loading before the push means a load failure leaves no popup open; both the
                // success and catch paths reset IsBusy so the command works again.
                await qualifyingProductsPage.LoadQualifyingProducts(CouponDetail?.ItemUPCInc);
                await PopupNavigation.Instance.PushAsync(qualifyingProductsPage);
                IsBusy = false;
            }
            catch (System.Exception exception)
            {
                IsBusy = false;
                ErrorHelper.LoggingError(exception, "Error in executing qualifying products command.", 
                    "Error in executing qualifying products command.","","ExecuteQualifyingProductsCommand",false);
            }
        }
    }
}
