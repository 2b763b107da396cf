/*
 * Treats two EECoupon objects as equal when their CouponID values match, and hashes on CouponID
 * too, so hashed lookups and Distinct agree.
 */
using System.Collections.Generic;
using SELLEZO.Models.EagleEye;
namespace SELLEZO.Helpers
{
    public class DistinctWalletItemComparer : IEqualityComparer<EECoupon>
    {
        public bool Equals(EECoupon x, EECoupon y)
        {
            return x.CouponID == y.CouponID;
        }

        public int GetHashCode(EECoupon obj)
        {
            return obj.CouponID.GetHashCode();
        }
    }
}
