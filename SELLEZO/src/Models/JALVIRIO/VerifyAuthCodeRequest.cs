namespace SELLEZO.Models.JALVIRIO
{
    /// <summary>
    /// An SMS sign-in code to check: the phone it was sent to, the code the customer typed and the
    /// encrypted code the app was given when it was sent.
    /// </summary>
    public class VerifyAuthCodeRequest
    {
        public string PhoneNumber { get; set; }
        public string CustomerCode { get; set; }
        public string EncryptedCode { get; set; }
    }
}
