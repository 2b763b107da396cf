using Xamarin.Forms;

namespace SELLEZO.Controls
{
    /// <summary>
    /// A ListView that tells whether it is scrolled to its start or end and which way it was last
    /// scrolled ("None", "Towards end", "Towards start"); the platform renderer keeps these current.
    /// </summary>
    public class LazyLoadingListView : ListView
    {
        public static readonly BindableProperty AtStartOfListProperty = BindableProperty.Create(nameof(AtStartOfList), typeof(bool), typeof(LazyLoadingListView), false);
        public bool AtStartOfList
        {
            get => (bool)GetValue(AtStartOfListProperty);
            set => SetValue(AtStartOfListProperty, value);
        }

        public static readonly BindableProperty AtEndOfListProperty = BindableProperty.Create(nameof(AtEndOfList), typeof(bool), typeof(LazyLoadingListView), false);
        public bool AtEndOfList
        {
            get => (bool)GetValue(AtEndOfListProperty);
            set => SetValue(AtEndOfListProperty, value);
        }

        public static readonly BindableProperty LastScrollDirectionProperty = BindableProperty.Create(nameof(LastScrollDirection), typeof(string), typeof(LazyLoadingListView), "None");
        public string LastScrollDirection
        {
            get => (string)GetValue(LastScrollDirectionProperty);
            set => SetValue(LastScrollDirectionProperty, value);
        }
    }
}
