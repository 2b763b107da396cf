using SELLEZO.Models.AccountSettings;

namespace SELLEZO.Models.JALVIRIO
{
    /// <summary>
    /// The customer of a version 2 (new-account) response; the same fields as Customer.
    /// </summary>
    public class CustomerV2 : Customer
    {
    }
}
