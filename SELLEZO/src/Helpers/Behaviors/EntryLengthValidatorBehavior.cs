/*
 * Caps an Entry's text at MaxLength characters by trimming the text again after each edit that
 * makes it too long.
 */
using Xamarin.Forms;

namespace SELLEZO.Helpers.Behaviors
{
    public partial class EntryLengthValidatorBehavior : Behavior<Entry>
    {
        public int MaxLength { get; set; }

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnEntryTextChanged;
        }

        /// <summary>
        /// Cuts the text back to MaxLength characters when an edit makes it longer.
        /// </summary>
        void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            // The null check covers an Entry with no text. Setting Text raises TextChanged again,
            // but the trimmed text is no longer over the limit, so that second call does nothing.
            // A MaxLength of 0 clears every edit, and a negative MaxLength makes Substring throw.
            if (e.NewTextValue != null && e.NewTextValue.Length > MaxLength)
            {
                ((Entry)sender).Text = e.NewTextValue.Substring(0, MaxLength);
            }
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnEntryTextChanged;
        }
    }
}
