/*
 * Holds a promotion's market code and description as strings, plus a region code and region offer
 * typed as object so any value fits.
 */
using System;
namespace SELLEZO
{
    public class Promotion 
    {
        public string PromotionMarketCode
        {
            get;
            set;
        }
        public string PromotionMarketDescription
        {
            get;
            set;
        }
        public Object PromotionRegionCode
        {
            get;
            set;
        }
        public Object PromotionRegionOffer
        {
            get;
            set;
        }


    }
}
