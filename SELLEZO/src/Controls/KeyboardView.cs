/*
 * Grid subclass with an empty constructor and no added members.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SELLEZO.Controls
{
    public class KeyboardView : Grid
    {
        public KeyboardView()
        {
        }
    }
}
