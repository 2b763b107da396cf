/*
 * Shows congratulation popups for a list of coupons, one at a time. The list constructor takes the
 * first coupon as current, derives its day and month for display, and removes it from the list,
 * which is the caller's own list object. AwesomeCommand closes the top popup and starts a service
 * call that records the coupon. It then opens the next popup with the shortened list, choosing the
 * MBO modal or another congrats page by the next coupon's type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using SELLEZO.Helpers;
using SELLEZO.Models.EagleEye;
using SELLEZO.Services;
using Xamarin.Forms;
using SELLEZO.Views.RewardsTab;
using SELLEZO.Constants;
using SELLEZO.Enums;

namespace SELLEZO.ViewModels.Rewards
{
    public class RewardsCongratsViewModel : BaseViewModel
    {
        public RewardsCongratsViewModel()
        {
            if (CurrentBooster != null)
            {
                DateTime dt = CurrentBooster.LastUpdatedDate;

                MboLastUpdatedDay = Convert.ToString(CurrentBooster.LastUpdatedDate.Day);
                MboLastUpdatedMonth = Convert.ToString(CurrentBooster.LastUpdatedDate.Month);
            }
        }

        List<EECoupon> _boosters = null;
        EECoupon _currentBooster;
        public EECoupon CurrentBooster
        {
            get { return _currentBooster; }
            set
            {
                _currentBooster = value;
                NotifyPropertyChanged("CurrentBooster");
            }
        }

        private string _mboLastUpdatedDay;
        public string MboLastUpdatedDay
        {
            get { return _mboLastUpdatedDay; }
            set
            {
                _mboLastUpdatedDay = value;
                NotifyPropertyChanged("MboLastUpdatedDay");
            }
        }

        private string _mboLastUpdatedMonth;
        public string MboLastUpdatedMonth
        {
            get { return _mboLastUpdatedMonth; }
            set
            {
                _mboLastUpdatedMonth = value;
                NotifyPropertyChanged("MboLastUpdatedMonth");
            }
        }


        public ICommand AwesomeCommand { private set; get; }
        public RewardsCongratsViewModel(List<EECoupon> booster)
        {
            _boosters = booster;

            AwesomeCommand = new Command(ExecuteAwesomeCommand);
            if (_boosters != null && _boosters.Count > 0)
            {
                CurrentBooster = _boosters.First();

                try
                {
                    DateTime dt = CurrentBooster.LastUpdatedDate;

                    // Example: a coupon last updated on 5 March gives MboLastUpdatedDay "5" and
                    // MboLastUpdatedMonth "3", with no leading zeros.
                    MboLastUpdatedDay = Convert.ToString(CurrentBooster.LastUpdatedDate.Day);
                    MboLastUpdatedMonth = Convert.ToString(CurrentBooster.LastUpdatedDate.Month);
                }
                catch (Exception ex)
                {
                    ErrorHelper.LoggingError(ex, "", "", "", System.Reflection.MethodBase.GetCurrentMethod().Name);
                }

                // Removing the current coupon from the shared list is what advances the chain: the
                // next popup receives the list without it.
                _boosters.Remove(CurrentBooster);
            }
        }

        private void ExecuteAwesomeCommand(object obj)
        {
            // Pops only when a popup is on the stack; the pop is not awaited.
            if (PopupNavigation.Instance.PopupStack.Any())
            {
                PopupNavigation.Instance.PopAsync();
            }

            var value = CurrentBooster.CouponID;
            // MBO coupons are recorded with their begin date, and all other types with their last
            // update date.
            var dateValue = CurrentBooster.CouponType == "MBO" ? CurrentBooster.CouponBeginDate: CurrentBooster.LastUpdatedDate;

            // The returned task is not awaited, so the call keeps running while the next popup
            // opens, and its outcome is not checked here.
            Task<EEMobileResponse> _task = new EagleEyeServices().SetRewardsCongratsData(value, dateValue, DateTime.Now);

            // A null list makes this comparison false, so nothing more opens when the list is null
            // or empty.
            if (_boosters?.Count > 0)
            {
                if (_boosters[0].CouponType == "MBO")
                {
                    PopupNavigation.Instance.PushAsync(new ThemedMBOActivationModal(_boosters));
                }
                else
                {
                    PopupNavigation.Instance.PushAsync(new RewardsCongratsPage(_boosters));
                }
            }
        }
    }
}
