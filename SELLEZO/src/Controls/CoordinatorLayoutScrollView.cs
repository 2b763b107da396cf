/*
 * A ScrollView subclass that adds no behaviour; its constructor is empty.
 */
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    public class CoordinatorLayoutScrollView : ScrollView
    {
        public CoordinatorLayoutScrollView()
        {

        }
    }
}
