namespace SELLEZO.Models.JALVIRIO
{
    /// <summary>
    /// Body of the e-mail service's send call: who gets the token e-mail, its text, and which kind
    /// of token it carries.
    /// </summary>
    public class AuthenticationEmailRequest
    {
        public string EmailAddress { get; set; }
        public string PhoneNumber { get; set; }
        public string EmailBodyText { get; set; }
        public string TokenType { get; set; }
        public int EmailSendTypeId { get; set; }
    }
}
