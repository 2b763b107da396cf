using SELLEZO.Models.AccountSettings;

namespace SELLEZO.Models.JALVIRIO
{
    /// <summary>
    /// Version 5 of the customer look-up: the customer's own fields at the top level, with the
    /// outcome beside them. Check IsSuccess before reading the customer fields.
    /// </summary>
    public class GetCustomerResponseV5 : Customer
    {
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
    }
}
