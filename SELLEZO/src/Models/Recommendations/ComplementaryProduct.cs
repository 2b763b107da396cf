/*
 * Product code with a relevance score; here the code is an int.
 */
namespace SELLEZO.Models.Recommendations
{
    public class ComplementaryProduct
    {
        public int ProductWDCode { get; set; }
        public double Relevance { get; set; }
    }
}
