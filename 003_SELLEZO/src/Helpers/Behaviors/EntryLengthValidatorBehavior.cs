using Xamarin.Forms;

namespace SELLEZO.Helpers.Behaviors
{
    public partial class EntryLengthValidatorBehavior : Behavior<Entry>
    {
        public int MaxLength { get; set; }

        /// <summary>
        /// Unhooks the text handler so the entry no longer holds a reference to this behavior.
        /// </summary>
        protected override void OnDetachingFrom(Entry bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.TextChanged -= OnEntryTextChanged;
        }
    }
}
