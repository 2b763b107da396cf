using SELLEZO.Helpers;
using SELLEZO.Models.EagleEye;

namespace SELLEZO.Models.Coupons
{
    /// <summary>
    /// OffersItem
    /// </summary>
    public class OffersItem : ObservableObject
    {
        private bool _isLoaded;

        /// <summary>
        /// Coupon object
        /// </summary>
        public EECoupon Coupon { get; set; }

        /// <summary>
        /// IsLoaded
        /// </summary>
        public bool IsLoaded
        {
            get => _isLoaded;
            // Only IsLoaded notifies bindings; IsForYou, ValueSort and IsDeal are plain
            // properties.
            set => SetProperty(ref _isLoaded, value);
        }
        
        /// <summary>
        /// IsForYou
        /// </summary>
        public bool IsForYou { get; set; }

        /// <summary>
        /// ValueSort
        /// </summary>
        public double ValueSort { get; set; }

        /// <summary>
        /// Is deal
        /// </summary>
        public bool IsDeal { get; set; }


        /// <summary>
        /// OfferType
        /// </summary>
        public string OfferType
        {
            get
            {
                // Derived from IsDeal and never stored; it raises no change notice when IsDeal
                // changes.
                return IsDeal == false ? "Coupon"
                                       : "Deal";
            }
        }
    }
}
