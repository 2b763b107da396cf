/*
 * Search results and a separate app review status result. Customer here resolves to this
 * namespace's type, not the JALVIRIO one.
 */
using System.Collections.Generic;
using SELLEZO.Models.JALVIRIO;

namespace SELLEZO.Models.AccountSettings
{
    public class CustomerSearchResponse
    {
        public List<Customer> Customers { get; set; }
        public bool ValidPhoneNumber { get; set; }
        public bool IsSuccessful { get; set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Status carries the answer, and IsSuccess only reports whether the call worked.
    /// </summary>
    public class AppReviewStatusResponse
    {
        public bool Status { get; set; }
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
    }
}
