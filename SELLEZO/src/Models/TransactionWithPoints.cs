/*
 * Extends Result with earned and burned points as numbers, display strings for details, savings,
 * expiry, text color and earned points, and a busy flag.
 */
using SELLEZO.Models.EagleEye;

namespace SELLEZO.Models
{
    public class TransactionWithPoints:Result
    {
        public double EarnedPoints { get; set; }
        public double BurnedPoints { get; set; }
        public string transDetails { get; set; }
        public string Savings { get; set; }
        public string Expires { get; set; }
        public string PtsTextColor { get; set; }
        public string StrEarnedPoints { get; set; }
        public bool IsBusy { get; set; }
    }
    
}
