/*
 * Wallet account entry with ids, type, status, state and the coupon it carries.
 */
namespace SELLEZO.Models.EagleEye
{
    public class EEAccount
    {
        public string accountId { get; set; }
        public string walletId { get; set; }
        public string campaignId { get; set; }
        public int type { get; set; }
        public string status { get; set; }
        public string state { get; set; }
        public EECoupon coupon { get; set; }
    }
}
