using System.Collections.Generic;

namespace SELLEZO.Models.JALVIRIO
{
    /// <summary>
    /// What enrollment knows about a customer: phone, chain, e-mail, the code sent to them, and
    /// further values keyed by the HTTPStrings.JALVIRIO.JALVIRIO_KEY_* names.
    /// </summary>
    public class EnrollmentRequest
    {
        public string PhoneNumber { get; set; }
        public string ChainId { get; set; }
        public string EmailAddress { get; set; }
        public string AuthCode { get; set; }
        public Dictionary<string, string> CustomerAttributes { get; set; } = new Dictionary<string, string>();
    }
}
