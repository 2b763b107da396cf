// Stands in for the event types of dotMorten.Xamarin.Forms.AutoSuggestBox (dotMorten.Xamarin.Forms.AutoSuggestBox package).
using System;

namespace dotMorten.Xamarin.Forms
{
    /// <summary>An event handler whose sender is typed.</summary>
    public delegate void TypedEventHandler<TSender, TArgs>(TSender sender, TArgs args);

    /// <summary>Why the text of an <see cref="AutoSuggestBox"/> changed.</summary>
    public enum AutoSuggestionBoxTextChangeReason
    {
        UserInput,
        ProgrammaticChange,
        SuggestionChosen
    }

    public sealed class AutoSuggestBoxTextChangedEventArgs : EventArgs
    {
        public AutoSuggestBoxTextChangedEventArgs(AutoSuggestionBoxTextChangeReason reason)
        {
            Reason = reason;
        }

        public AutoSuggestionBoxTextChangeReason Reason { get; }
    }

    public sealed class AutoSuggestBoxQuerySubmittedEventArgs : EventArgs
    {
        public AutoSuggestBoxQuerySubmittedEventArgs(string queryText, object chosenSuggestion)
        {
            QueryText = queryText;
            ChosenSuggestion = chosenSuggestion;
        }

        public string QueryText { get; }

        /// <summary>The suggestion picked from the list, or null when free text was submitted.</summary>
        public object ChosenSuggestion { get; }
    }

    public sealed class AutoSuggestBoxSuggestionChosenEventArgs : EventArgs
    {
        public AutoSuggestBoxSuggestionChosenEventArgs(object selectedItem)
        {
            SelectedItem = selectedItem;
        }

        public object SelectedItem { get; }
    }
}
