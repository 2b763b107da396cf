using SELLEZO.Helpers;
using Xamarin.Forms;

namespace SELLEZO.Manager
{
    /// <summary>
    /// Registers the signed-in customer with push messaging through the platform's
    /// IRegisterMobilePush service.
    /// </summary>
    public static class MobilePushManager
    {
        /// <summary>
        /// Sends the customer's member id and CRC id to push messaging. Does nothing where the
        /// platform registers no IRegisterMobilePush service.
        /// </summary>
        public static void Initialize()
        {
            var registerMobilePush = DependencyService.Get<IRegisterMobilePush>();
            if (registerMobilePush == null)
            {
                return;
            }
            registerMobilePush.UpdateSubscriberKey(CustomerInfoHelper.Instance.GetCustomerMemberId());
            registerMobilePush.UpdateCRCID(CustomerInfoHelper.Instance.GetCustomerCRCNumber());
        }
    }
}
