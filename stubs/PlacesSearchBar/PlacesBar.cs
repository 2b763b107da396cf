// Stands in for DurianCode.PlacesSearchBar.PlacesBar (DurianCode.PlacesSearchBar package).
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace DurianCode.PlacesSearchBar
{
    /// <summary>
    /// A search bar that reports place predictions for its text. The real one asks a places web
    /// service; this one matches the text against <see cref="LocalPlaces"/> only, so with no local
    /// list it reports no predictions.
    /// </summary>
    public class PlacesBar : SearchBar
    {
        public static readonly BindableProperty ApiKeyProperty = BindableProperty.Create(nameof(ApiKey), typeof(string), typeof(PlacesBar), default(string));
        public static readonly BindableProperty MinimumSearchTextProperty = BindableProperty.Create(nameof(MinimumSearchText), typeof(int), typeof(PlacesBar), 2);

        public PlacesBar()
        {
            TextChanged += OnTextChanged;
        }

        public string ApiKey
        {
            get => (string)GetValue(ApiKeyProperty);
            set => SetValue(ApiKeyProperty, value);
        }

        /// <summary>Texts shorter than this start no lookup.</summary>
        public int MinimumSearchText
        {
            get => (int)GetValue(MinimumSearchTextProperty);
            set => SetValue(MinimumSearchTextProperty, value);
        }

        /// <summary>Place descriptions to match against; empty unless the host fills it.</summary>
        public IList<string> LocalPlaces { get; } = new List<string>();

        /// <summary>Raised with the predictions for the text after each lookup.</summary>
        public event EventHandler<AutoCompleteResult> PlacesRetrieved;

        void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var text = e.NewTextValue ?? string.Empty;
            if (text.Trim().Length < MinimumSearchText)
                return;

            var matches = LocalPlaces
                .Where(p => p != null && p.IndexOf(text.Trim(), StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(p => new AutoCompletePrediction { Description = p, Place_ID = p })
                .ToList();
            var result = new AutoCompleteResult
            {
                Status = matches.Count > 0 ? "OK" : "ZERO_RESULTS",
                AutoCompletePlaces = matches
            };
            PlacesRetrieved?.Invoke(this, result);
        }
    }
}
