/*
 * A ListView that always uses the RecycleElement caching strategy, reusing cells.
 */
using Xamarin.Forms;

namespace SELLEZO
{
    public class ListViewWithNoItemSelection : ListView
    {
        public ListViewWithNoItemSelection():base(ListViewCachingStrategy.RecycleElement)
        {
          
        }
    }
}
