using SELLEZO.Models.AccountSettings;

namespace SELLEZO.Models.JALVIRIO
{
    /// <summary>
    /// Reply of the password-token check. Object is set when the token was accepted; FaultMessage
    /// when it was refused.
    /// </summary>
    public class ValidatePasswordTokenResponse
    {
        public ValidatePasswordTokenObject Object { get; set; }
        public FaultMessage FaultMessage { get; set; }
    }

    /// <summary>
    /// The bearer token later calls send, and the signed-in customer.
    /// </summary>
    public class ValidatePasswordTokenObject
    {
        public string Token { get; set; }
        public Customer Customer { get; set; }
    }

    /// <summary>
    /// Why the service refused a request.
    /// </summary>
    public class FaultMessage
    {
        public string Message { get; set; }
        public string Code { get; set; }
    }
}
