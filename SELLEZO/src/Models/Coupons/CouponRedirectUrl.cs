/*
 * Redirect result. ErrorMessage is typed object, not string.
 */
namespace SELLEZO.Models.Coupons
{
    public class CouponRedirectUrl
    {
        public string RedirectedUrl { get; set; }
        public bool IsSuccess { get; set; }
        public object ErrorMessage { get; set; }
    }
}
