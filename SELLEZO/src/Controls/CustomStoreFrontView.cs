/*
 * A view with no drawing of its own that holds store-front data for a listener: a markup source
 * string, a list of clipped item strings, and two commands. Changes to SFMLSource and ClippedItems
 * are passed on as events that carry the old and new values, so a listener can react without
 * watching the bindable properties directly. No code in this class executes Selected or
 * LongPressed; they are only stored for a listener to invoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using SELLEZO.Helpers;
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    public class CustomStoreFrontView : View
    {
        /// <summary>
        /// TwoWay by default, so a listener that writes the value back also updates the bound
        /// source.
        /// </summary>
        public static readonly BindableProperty SFMLSourceProperty = BindableProperty.Create(
         propertyName: "SFMLSource",
           returnType: typeof(string),
          declaringType: typeof(CustomStoreFrontView),
           defaultValue: default(string),
           defaultBindingMode: BindingMode.TwoWay,
           propertyChanged: SFMLSourcePropertyChanged);
        public string SFMLSource
        {
            get { return (string)GetValue(SFMLSourceProperty); }
            set { SetValue(SFMLSourceProperty, value); }
        }
        public event EventHandler<TextChangedEventArgs> SFMLSourceChaged;
        protected virtual void OnSFMLSourceChanged(TextChangedEventArgs e)
        {
            if (SFMLSourceChaged != null)
            {
                SFMLSourceChaged(this, e);
            }
        }
        /// <summary>
        /// Turns both values into strings, keeping null as null, and raises SFMLSourceChaged
        /// through the virtual OnSFMLSourceChanged so a subclass can intercept it.
        /// </summary>
        static void SFMLSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var storeFrontView = (CustomStoreFrontView)bindable;
            if (storeFrontView != null)
            {
                storeFrontView.OnSFMLSourceChanged(new TextChangedEventArgs((oldValue != null) ? oldValue.ToString() : null, (newValue != null) ? newValue.ToString() : null));
            }
        }
        /// <summary>
        /// Fires only when a different list is assigned; adding to or removing from the current
        /// list in place raises no change, since the list object stays the same.
        /// </summary>
        public static readonly BindableProperty ClippedItemsProperty = BindableProperty.Create(
         propertyName: "ClippedItems",
           returnType: typeof(List<string>),
          declaringType: typeof(CustomStoreFrontView),
           defaultValue: default(List<string>),
           defaultBindingMode: BindingMode.TwoWay,
           propertyChanged: ClippedItemsPropertyChanged);
        public List<string> ClippedItems
        {
            get { return (List<string>)GetValue(ClippedItemsProperty); }
            set { SetValue(ClippedItemsProperty, value); }
        }
        /// <summary>
        /// Declared with EventArgs while the raised value is a ListChangedEventArgs, so handlers
        /// need a cast to reach the old and new lists.
        /// </summary>
        public event EventHandler<EventArgs> ClippedItemsChanged;
        protected virtual void OnClippedItemsChanged(ListChangedEventArgs e)
        {
            ClippedItemsChanged?.Invoke(this, e);
        }
        /// <summary>
        /// Casts both values to List&lt;string&gt;; null stays null, so on the first assignment the
        /// args can carry a null old list.
        /// </summary>
        static void ClippedItemsPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var storeFrontView = (CustomStoreFrontView)bindable;
            storeFrontView.OnClippedItemsChanged(new ListChangedEventArgs((List<string>)oldValue, (List<string>)newValue));
        }
        public static readonly BindableProperty SelectedProperty = BindableProperty.Create(
         propertyName: nameof(Selected),
           returnType: typeof(ICommand),
          declaringType: typeof(CustomStoreFrontView),
           defaultValue: null,
           defaultBindingMode: BindingMode.TwoWay);
        public ICommand Selected
        {
            get => (ICommand)GetValue(SelectedProperty);
            set => SetValue(SelectedProperty, value);
        }
        public static readonly BindableProperty LongPressedProperty = BindableProperty.Create(
         propertyName: nameof(LongPressed),
           returnType: typeof(ICommand),
          declaringType: typeof(CustomStoreFrontView),
           defaultValue: null,
           defaultBindingMode: BindingMode.TwoWay);
        public ICommand LongPressed
        {
            get => (ICommand)GetValue(LongPressedProperty);
            set => SetValue(LongPressedProperty, value);
        }
    }
}
