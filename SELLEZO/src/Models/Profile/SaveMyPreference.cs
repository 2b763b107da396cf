/*
 * Carries a save-preference reply extending MemberCRCResponse: a boolean success flag plus status,
 * member id, banner and transaction type.
 */
namespace SELLEZO.Models.Profile
{
    /// <summary>
    /// All four fields are strings, including status.
    /// </summary>
    public class SaveMyPreference : SELLEZO.Models.JALVIRIO.MemberCRCResponse
    {
        public bool IsSuccess { get; set; }
        /// <summary>
        /// Separate from IsSuccess, and read as text rather than as a boolean.
        /// </summary>
        public string status
        {
            get; set;
        }
        public string memberId
        {
            get; set;
        }
        public string banner
        {
            get; set;
        }
        public string transactiontype
        {
            get; set;
        }
    }
}
