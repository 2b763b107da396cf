/*
 * Recommended product for a promotion, with a string product code and a relevance score.
 */
namespace SELLEZO.Models.Recommendations
{
    public class Recommendations
    {
        public string PromotionID { get; set; }
        public string ProductWDCode { get; set; }
        public double Relevance { get; set; }
    }
}
