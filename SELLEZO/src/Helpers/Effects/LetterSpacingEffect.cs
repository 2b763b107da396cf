using Xamarin.Forms;

namespace SELLEZO.Helpers.Effects
{
    /// <summary>
    /// Letter spacing for a Label or Button; the Android effect of the same name applies Spacing
    /// divided by 10, in ems.
    /// </summary>
    public class LetterSpacingEffect : RoutingEffect
    {
        public LetterSpacingEffect() : base("Mireren.LetterSpacingEffect")
        {
        }

        public float Spacing { get; set; }
    }
}
