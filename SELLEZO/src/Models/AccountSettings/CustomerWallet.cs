/*
 * Maps a member to a wallet id and consumer id.
 */
namespace SELLEZO.Models.AccountSettings
{
    public class CustomerWallet
    {
        public string memberId { get; set; }
        public string walletId { get; set; }
        public string consumerId { get; set; }
    }
}
