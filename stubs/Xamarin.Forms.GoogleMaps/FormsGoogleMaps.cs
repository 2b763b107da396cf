// Stands in for the Android entry of the Xamarin.Forms.GoogleMaps package (Xamarin.FormsGoogleMaps.Init).
namespace Xamarin
{
    /// <summary>Android initialisation of the map views. Activity and bundle are taken as plain objects.</summary>
    public static class FormsGoogleMaps
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(object activity, object bundle)
        {
            IsInitialized = true;
        }
    }
}
