/*
 * Defines a bindable category entry. Setting Title or IsSelected stores the value and then raises
 * a change notification through ObservableObject. There is no equality check, so every assignment
 * notifies, even an unchanged one.
 */
using SELLEZO.Helpers;

namespace SELLEZO.Models
{
    public class Category : ObservableObject
    {
        private string _title;
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                NotifyPropertyChanged(nameof(Title));
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyPropertyChanged(nameof(IsSelected));
            }
        }
    }
}
