/*
 * Attaches a platform rounded-corner effect to a view through a CornerRadius attached property.
 * The effect is added when the radius becomes positive and removed when the radius returns to
 * zero.
 */
using System.Linq;
using Xamarin.Forms;

namespace SELLEZO.Helpers.Effects
{
    public class RoundCornersEffect : RoutingEffect
    {
        /// <summary>
        /// The string is the resolution group and effect name under which a platform effect must be
        /// exported.
        /// </summary>
        public RoundCornersEffect() : base("JALVIRIO.RoundCornersEffect")
        {
        }

        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.CreateAttached("CornerRadius", typeof(int), typeof(RoundCornersEffect), 0, defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnCornerRadiusChanged);

        public static int GetCornerRadius(BindableObject view)
        {
            return (int)view.GetValue(CornerRadiusProperty);
        }

        public static void SetCornerRadius(BindableObject view, int value)
        {
            view.SetValue(CornerRadiusProperty, value);
        }

        static void OnCornerRadiusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as View;
            if (view == null)
            {
                return;
            }
            int cornerRadius = (int)newValue;
            var effect = view.Effects.OfType<RoundCornersEffect>().FirstOrDefault();

            // Changing from one positive radius to another keeps the existing effect, and a
            // negative value neither adds nor removes it.
            if (cornerRadius > 0 && effect == null)
            {
                view.Effects.Add(new RoundCornersEffect());
            }

            if (cornerRadius == 0 && effect != null)
            {
                view.Effects.Remove(effect);
            }
        }
    }
}
