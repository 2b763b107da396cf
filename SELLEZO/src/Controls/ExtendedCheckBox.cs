using System;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    /// <summary>
    /// A CheckBox that raises IsCheckedChanged, with the new state as the TappedEventArgs
    /// parameter, whenever IsChecked changes for the item it shows: a tap or a change of the bound
    /// value. The value a new BindingContext brings in raises nothing.
    /// </summary>
    public class ExtendedCheckBox : CheckBox
    {
        public event EventHandler<TappedEventArgs> IsCheckedChanged;

        /// <summary>
        /// The BindingContext whose value is in place; bindings apply a new context's value before
        /// OnBindingContextChanged runs, so that change still sees the old context here.
        /// </summary>
        object shownContext;

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            shownContext = BindingContext;
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == IsCheckedProperty.PropertyName && ReferenceEquals(shownContext, BindingContext))
            {
                IsCheckedChanged?.Invoke(this, new TappedEventArgs(IsChecked));
            }
        }
    }
}
