using SELLEZO.Models.AccountSettings;

namespace SELLEZO.Models.JALVIRIO
{
    /// <summary>
    /// Reply of an SMS code check. Token and Customer are set only when IsSuccess is true.
    /// </summary>
    public class VerifyAuthCodeResponse
    {
        public bool IsSuccess { get; set; }
        public string Code { get; set; }
        public string Token { get; set; }
        public Customer Customer { get; set; }
        public string ErrorMessage { get; set; }
    }
}
