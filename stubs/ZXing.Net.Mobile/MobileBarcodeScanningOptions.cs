// Stands in for ZXing.Mobile.MobileBarcodeScanningOptions (ZXing.Net.Mobile package).
using System.Collections.Generic;

namespace ZXing.Mobile
{
    /// <summary>What the scanner looks for. An empty PossibleFormats accepts every format.</summary>
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();
        public bool? TryHarder { get; set; }
        public bool? AutoRotate { get; set; }

        public static MobileBarcodeScanningOptions Default => new MobileBarcodeScanningOptions();
    }
}
