// Stands in for PanCardView.Controls.IndicatorsControl (PanCardView package).
using Xamarin.Forms;

namespace PanCardView.Controls
{
    /// <summary>Dots for a cards view: one per item, the selected one marked. Nothing is drawn.</summary>
    public class IndicatorsControl : ContentView
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(IndicatorsControl), -1);
        public static readonly BindableProperty ItemsCountProperty = BindableProperty.Create(nameof(ItemsCount), typeof(int), typeof(IndicatorsControl), 0);

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public int ItemsCount
        {
            get => (int)GetValue(ItemsCountProperty);
            set => SetValue(ItemsCountProperty, value);
        }
    }
}
