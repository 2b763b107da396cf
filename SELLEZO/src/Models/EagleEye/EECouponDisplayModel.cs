/*
 * Display model for a wallet coupon, with ids, state, saving amount, text, image and category.
 */
using SELLEZO.Helpers;

namespace SELLEZO.Models.EagleEye

{
    public class EECouponDisplayModel : ObservableObject
    {
        private bool _isRemoved;

        public string CampaignID { get; set; }
        public string AccountID { get; set; }
        public string WalletID { get; set; }
        public string State { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// double, so amounts are binary floating point.
        /// </summary>
        public double SavingAmount { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Start and end dates are kept as strings, not parsed dates.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string ImgURL { get; set; }
        public string Disclaimer { get; set; }
        public string Category { get; set; }

        /// <summary>
        /// Only IsRemoved goes through SetProperty; every other property is a plain auto-property.
        /// </summary>
        public bool IsRemoved
        {
            get { return _isRemoved; }
            set
            {
                SetProperty(ref _isRemoved, value);
            }
        }
        public bool IsForYou { get; set; }

    }
}
