/*
 * Minimal success flag and error text result.
 */
namespace SELLEZO.Models.EagleEye
{
    public class EEMobileResponse
    {
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
    }
}
