/*
 * Holds one loyalty coupon read from a JSON object, with a getter for each field. Nested
 * interfaces define callbacks for a single clip result and for a list of clipped coupon ids;
 * ClippingsManager implements the latter.
 */
using Android.App;
using Android.Content;
using Android.Provider;
using Android.Telephony;
using Org.Json;
using System;
using System.Collections.Generic;
using System.Text;

namespace SELLEZO.Droid.Renderers.StoreFrontViewControl
{
    public class LoyaltyProgramCoupon
    {
        
        private int mFlyerItemId;
        private int mCouponId;
        private int mLoyaltyProgramCouponId;
        private int mLoyaltyProgramId;
        private String mExternalId;
        private String mImageUrl;
        private String mPromotion;
        private String mLegal;
        private String mStory;

        public LoyaltyProgramCoupon(JSONObject json)
        {
            // A null object leaves the ids at 0 and the strings null.
            if (json != null)
            {
                // Every key is read with GetInt or GetString, which throw JSONException when a key
                // is missing or cannot be converted, so a partial object fails construction.
                mFlyerItemId = json.GetInt("flyer_item_id");
                mCouponId = json.GetInt("coupon_id");
                mLoyaltyProgramCouponId = json.GetInt("loyalty_program_coupon_id");
                mLoyaltyProgramId = json.GetInt("loyalty_program_id");
                mExternalId = json.GetString("external_id");
                mImageUrl = json.GetString("image");
                mStory=json.GetString("sale_story");
                mPromotion = json.GetString("promotion_text");
                mLegal = json.GetString("disclaimer_text");


            }
        }

        public interface ClipCallback
        {
            /// <summary>
            /// Receives a single true or false clip result.
            /// </summary>
            void clipComplete(bool clipped);
        }

        public interface ClippedCouponsCallback
        {
            /// <summary>
            /// Receives a list of coupon ids; ClippingsManager treats it as the new synced set.
            /// </summary>
            void clippedCoupons(List<int> coupons);
        }

        public int getCouponId()
        {
            return mCouponId;
        }

        public String getExternalId()
        {
            return mExternalId;
        }

        public int getFlyerItemId()
        {
            return mFlyerItemId;
        }

        public int getLoyaltyProgramCouponId()
        {
            return mLoyaltyProgramCouponId;
        }

        public int getLoyaltyProgramId()
        {
            return mLoyaltyProgramId;
        }

        public String getLegal()
        {
            return mLegal;
        }

        public String getImageUrl()
        {
            return mImageUrl;
        }

        public String getPromotion()
        {
            return mPromotion;
        }

        public String getStory()
        {
            return mStory;
        }
    }
}
