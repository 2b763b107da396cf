// Stands in for DurianCode.PlacesSearchBar.AutoCompleteResult and AutoCompletePrediction (DurianCode.PlacesSearchBar package).
using System.Collections.Generic;

namespace DurianCode.PlacesSearchBar
{
    /// <summary>The predictions found for one search text.</summary>
    public class AutoCompleteResult
    {
        public string Status { get; set; }
        public List<AutoCompletePrediction> AutoCompletePlaces { get; set; } = new List<AutoCompletePrediction>();
    }

    /// <summary>One predicted place.</summary>
    public class AutoCompletePrediction
    {
        public string Description { get; set; }
        public string Place_ID { get; set; }

        public override string ToString() => Description;
    }
}
