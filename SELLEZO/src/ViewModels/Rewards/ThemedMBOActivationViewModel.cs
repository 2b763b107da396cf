/*
 * Shows a chain of themed booster popups, one coupon at a time. The constructor takes the first
 * coupon from the list as ThemedBooster and removes it, so the caller's list shrinks by one.
 * AwesomeCommand closes the current popup and records the viewed date for that coupon. While
 * coupons remain, it opens a new modal with the rest.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SELLEZO.Helpers;
using SELLEZO.Models.EagleEye;
using SELLEZO.Services;
using SELLEZO.Views.RewardsTab;
using Xamarin.Forms;

namespace SELLEZO.ViewModels.Rewards
{
    public class ThemedMBOActivationViewModel : BaseViewModel
    {
        public ICommand AwesomeCommand { get; private set; }

        private List<EECoupon> _boosters;
        private EECoupon _themedBooster;

        public EECoupon ThemedBooster
        {
            get
            {
                return _themedBooster;
            }
            set
            {
                _themedBooster = value;
                NotifyPropertyChanged(nameof(ThemedBooster));
            }
        }

        public ThemedMBOActivationViewModel(List<EECoupon> booster)
        {
            _boosters = booster;
            AwesomeCommand = new Command(ExecuteAwesomeCommand);
            if (_boosters != null && _boosters.Count > 0)
            {
                ThemedBooster = _boosters.First();
                _boosters.Remove(ThemedBooster);
            }
        }

        void ExecuteAwesomeCommand(object obj)
        {
            PopupNavigation.Instance.PopAsync(true);
            
            //Temporarily updated viewed date for MBO Greeting Card
            var claimCouponID = ThemedBooster.CouponID;
            var couponEvaluationDate = ThemedBooster.CouponBeginDate;            
            // SetRewardsCongratsData is started with the coupon's ID, its begin date and the
            // current time. The returned task is not awaited, so the popup flow continues without
            // waiting for it.
            Task<EEMobileResponse> rewardCongratsTask = new EagleEyeServices().SetRewardsCongratsData(claimCouponID, couponEvaluationDate, DateTime.Now);
            
            if (_boosters.Count > 0)
            {
                PopupNavigation.Instance.PushAsync(new ThemedMBOActivationModal(_boosters), true);
            }
        }
    }
}
