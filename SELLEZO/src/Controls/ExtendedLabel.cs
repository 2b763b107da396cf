/*
 * Rebuilds the label's FormattedText from TextToFormat, drawing the part of each word that matches
 * MatchTerm in BoldFontFamily. OnPropertyChanged redoes the whole build when TextToFormat,
 * MatchTerm or BoldFontFamily changes. FormatText makes each span and adds the space between
 * words. Matching works on lowercased copies, so case is ignored, but words that get split are
 * rebuilt from those lowercased pieces.
 */
using Xamarin.Forms;
using System.Runtime.CompilerServices;
using SELLEZO.Helpers;

namespace SELLEZO.Controls
{
    public class ExtendedLabel : Label
    {
        public static readonly BindableProperty TextToFormatProperty = BindableProperty.Create(nameof(TextToFormat), typeof(string), typeof(ExtendedLabel), string.Empty, BindingMode.TwoWay);
        public string TextToFormat
        {
            get => (string)GetValue(TextToFormatProperty);
            set => SetValue(TextToFormatProperty, value);
        }

        public static readonly BindableProperty MatchTermProperty = BindableProperty.Create(nameof(MatchTerm), typeof(string), typeof(ExtendedLabel), string.Empty, BindingMode.TwoWay);
        public string MatchTerm
        {
            get => (string)GetValue(MatchTermProperty);
            set => SetValue(MatchTermProperty, value);
        }

        public static readonly BindableProperty BoldFontFamilyProperty =
            BindableProperty.Create(nameof(BoldFontFamily), typeof(string), typeof(ExtendedLabel), "Asap-Bold", BindingMode.TwoWay);
        public string BoldFontFamily
        {
            get => (string)GetValue(BoldFontFamilyProperty);
            set => SetValue(BoldFontFamilyProperty, value);
        }

        /// <summary>
        /// Size for every span made by FormatText; changing it alone does not rebuild the text.
        /// </summary>
        public static readonly BindableProperty CustomFontSizeProperty =
            BindableProperty.Create(nameof(CustomFontSize), typeof(int), typeof(ExtendedLabel), 14, BindingMode.TwoWay);
        public int CustomFontSize
        {
            get => (int)GetValue(CustomFontSizeProperty);
            set => SetValue(CustomFontSizeProperty, value);
        }



        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // CustomFontSize and the label's own font family are read during the build but are not
            // in this check, so changing them keeps the old spans until one of these three
            // properties changes.
            if (propertyName == nameof(TextToFormat) || propertyName == nameof(MatchTerm) || propertyName == nameof(BoldFontFamily))
            {
                var formattedString = new FormattedString();


                // Trimmed and lowercased so that a term such as " Car " matches "car" inside the
                // lowercased words.
                string termToMatch = string.IsNullOrWhiteSpace(MatchTerm) ? string.Empty : MatchTerm.Trim().ToLower();

                // With no usable term, blank text, or no match anywhere, the whole text becomes
                // one regular span.
                if (string.IsNullOrWhiteSpace(termToMatch)
                    || string.IsNullOrWhiteSpace(TextToFormat)
                    || !TextToFormat.ToLower().Contains(termToMatch))
                {
                    formattedString.Spans.Add(FormatText(formattedString, TextToFormat, false));
                }
                else
                {
                    // Splits on single spaces. FormatText puts one space back before each later
                    // word, so an empty entry from a double space still yields a single-space
                    // span.
                    var wordsInText = TextToFormat.Split(' ');
                    foreach (var word in wordsInText)
                    {
                        var temp = word.ToLower();

                        // A whole-word match keeps the word's original casing.
                        if (string.Equals(termToMatch, temp))
                        {
                            formattedString.Spans.Add(FormatText(formattedString, word, true));
                        }
                        else if(temp.Contains(termToMatch)
                            && termToMatch.Length > 2)
                        {
                            // Partial matches need a term of at least three characters; shorter
                            // terms only make whole words bold. Only the first two pieces of the
                            // split are used.
                            var tempArr = temp.Split(termToMatch);

                            // Example: with term "car", "Carpet" lowercases to "carpet" and splits
                            // into "" and "pet", giving a bold span of the term through
                            // ToTitleCase, then "pet" joined with no space.
                            if(temp.StartsWith(termToMatch))
                            {
                                formattedString.Spans.Add(FormatText(formattedString, StringExtensions.ToTitleCase(termToMatch), true));
                                formattedString.Spans.Add(FormatText(formattedString, tempArr[1], false, false));
                            }
                            else if(temp.EndsWith(termToMatch))
                            {
                                // Example: "Oscar" gives the pieces "os" and "". The first piece,
                                // passed through ToTitleCase, becomes a regular span, and the bold
                                // term follows it with no space.
                                formattedString.Spans.Add(FormatText(formattedString, StringExtensions.ToTitleCase(tempArr[0]), false));
                                formattedString.Spans.Add(FormatText(formattedString, termToMatch, true, false));
                            }
                            else
                            {
                                // Term inside the word: "scary" gives "s" and "y". A one-letter
                                // head is upper-cased and a longer head goes through ToTitleCase;
                                // then bold "car" and "y" follow with no spaces.
                                formattedString.Spans.Add(FormatText(formattedString, tempArr[0].Length > 1 ? StringExtensions.ToTitleCase(tempArr[0]) : tempArr[0].ToUpper(), false));
                                formattedString.Spans.Add(FormatText(formattedString, termToMatch, true, false));
                                if (tempArr.Length > 1)
                                {
                                    formattedString.Spans.Add(FormatText(formattedString, tempArr[1], false, false));
                                }
                            }
                        }
                        else
                        {
                            // Words without the term keep their original text.
                            formattedString.Spans.Add(FormatText(formattedString, word, false));
                        }
                    }
                }
                
                // Assigning FormattedText calls this method with a name outside the check above,
                // so the build does not repeat.
                base.FormattedText = formattedString;
            }

        }

        /// <summary>
        /// A leading space is added only when formattedString already holds spans and spaceRequired
        /// is true. Pieces of a split word pass false so they join their neighbour.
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
    }
}
