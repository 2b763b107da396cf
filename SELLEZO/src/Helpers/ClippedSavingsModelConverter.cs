/*
 * Converts EagleEye wallet coupons and stored clipped-savings rows into the display and storage
 * models the app uses. Each method builds a fresh object per input item and copies fields across.
 * The savings amount is computed with SavingsHelper.GetSavingsAmount instead of being read from
 * the coupon. Most converters wrap their work in a try block: on any exception they log through
 * ErrorHelper.LoggingError and return whatever was built before the failure.
 */
using System;
using System.Collections.Generic;
using SELLEZO.Data;
using SELLEZO.Models.EagleEye;
using SELLEZO.Models.SmartShoppingList;

namespace SELLEZO.Helpers
{
    public class ClippedSavingsModelConverter
    {
        /// <summary>
        /// Maps every coupon in walletItems.coupons to a display model. Name takes the digital
        /// savings value text, and the begin and end dates become strings through Convert.ToString.
        /// A null walletItems or null coupons list throws inside the try block, so the caller gets
        /// an empty list after logging.
        /// </summary>
        public static List<EECouponDisplayModel> ToClippedSavingsDisplayModel(EEAllOffers walletItems)
        {
            var resultList = new List<EECouponDisplayModel>();
            var displayModel = new EECouponDisplayModel();
            try
            {
                foreach (var item in walletItems.coupons)
                {
                    displayModel = new EECouponDisplayModel
                    {
                        AccountID = item.AccountID,
                        CampaignID = item.CouponID,
                        Status=item.Status,                        
                        Name = item.DigitalSavingsValue, // PT-1663
                        Description = item.CouponDescription,
                        StartDate = Convert.ToString(item.CouponBeginDate),
                        EndDate = Convert.ToString(item.CouponEndDate),
                        ImgURL = item.CouponImageApp,
                        Disclaimer = item.CouponDisclaimer,
                        Category = item.JALVIRIODigitalGroup,
                        SavingAmount = SavingsHelper.GetSavingsAmount(item),
                    };
                    resultList.Add(displayModel);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error", "", "", nameof(ToClippedSavingsDisplayModel));
                // The returned list holds only the coupons converted before the failing one. If
                // the third coupon throws, the caller gets two items and no exception.
                return resultList;
            }
            return resultList;
        }

        public static List<EECouponDisplayModel> ToClippedSavingsDisplayModel(List<ClippedSavingsModel> walletItems)
        {
            var resultList = new List<EECouponDisplayModel>();
            var displayModel = new EECouponDisplayModel();
            try
            {
                foreach (var item in walletItems)
                {
                    displayModel = new EECouponDisplayModel
                    {
                        AccountID = item.AccountID,
                        CampaignID = item.CampaignID,
                        Name = item.SavingsValue,
                        Description = item.Description,
                        EndDate = Convert.ToString(item.ExpDate),
                        ImgURL = item.ImgURL,
                        Disclaimer = item.Disclaimer,
                        SavingAmount = Convert.ToDouble(item.SavingsAmount),
                        IsForYou = item.IsForYou
                    };
                    resultList.Add(displayModel);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error", "", "", nameof(ToClippedSavingsDisplayModel));
                return resultList;
            }
            return resultList;
        }

        /// <summary>
        /// Builds storage rows from the wallet and marks each one as loaded. QualifiedProducts
        /// flattens ItemUPCInc into one comma-separated string: UPCs "111" and "222" become
        /// "111,222". A null or empty list gives string.Empty, because the ?.Count &gt; 0 test is
        /// false in both cases.
        /// </summary>
        public static List<ClippedSavingsModel> ToClippedSavingsDBModel(EEAllOffers walletItems)
        {
            var resultList = new List<ClippedSavingsModel>();
            var savingsModel = new ClippedSavingsModel();
            try
            {
                foreach (var item in walletItems.coupons)
                {
                    savingsModel = new ClippedSavingsModel
                    {
                        AccountID = item.AccountID,
                        CampaignID = item.CouponID,
                        Name = item.CouponName,
                        SavingsValue = item.DigitalSavingsValue, // PT-1663
                        Description = item.CouponDescription,
                        ExpDate = item.CouponEndDate,
                        ImgURL = item.CouponImageApp,
                        Disclaimer = item.CouponDisclaimer,
                        Category = item.JALVIRIODigitalGroup,
                        SavingsAmount = SavingsHelper.GetSavingsAmount(item).ToString(), // Task 265374 - Backend is sending SalingsAmount as 0 for type 9 and 10 coupons.
                        IsLoaded = true,
                        MinimumQuantity = item.CouponMinimumQuantity,
                        QualifiedProducts = item.ItemUPCInc?.Count > 0 ? string.Join(",", item.ItemUPCInc.ToArray()) : string.Empty
                    };
                    resultList.Add(savingsModel);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error", "", "", nameof(ToClippedSavingsDBModel));
                return resultList;
            }
            return resultList;
        }

        /// <summary>
        /// Single-coupon form of the conversion above that also records isForYou; AccountID is not
        /// set here. If a step throws, the partly filled model is still returned after logging,
        /// keeping every property set before the failing line.
        /// </summary>
        public static ClippedSavingsModel ToClippedSavingsDBModel(EECoupon coupon, bool isForYou)
        {
            ClippedSavingsModel savingsModel = new ClippedSavingsModel();
            try
            {
                savingsModel.CampaignID = coupon.CouponID;
                savingsModel.Name = coupon.CouponName;
                savingsModel.SavingsValue = coupon.DigitalSavingsValue; // PT-1663
                savingsModel.Description = coupon.CouponDescription;
                savingsModel.ExpDate = coupon.CouponEndDate;
                savingsModel.ImgURL = coupon.CouponImageApp;
                savingsModel.Disclaimer = coupon.CouponDisclaimer;
                savingsModel.Category = coupon.JALVIRIODigitalGroup;
                savingsModel.SavingsAmount = SavingsHelper.GetSavingsAmount(coupon).ToString(); // Task 265374 - Backend is sending SalingsAmount as 0 for type 9 and 10 coupons.
                savingsModel.IsLoaded = true;
                savingsModel.IsForYou = isForYou;
                savingsModel.MinimumQuantity = coupon.CouponMinimumQuantity;
                savingsModel.QualifiedProducts = coupon.ItemUPCInc?.Count > 0 ? string.Join(",", coupon.ItemUPCInc.ToArray()) : string.Empty;
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error", "", "", nameof(ToClippedSavingsDBModel));
                return savingsModel;
            }
            return savingsModel;
        }

        /// <summary>
        /// Has no try block, so a null walletItems list throws to the caller. Failures on single
        /// items are absorbed by ClippedSavingsToCouponDisplayModel.
        /// </summary>
        public static List<CouponDealDisplay> ToSSLCouponDealDisplayModel(List<ClippedSavingsModel> walletItems)
        {
            var resultList = new List<CouponDealDisplay>();
            foreach (var item in walletItems)
            {
                resultList.Add(ClippedSavingsToCouponDisplayModel(item));
            }
            return resultList;
        }

        public static CouponDealDisplay ClippedSavingsToCouponDisplayModel(ClippedSavingsModel coupon)
        {
            var savings = new CouponDealDisplay();
            try
            {
                // Type is assigned first, so even when coupon is null and the next line throws,
                // the returned object is marked as a coupon and its other fields stay at their
                // defaults. Title shows the savings value text, not the coupon name.
                savings.Type = "Coupon";
                savings.CouponID = coupon.CampaignID;
                savings.AccountID = coupon.AccountID;
                savings.Title = coupon.SavingsValue;
                savings.Description = coupon.Description;
                savings.ExpiryDate = coupon.ExpDate;
                savings.ImageUrl = coupon.ImgURL;
                savings.Disclaimer = coupon.Disclaimer;            
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error", "", "", nameof(ClippedSavingsToCouponDisplayModel));
                return savings;
            }
            return savings;
        }
    }
}
