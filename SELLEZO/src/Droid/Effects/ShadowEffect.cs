/*
 * Android side of the shared ShadowEffect. On attach it finds that effect on the element and
 * copies its radius, X and Y offsets and color into the native TextView's shadow layer. With no
 * shared effect present nothing is set, and any exception, including one from a control that is
 * not a TextView, is caught and written to the console.
 */
using System;
using Android.Graphics;
using Android.Widget;
using System.Linq;
using SELLEZO.Droid.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportEffect(typeof(ShadowEffect), nameof(ShadowEffect))]
namespace SELLEZO.Droid.Effects
{
    public class ShadowEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            try
            {
                var view = Control as TextView;

                //Reference Shadow class in PCL project
                var shadow = (SELLEZO.Helpers.Effects.ShadowEffect)Element.Effects.FirstOrDefault(e => e is SELLEZO.Helpers.Effects.ShadowEffect);
                if (shadow != null)
                {
                    float rel = shadow.Radius;
                    float distanceX = shadow.DistanceX;
                    float distanceY = shadow.DistanceY;
                    Android.Graphics.Color colour = shadow.Color.ToAndroid();

                    //Applies Shadow
                    view.SetShadowLayer(rel, distanceX, distanceY, colour);
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Cannot set property on attached control. Error: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Detaching leaves the shadow layer in place.
        /// </summary>
        protected override void OnDetached()
        {

        }
    }
}
