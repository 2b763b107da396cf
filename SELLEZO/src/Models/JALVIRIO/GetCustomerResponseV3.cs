/*
 * Holds a customer reply extending MemberCRCResponse: a token, a customer record, a phone-validity
 * flag, a success flag with its error message, and recent offers.
 */
using System.Collections.Generic;
using SELLEZO.Models.AccountSettings;

namespace SELLEZO.Models.JALVIRIO
{
    /// <summary>
    /// Check IsSuccess before reading Customer or Token.
    /// </summary>
    public class GetCustomerResponseV3 : MemberCRCResponse
    {
        public string Token { get; set; }

        public Customer Customer { get; set; }

        public bool ValidPhoneNumber { get; set; }

        public bool IsSuccess { get; set; }

        public string ErrorMessage { get; set; }

        public List<OfferV2> RecentOffers { get; set; }
    }
}
