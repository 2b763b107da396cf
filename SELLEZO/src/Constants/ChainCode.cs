namespace SELLEZO.Constants
{
    /// <summary>
    /// Codes the chain's shared services expect with each request from this app.
    /// </summary>
    public static class ChainCode
    {
        /// <summary>
        /// The e-mail service's send type for token e-mails.
        /// </summary>
        public const int EMAILSENDTYPEID = 1;
    }
}
