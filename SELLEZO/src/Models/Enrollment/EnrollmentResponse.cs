using SELLEZO.Models.JALVIRIO;

namespace SELLEZO.Models.Enrollment
{
    /// <summary>
    /// The enrollment state kept in ApplicationSettings.EnrollmentCustomerInfo, read for the
    /// customer's ids and mobile number.
    /// </summary>
    public class EnrollmentResponse
    {
        public AzureCustomerDetail AzureCustomerDetail { get; set; }
    }
}
