// Stands in for ZXing.Net.Mobile.Forms.Android.Platform (ZXing.Net.Mobile.Forms package, Android part).
namespace ZXing.Net.Mobile.Forms.Android
{
    /// <summary>Android initialisation of the Forms scanner views.</summary>
    public static class Platform
    {
        public static bool IsInitialized { get; private set; }

        public static void Init()
        {
            IsInitialized = true;
        }
    }
}
