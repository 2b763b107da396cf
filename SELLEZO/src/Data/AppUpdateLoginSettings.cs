/*
 * Holds the two login-related flags, stored as a single SQLite row keyed by ID.
 */
using SQLite;

namespace SELLEZO.Data
{
    public class AppUpdateLoginSettings
    {
        [PrimaryKey]
        public string ID { get; set; }
        public bool LocalSMSVerificationCodeValidationSettings { get; set; }

        public bool LocalUserSetPasswordPINSettings { get; set; }
    }
}
