// Stands in for dotMorten.Xamarin.Forms.AutoSuggestBox (dotMorten.Xamarin.Forms.AutoSuggestBox package).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace dotMorten.Xamarin.Forms
{
    /// <summary>
    /// A text box that offers a list of suggestions. Nothing is drawn: <see cref="TypeText"/>,
    /// <see cref="ChooseSuggestion"/> and <see cref="SubmitQuery"/> do what the keyboard and a finger do.
    /// </summary>
    public class AutoSuggestBox : View
    {
        AutoSuggestionBoxTextChangeReason pendingReason = AutoSuggestionBoxTextChangeReason.ProgrammaticChange;

        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(AutoSuggestBox), string.Empty, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((AutoSuggestBox)b).OnTextChanged());

        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(AutoSuggestBox), Color.Default);
        public static readonly BindableProperty PlaceholderTextProperty = BindableProperty.Create(nameof(PlaceholderText), typeof(string), typeof(AutoSuggestBox), string.Empty);
        public static readonly BindableProperty PlaceholderTextColorProperty = BindableProperty.Create(nameof(PlaceholderTextColor), typeof(Color), typeof(AutoSuggestBox), Color.Default);
        public static readonly BindableProperty TextMemberPathProperty = BindableProperty.Create(nameof(TextMemberPath), typeof(string), typeof(AutoSuggestBox), string.Empty);
        public static readonly BindableProperty DisplayMemberPathProperty = BindableProperty.Create(nameof(DisplayMemberPath), typeof(string), typeof(AutoSuggestBox), string.Empty);
        public static readonly BindableProperty IsSuggestionListOpenProperty = BindableProperty.Create(nameof(IsSuggestionListOpen), typeof(bool), typeof(AutoSuggestBox), false);
        public static readonly BindableProperty UpdateTextOnSelectProperty = BindableProperty.Create(nameof(UpdateTextOnSelect), typeof(bool), typeof(AutoSuggestBox), true);

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(AutoSuggestBox), default(IList),
            propertyChanged: (b, o, n) => ((AutoSuggestBox)b).OnItemsSourceChanged());

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public string PlaceholderText
        {
            get => (string)GetValue(PlaceholderTextProperty);
            set => SetValue(PlaceholderTextProperty, value);
        }

        public Color PlaceholderTextColor
        {
            get => (Color)GetValue(PlaceholderTextColorProperty);
            set => SetValue(PlaceholderTextColorProperty, value);
        }

        /// <summary>The property of a suggestion whose value becomes the text when it is chosen.</summary>
        public string TextMemberPath
        {
            get => (string)GetValue(TextMemberPathProperty);
            set => SetValue(TextMemberPathProperty, value);
        }

        /// <summary>The property of a suggestion shown in the list.</summary>
        public string DisplayMemberPath
        {
            get => (string)GetValue(DisplayMemberPathProperty);
            set => SetValue(DisplayMemberPathProperty, value);
        }

        public bool IsSuggestionListOpen
        {
            get => (bool)GetValue(IsSuggestionListOpenProperty);
            set => SetValue(IsSuggestionListOpenProperty, value);
        }

        public bool UpdateTextOnSelect
        {
            get => (bool)GetValue(UpdateTextOnSelectProperty);
            set => SetValue(UpdateTextOnSelectProperty, value);
        }

        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public event TypedEventHandler<AutoSuggestBox, AutoSuggestBoxTextChangedEventArgs> TextChanged;
        public event TypedEventHandler<AutoSuggestBox, AutoSuggestBoxQuerySubmittedEventArgs> QuerySubmitted;
        public event TypedEventHandler<AutoSuggestBox, AutoSuggestBoxSuggestionChosenEventArgs> SuggestionChosen;

        /// <summary>Sets the text as if the user typed it: TextChanged reports UserInput.</summary>
        public void TypeText(string text)
        {
            SetText(text ?? string.Empty, AutoSuggestionBoxTextChangeReason.UserInput);
        }

        /// <summary>Submits the current text as a free-text query (the keyboard's search key).</summary>
        public void SubmitQuery()
        {
            IsSuggestionListOpen = false;
            QuerySubmitted?.Invoke(this, new AutoSuggestBoxQuerySubmittedEventArgs(Text, null));
        }

        /// <summary>
        /// Picks a suggestion as a tap in the list does: raises SuggestionChosen, puts the suggestion's
        /// text in the box when UpdateTextOnSelect is set, closes the list and submits it as the query.
        /// </summary>
        public void ChooseSuggestion(object item)
        {
            SuggestionChosen?.Invoke(this, new AutoSuggestBoxSuggestionChosenEventArgs(item));
            if (UpdateTextOnSelect)
                SetText(GetItemText(item, TextMemberPath), AutoSuggestionBoxTextChangeReason.SuggestionChosen);
            IsSuggestionListOpen = false;
            QuerySubmitted?.Invoke(this, new AutoSuggestBoxQuerySubmittedEventArgs(Text, item));
        }

        /// <summary>The text a suggestion shows in the list (DisplayMemberPath, else ToString).</summary>
        public string GetSuggestionDisplayText(object item) => GetItemText(item, DisplayMemberPath);

        void SetText(string text, AutoSuggestionBoxTextChangeReason reason)
        {
            pendingReason = reason;
            try
            {
                Text = text;
            }
            finally
            {
                pendingReason = AutoSuggestionBoxTextChangeReason.ProgrammaticChange;
            }
        }

        void OnTextChanged()
        {
            TextChanged?.Invoke(this, new AutoSuggestBoxTextChangedEventArgs(pendingReason));
        }

        void OnItemsSourceChanged()
        {
            IsSuggestionListOpen = ItemsSource != null && ItemsSource.Count > 0 && !string.IsNullOrEmpty(Text);
        }

        static string GetItemText(object item, string memberPath)
        {
            if (item == null)
                return string.Empty;
            if (!string.IsNullOrEmpty(memberPath))
            {
                var property = item.GetType().GetRuntimeProperties().FirstOrDefault(p => p.Name == memberPath && p.GetMethod != null && p.GetIndexParameters().Length == 0);
                if (property != null)
                    return property.GetValue(item)?.ToString() ?? string.Empty;
            }
            return item.ToString();
        }
    }
}
