using Xamarin.Forms;

namespace SELLEZO.Helpers.Effects
{
    /// <summary>
    /// A text shadow; the Android effect of the same name draws it with this radius, offset and
    /// colour.
    /// </summary>
    public class ShadowEffect : RoutingEffect
    {
        public ShadowEffect() : base("Mireren.ShadowEffect")
        {
        }

        public float Radius { get; set; }

        public Color Color { get; set; }

        public float DistanceX { get; set; }

        public float DistanceY { get; set; }
    }
}
