/*
 * Subclasses Entry without adding members, giving a separate type to reference.
 */
using Xamarin.Forms;

namespace SELLEZO
{
    public class iOSSMSCodeAutoFillControl : Entry
    {
        public iOSSMSCodeAutoFillControl()
        {
        }
    }
}
