/*
 * Groups the promotion recommendations and complementary products into two lists.
 */
using System.Collections.Generic;

namespace SELLEZO.Models.Recommendations
{
    public class Root
    {
        public List<Recommendations> Result { get; set; }
        public List<ComplementaryProduct> ComplementaryProducts { get; set; }
    }
}
