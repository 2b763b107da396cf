using Xamarin.Forms;

namespace SELLEZO.Controls
{
    /// <summary>
    /// A ListView that tells whether it is scrolled to its start or end and which way it was last
    /// scrolled; the platform renderer keeps these current.
    /// </summary>
    public class ExtendedListView : ListView
    {
        public static readonly BindableProperty IsStartofListProperty = BindableProperty.Create(nameof(IsStartofList), typeof(bool), typeof(ExtendedListView), false);
        public bool IsStartofList
        {
            get => (bool)GetValue(IsStartofListProperty);
            set => SetValue(IsStartofListProperty, value);
        }

        public static readonly BindableProperty IsEndofListProperty = BindableProperty.Create(nameof(IsEndofList), typeof(bool), typeof(ExtendedListView), false);
        public bool IsEndofList
        {
            get => (bool)GetValue(IsEndofListProperty);
            set => SetValue(IsEndofListProperty, value);
        }

        public static readonly BindableProperty ScrollDirectionProperty = BindableProperty.Create(nameof(ScrollDirection), typeof(string), typeof(ExtendedListView), "None");
        public string ScrollDirection
        {
            get => (string)GetValue(ScrollDirectionProperty);
            set => SetValue(ScrollDirectionProperty, value);
        }
    }
}
