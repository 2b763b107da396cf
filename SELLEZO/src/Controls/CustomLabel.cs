/*
 * Builds the label's FormattedText from two text parts with an optional tappable link span between
 * them. GetSpan cuts each part wherever MatchTerm occurs and makes every occurrence bold; the
 * results are cached in FirstList and SecondList. OnPropertyChanged rebuilds only the cached list
 * or link span whose inputs changed. It then calls SetSpan, which joins the cached pieces in the
 * order first part, link, second part. The link span is built only after TextToLink, TextToLinkUrl
 * and ClickedCommand have all been set to non-empty values.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;
using SELLEZO.Constants;
using static SELLEZO.Constants.Themes;

namespace SELLEZO.Controls
{
    public class CustomLabel : Label
    {
        /// <summary>
        /// First text part, split on MatchTerm into FirstList and shown before the link span.
        /// </summary>
        public static readonly BindableProperty TextToFormatProperty = BindableProperty.Create(nameof(TextToFormat), typeof(string), typeof(ExtendedLabel), string.Empty, BindingMode.TwoWay);
        public string TextToFormat
        {
            get => (string)GetValue(TextToFormatProperty);
            set => SetValue(TextToFormatProperty, value);
        }

        /// <summary>
        /// Second text part, placed after the link span; it is not displayed while no link span
        /// exists.
        /// </summary>
        public static readonly BindableProperty TextToAfterLinkProperty = BindableProperty.Create(nameof(TextToAfterLink), typeof(string), typeof(ExtendedLabel), string.Empty, BindingMode.TwoWay);
        public string TextToAfterLink
        {
            get => (string)GetValue(TextToAfterLinkProperty);
            set => SetValue(TextToAfterLinkProperty, value);
        }

        /// <summary>
        /// Visible text of the link span; the link is built only when this, TextToLinkUrl and
        /// ClickedCommand are all set.
        /// </summary>
        public static readonly BindableProperty TextToLinkProperty = BindableProperty.Create(nameof(TextToLink), typeof(string), typeof(ExtendedLabel), string.Empty, BindingMode.TwoWay);
        public string TextToLink
        {
            get => (string)GetValue(TextToLinkProperty);
            set => SetValue(TextToLinkProperty, value);
        }

        /// <summary>
        /// Passed as the command parameter when the link span is tapped.
        /// </summary>
        public static readonly BindableProperty TextToLinkUrlProperty = BindableProperty.Create(nameof(TextToLinkUrl), typeof(string), typeof(ExtendedLabel), string.Empty, BindingMode.TwoWay);
        public string TextToLinkUrl
        {
            get => (string)GetValue(TextToLinkUrlProperty);
            set => SetValue(TextToLinkUrlProperty, value);
        }

        /// <summary>
        /// Command run when the link span is tapped, with TextToLinkUrl as its parameter.
        /// </summary>
        public static readonly BindableProperty ClickedCommandProperty =
            BindableProperty.Create(nameof(ClickedCommand), typeof(ICommand), typeof(ExtendedLabel), null);

        public ICommand ClickedCommand
        {
            get => (ICommand)GetValue(ClickedCommandProperty);
            set => SetValue(ClickedCommandProperty, value);
        }

        /// <summary>
        /// Substring to make bold in both text parts; the match is case-sensitive because GetSpan
        /// splits with String.Split.
        /// </summary>
        public static readonly BindableProperty MatchTermProperty = BindableProperty.Create(nameof(MatchTerm), typeof(string), typeof(ExtendedLabel), string.Empty, BindingMode.TwoWay);
        public string MatchTerm
        {
            get => (string)GetValue(MatchTermProperty);
            set => SetValue(MatchTermProperty, value);
        }

        /// <summary>
        /// BoldFontFamily and CustomFontSize are read only by FormatText; the spans from GetSpan
        /// and the link span use the label's FontSize instead.
        /// </summary>
        public static readonly BindableProperty BoldFontFamilyProperty =
            BindableProperty.Create(nameof(BoldFontFamily), typeof(string), typeof(ExtendedLabel), "Asap-Bold", BindingMode.TwoWay);
        public string BoldFontFamily
        {
            get => (string)GetValue(BoldFontFamilyProperty);
            set => SetValue(BoldFontFamilyProperty, value);
        }

        public static readonly BindableProperty CustomFontSizeProperty =
            BindableProperty.Create(nameof(CustomFontSize), typeof(int), typeof(ExtendedLabel), 14, BindingMode.TwoWay);
        public int CustomFontSize
        {
            get => (int)GetValue(CustomFontSizeProperty);
            set => SetValue(CustomFontSizeProperty, value);
        }

        /// <summary>
        /// Cached link span; null until the three link inputs are all set, and left as it is when a
        /// later change empties one of them.
        /// </summary>
        Span LinkSpan;
        /// <summary>
        /// Cached spans for TextToFormat and TextToAfterLink; when only one list is replaced,
        /// SetSpan reuses the other list's existing span objects.
        /// </summary>
        List<Span> FirstList = new List<Span>();
        List<Span> SecondList = new List<Span>();

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            FormattedString formattedString = new FormattedString();


            // Setting FormattedText in SetSpan calls this method again with its own name, which
            // matches no case here, so the rebuild does not recurse.
            switch (propertyName)
            {
                // MatchTerm affects both parts, so both lists are rebuilt before a single SetSpan
                // call.
                case nameof(MatchTerm):
                    FirstList = GetSpan(TextToFormat, MatchTerm);
                    SecondList = GetSpan(TextToAfterLink, MatchTerm);
                    SetSpan();
                    break;

                case nameof(TextToFormat):
                    FirstList = GetSpan(TextToFormat, MatchTerm);
                    SetSpan();
                    break;

                case nameof(TextToAfterLink):
                    SecondList = GetSpan(TextToAfterLink, MatchTerm);
                    SetSpan();
                    break;

                case nameof(TextToLink):
                case nameof(ClickedCommand):
                case nameof(TextToLinkUrl):
                    // If any link input is missing, the old LinkSpan stays, so emptying a link
                    // input does not remove a link that is already shown.
                    if (!string.IsNullOrEmpty(TextToLink)
                        && !string.IsNullOrEmpty(TextToLinkUrl)
                        && ClickedCommand != null)
                    {
                        // Removes the tap handler from the span being replaced so that it no
                        // longer runs the command.
                        LinkSpan?.GestureRecognizers?.Clear();
                        // FontSize is copied here; later changes to the label's FontSize do not
                        // reach this span until a link input changes again.
                        LinkSpan = new Span
                        {
                            Text = TextToLink,
                            FontSize = FontSize,
                            FontAttributes = FontAttributes.Bold,
                            TextColor = Color.FromHex(ElveMex.MainHeaderTextColor)
                        };

                        LinkSpan.GestureRecognizers.Add(new TapGestureRecognizer
                        {
                            Command = ClickedCommand,
                            CommandParameter = TextToLinkUrl
                        });
                    }
                    // Runs even when no link was built, so the display follows the current lists.
                    SetSpan();
                    break;
            }
        }

        /// <summary>
        /// Returns a span for one word in the chosen font family. A space goes before the word only
        /// when formattedString already has spans and spaceRequired is true: with no spans the text
        /// is "word", otherwise " word".
        /// </summary>
        private Span FormatText(FormattedString formattedString, string word, bool isBold, bool spaceRequired = true)
        {
            return new Span
            {
                Text = formattedString.Spans.Count > 0 & spaceRequired
                   ? $" {word}"
                   : word,
                ForegroundColor = TextColor,
                FontSize = CustomFontSize,
                FontFamily = isBold ? BoldFontFamily : FontFamily
            };
        }

        /// <summary>
        /// Splits TextToChange on every occurrence of MatchingText and puts a bold MatchingText
        /// span between each pair of pieces. Example: "red car red" with "red" gives the sections
        /// "", " car " and "", so the spans are "", bold "red", " car ", bold "red", "". Null or
        /// empty text returns an empty list.
        /// </summary>
        protected List<Span> GetSpan(string TextToChange, string MatchingText)
        {
            var ReturnSpans = new List<Span>();
            if (!string.IsNullOrEmpty(TextToChange))
            {
                // A null term becomes empty so that StartsWith, EndsWith and Split receive a
                // non-null argument.
                MatchingText = MatchingText ?? string.Empty;
                bool StartsWith = TextToChange.StartsWith(MatchingText);
                bool EndsWith = TextToChange.EndsWith(MatchingText);
                string[] Sections = TextToChange.Split(MatchingText);

                int arrayPosition = 0;
                foreach (string section in Sections)
                {
                    // Every section after the first was preceded by exactly one match, so the bold
                    // term goes before it.
                    if (arrayPosition != 0)
                    {
                        ReturnSpans.Add(new Span
                        {
                            Text = MatchingText,
                            FontSize = FontSize,
                            FontAttributes = FontAttributes.Bold,


                        });
                    }
                    // Empty sections, from a match at the start, at the end or twice in a row,
                    // still produce an empty span.
                    ReturnSpans.Add(new Span
                    {
                        Text = section,
                        FontSize = FontSize,
                    });
                    arrayPosition++;

                }

            }
            return ReturnSpans;
        }

        /// <summary>
        /// Without a link only FirstList is shown and SecondList is ignored; an empty FirstList
        /// clears FormattedText. With a link, both lists must be non-empty. If either is empty,
        /// FormattedText keeps its previous value.
        /// </summary>
        private void SetSpan()
        {
            if (LinkSpan == null)
            {
                if (FirstList.Count > 0)
                {
                    FormattedString formatted = new FormattedString();

                    FirstList.ForEach(delegate (Span s)
                    {
                        formatted.Spans.Add(s);
                    });


                    FormattedText = formatted;
                }
                else
                {
                    FormattedText = null;
                }
            }
            else
            {
                if (FirstList.Count > 0
                            && SecondList.Count > 0)
                {
                    FormattedString formatted = new FormattedString();

                    FirstList.ForEach(delegate (Span s)
                    {
                        formatted.Spans.Add(s);
                    });
                    // The link span sits between the two parts with no added space; any spacing
                    // must come from the text parts themselves.
                    formatted.Spans.Add(LinkSpan);

                    SecondList.ForEach(delegate (Span s)
                    {
                        formatted.Spans.Add(s);
                    });


                    FormattedText = formatted;
                }
            }
        }
    }
}
