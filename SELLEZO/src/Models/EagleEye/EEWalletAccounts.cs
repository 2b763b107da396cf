/*
 * Paged account list: offset, limit and total, with the accounts and a string status code.
 */
using System.Collections.Generic;

namespace SELLEZO.Models.EagleEye
{
    public class EEWalletAccounts
    {
        public int offset { get; set; }
        public int limit { get; set; }
        public int total { get; set; }
        public List<EEAccount> accounts { get; set; }
        public string statusCode { get; set; }
    }
}
