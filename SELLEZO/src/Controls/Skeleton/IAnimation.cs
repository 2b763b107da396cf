/*
 * A skeleton animation contract that starts and stops on a given bindable object.
 */
using Xamarin.Forms;

namespace SELLEZO.Controls.Skeleton
{
    public interface IAnimation
    {
        void Start(BindableObject bindable);

        void Stop(BindableObject bindable);
    }
}
