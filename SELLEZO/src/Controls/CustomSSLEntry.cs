/*
 * Entry control with two two-way bindable properties, a cursor colour and a search-entry flag. It
 * also declares its own Completed event, which fires only when InvokeCompleted is called.
 */
using System;
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    public class CustomSSLEntry : ExtendedEntry
    {
        public static BindableProperty CursorColorProperty = BindableProperty.Create(nameof(CursorColor), typeof(Color), typeof(CustomSSLEntry), Color.FromHex("#3C3C3B"), BindingMode.TwoWay);

        public Color CursorColor
        {
            get { return (Color)GetValue(CursorColorProperty); }
            set { SetValue(CursorColorProperty, value); }
        }

        /// <summary>
        /// Defaults to false, so an entry is an ordinary field unless a binding or caller sets the
        /// flag.
        /// </summary>
        public static BindableProperty IsSearchEntryProperty = BindableProperty.Create(nameof(IsSearchEntry), typeof(bool), typeof(CustomSSLEntry), false, BindingMode.TwoWay);

        public bool IsSearchEntry
        {
            get { return (bool)GetValue(IsSearchEntryProperty); }
            set { SetValue(IsSearchEntryProperty, value); }
        }

        public event EventHandler Completed;
        /// <summary>
        /// Lets code outside the class raise Completed, since the event itself can only be invoked
        /// from inside.
        /// </summary>
        public void InvokeCompleted()
        {
            // With no subscribers the null-conditional call does nothing, and handlers get null
            // event args.
            Completed?.Invoke(this, null);
        }
    }
}
