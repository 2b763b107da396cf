/*
 * Outcome of sending an authentication email: the customer, a success flag and any error messages.
 */
using System.Collections.Generic;
using SELLEZO.Models.AccountSettings;

namespace SELLEZO.Models.JALVIRIO
{
    public class SendAuthEmailResponse
    {
        public Customer Customer { get; set; }
        public bool IsSuccessful { get; set; }
        public List<string> ErrorMessages { get; set; }
    }
}
