/*
 * Sort field name and direction, both strings.
 */
namespace SELLEZO.Models.EagleEye
{
    public class EEWalletOrderBy
    {
        public string name { get; set; }
        public string order { get; set; }
    }
}
