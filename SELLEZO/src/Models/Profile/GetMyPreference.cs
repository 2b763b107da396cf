/*
 * Adds preference data and result fields to MemberCRCResponse; IsSuccess and IsSuccessful are
 * separate properties with no link between them.
 */
using SELLEZO.Models.Profile;

namespace SELLEZO.Models.Profile
{
    public  class GetMyPreference : SELLEZO.Models.JALVIRIO.MemberCRCResponse
    {
        public bool IsSuccess { get; set; }
        public CustomerPreference CustomerPreference { get; set; }
        public bool IsSuccessful { get; set; }
        public string ErrorMessage { get; set; }
    }
}
