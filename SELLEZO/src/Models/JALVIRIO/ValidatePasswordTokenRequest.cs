namespace SELLEZO.Models.JALVIRIO
{
    /// <summary>
    /// Body of the e-mail service's token check: the e-mail address, the token type and the token
    /// (for a password sign-in, the password itself).
    /// </summary>
    public class ValidatePasswordTokenRequest
    {
        public string Email { get; set; }
        public string TokenType { get; set; }
        public string Token { get; set; }
    }
}
