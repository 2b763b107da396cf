/*
 * Wraps one EECoupon for binding and derives display values from its string fields: an
 * app-exclusive flag, whether to show progress, an integer percentage and a matching label.
 * Progress and ProgressText test the same three goals in the same order (transaction count, then
 * units, then spend), so the bar and its text describe the same goal. Every derived getter
 * dereferences Reward, so Reward must be set before any of them is read.
 */
using System;
using SELLEZO.Helpers;
using SELLEZO.Models.EagleEye;

namespace SELLEZO.Models.MVVMModels
{
   public class RewardsOffer : ObservableObject
    {
        public EECoupon Reward { get; set; }

        bool _isActive;
        public bool IsActive
        {
            get => _isActive;
            set => SetProperty(ref _isActive, value);
        }

        public bool IsAppExclusive
        {
            get
            {
                // Only the exact string "1" counts, so "true" or " 1" give false.
                if (Reward.AppExclusive == "1")
                {
                    return true;
                }
                return false;
            }
        }

        bool _isLoaded;
        public bool IsLoaded
        {
            get => _isLoaded;
            set => SetProperty(ref _isLoaded, value);
        }

        public bool ShowProgress
        {
            get
            {
                // This is true when any total is non-empty, even "0". Progress needs a total above
                // zero, so a "0" total shows progress stuck at 0.
                if(!string.IsNullOrEmpty(Reward.TotalTransactionCount) || !string.IsNullOrEmpty(Reward.TotalTransactionUnits) || !string.IsNullOrEmpty(Reward.TotalTransactionSpend) )
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        int totalFulfillBoosterCount;
        public int TotalFulfillBoosterCount
        {
            get => totalFulfillBoosterCount;
            set => SetProperty(ref totalFulfillBoosterCount, value);
        }
        public int Progress
        {
            get
            {
                if (!string.IsNullOrEmpty(Reward.TotalTransactionCount) && ConvertTo.Int32(Reward.TotalTransactionCount) > 0)
                {
                    // A missing current count counts as 0. Integer division truncates, so 2 of 3
                    // gives 200/3 = 66, and nothing clamps the result, so 6 of 5 gives 120.
                    int percentage = ConvertTo.Int32(Reward.TransactionCount ?? "0") * 100 / ConvertTo.Int32(Reward.TotalTransactionCount);
                    return percentage;
                }
                else if (!string.IsNullOrEmpty(Reward.TotalTransactionUnits) && ConvertTo.Int32(Reward.TotalTransactionUnits) > 0)
                {
                    // When the units goal applies, the field is written directly inside the
                    // getter, bypassing SetProperty, so reading Progress updates it without
                    // raising a change notification.
                    totalFulfillBoosterCount = ConvertTo.Int32(Reward.TotalTransactionUnits);
                    int percentage = ConvertTo.Int32(Reward.TotalUnits ?? "0") * 100 / ConvertTo.Int32(Reward.TotalTransactionUnits);
                    return percentage;
                }
                else if (!string.IsNullOrEmpty(Reward.TotalTransactionSpend) && ConvertTo.Int32(Reward.TotalTransactionSpend) > 0)
                {
                    // Spend uses the same formula, so TotalSpend "1500" against
                    // TotalTransactionSpend "5000" gives 30.
                    int percentage = ConvertTo.Int32(Reward.TotalSpend ?? "0") * 100 / ConvertTo.Int32(Reward.TotalTransactionSpend);
                    return percentage;
                }
                else
                    return 0;
            }
        }

        public string ProgressText
        {
            get
            {
                if (!string.IsNullOrEmpty(Reward.TotalTransactionCount) && ConvertTo.Int32(Reward.TotalTransactionCount) > 0)
                {
                    return string.Format("{0}/{1}", Reward.TransactionCount ?? "0", Reward.TotalTransactionCount);
                }
                else if (!string.IsNullOrEmpty(Reward.TotalTransactionUnits) && ConvertTo.Int32(Reward.TotalTransactionUnits) > 0)
                {
                    return string.Format("{0}/{1}", Reward.TotalUnits ?? "0", Reward.TotalTransactionUnits);
                }
                else
                {
                    try
                    {
                        // This branch is reached whenever neither the count goal nor the units
                        // goal applies. Values are divided by 100.00, so "1500" and "5000" render
                        // as "$15/$50". An amount of 1550 shows as "$15.5", because the double is
                        // formatted without fixed decimals.
                        return string.Format("${0}/${1}", (ConvertTo.Int32(Reward.TotalSpend ?? "0") / 100.00).ToString(), (ConvertTo.Int32(Reward.TotalTransactionSpend) / 100.00).ToString());
                    }
                    catch (Exception ex)
                    {
                        ErrorHelper.LoggingError(ex);
                        // If either conversion throws, the raw strings are shown with a ¢ prefix
                        // instead, for example "¢1500/¢5000".
                        return string.Format("¢{0}/¢{1}", Reward.TotalSpend ?? "0", Reward.TotalTransactionSpend);
                    }                     
                }
            }
        }

    }
}
