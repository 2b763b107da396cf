/*
 * Keeps one shared record of which coupons are clipped, holding clips made locally apart from the
 * list last reported as synced. clipCoupon records a local clip unless the coupon is already
 * synced. Each sync replaces the synced set and drops local entries it now covers, and
 * containsCoupon checks both sets. The coupon members are synchronized, and synced lists can also
 * arrive through the ClippedCouponsCallback interface.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Org.Json;

namespace SELLEZO.Droid.Renderers.StoreFrontViewControl
{
    public class ClippingsManager : LoyaltyProgramCoupon.ClippedCouponsCallback
    {

        private static ClippingsManager sClippingsManager;
        /// <summary>
        /// The getters return these same dictionaries, so callers share them and can change them.
        /// </summary>
        private Dictionary<long, JSONObject> mFlyerClippings;
        private Dictionary<long, JSONObject> mFlyerEcomClippings;
        private HashSet<int> mLocalCouponClippings;
        private HashSet<int> mSyncedCouponClippings;

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ClippingsManager getInstance()
        {
            if (sClippingsManager == null)
            {
                sClippingsManager = new ClippingsManager();
            }
            return sClippingsManager;
        }

        public Dictionary<long, JSONObject> getFlyerClippings()
        {
            return mFlyerClippings;
        }

        public Dictionary<long, JSONObject> getFlyerEcomClippings()
        {
            return mFlyerEcomClippings;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool containsCoupon(int couponId)
        {
            return mSyncedCouponClippings.Contains(couponId) || mLocalCouponClippings.Contains(couponId);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void clipCoupon(int couponId)
        {
            if (!mSyncedCouponClippings.Contains(couponId))
            {
                mLocalCouponClippings.Add(couponId);
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void syncCouponClippings(List<int> syncClips)
        {
            // A null list is ignored and keeps the previous synced set.
            if (syncClips == null)
            {
                return;
            }

            // Replaced, not merged. Example: local {5,7} and sync [7,9] leave synced {7,9} and
            // local {5}, and containsCoupon(5) is still true.
            mSyncedCouponClippings = new HashSet<int>(syncClips);
            foreach (int id in syncClips)
            {
                if (mLocalCouponClippings.Contains(id))
                {
                    mLocalCouponClippings.Remove(id);
                }
            }

        }

        public void clippedCoupons(List<int> coupons)
        {
            syncCouponClippings(coupons);
        }

        private ClippingsManager()
        {
            mFlyerClippings = new Dictionary<long, JSONObject>();
            mFlyerEcomClippings = new Dictionary<long, JSONObject>();
            mLocalCouponClippings = new HashSet<int>();
            mSyncedCouponClippings = new HashSet<int>();
        }
    }
}
