/*
 * Turns a markup string in TextToFormat into the label's FormattedText. Each time that property
 * changes, GetSpan splits the string into plain and tagged runs and builds one Span per run, and
 * SetSpan wraps those spans in a new FormattedString. Only the <i>, <b> and <ib> tags change
 * styling, giving italic, bold, or bold italic, and the spans take the label's FontSize. The span
 * list is held in a field between the two calls, so GetSpan must run before SetSpan.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using static Xamarin.Forms.TextDecorations;

namespace SELLEZO.Controls
{
    public class CustomAttributedLabel : Label
    {

        /// <summary>
        /// Default is an empty string, which gives an empty span list and so a null FormattedText.
        /// </summary>
        public static readonly BindableProperty TextToFormatProperty = BindableProperty.Create(
      nameof(TextToFormat),
      typeof(string),
      typeof(ExtendedLabel),
      string.Empty);

        public string TextToFormat
        {
            get => (string)GetValue(TextToFormatProperty);
            set => SetValue(TextToFormatProperty, value);
        }

        /// <summary>
        /// Read only by FormatText, which puts it on spans marked bold; spans from GetSpan use
        /// FontAttributes instead.
        /// </summary>
        public static readonly BindableProperty BoldFontFamilyProperty = BindableProperty.Create(
     nameof(BoldFontFamily),
     typeof(string),
     typeof(ExtendedLabel),
     "Asap-Bold");

        public string BoldFontFamily
        {
            get => (string)GetValue(BoldFontFamilyProperty);
            set => SetValue(BoldFontFamilyProperty, value);
        }


        /// <summary>
        /// Also read only by FormatText; GetSpan sizes its spans from the inherited FontSize
        /// instead.
        /// </summary>
        public static readonly BindableProperty CustomFontSizeProperty = BindableProperty.Create(
   nameof(CustomFontSize),
   typeof(int),
   typeof(ExtendedLabel),
   14);

        public int CustomFontSize
        {
            get => (int)GetValue(CustomFontSizeProperty);
            set => SetValue(CustomFontSizeProperty, value);
        }

        private List<Span> FirstList = new List<Span>();
        private List<Span> SecondList = new List<Span>();

        /// <summary>
        /// Rebuilds the spans only when the changed property is TextToFormat, so later changes to
        /// FontSize or TextColor leave the current spans as they are until the text is set again.
        /// </summary>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            FormattedString formattedString = new FormattedString();
            if (propertyName == "TextToFormat")
            {
                FirstList = GetSpan(TextToFormat);
                SetSpan();
            }
        }
        /// <summary>
        /// Builds a single styled span; when the string already holds spans and spaceRequired is
        /// true, a leading space separates the word, e.g. with one span present "sale" becomes "
        /// sale".
        /// </summary>
        private Span FormatText(FormattedString formattedString, string word, bool isBold, bool spaceRequired = true)
        {
            return new Span()
            {
                Text = formattedString.Spans.Count > 0 && spaceRequired ? " " + word : word,
                ForegroundColor = this.TextColor,
                FontSize = CustomFontSize,
                FontFamily = isBold ? BoldFontFamily : this.FontFamily
            };
        }

        protected List<Span> GetSpan(string TextToChange)
        {
            List<Span> Spans = new List<Span>();
            if (!string.IsNullOrEmpty(TextToChange))
            {
                // The capturing group makes Split keep each matched tagged run as its own element,
                // so "Hi <b>all</b> now" yields "Hi ", "<b>all</b>" and " now"; text that starts
                // or ends with a tag also yields empty elements there. The pattern needs an
                // opening tag, text without '<', and a closing tag, so nested tags are not matched
                // as one run.
                var partArr = Regex.Split(TextToChange, @"(<[^>]+>[^<]*</[^>]+>)");

                int i = 0;
                foreach (var partVal in partArr)
                {
                    if (partVal.StartsWith("<i>"))
                    {
                        // Strips every tag, opening and closing, leaving only the inner text.
                        Regex regex = new Regex("<[^>]*>");
                        var val = regex.Replace(partVal, "");
                        Spans.Add(new Span()
                        {
                            Text = val,
                            FontSize = this.FontSize,
                            FontAttributes = FontAttributes.Italic
                        });
                    }
                    else if (partVal.StartsWith("<b>"))
                    {
                        Regex regex = new Regex("<[^>]*>");
                        var val = regex.Replace(partVal, "");
                        Spans.Add(new Span()
                        {
                            Text = val,
                            FontSize = this.FontSize,
                            FontAttributes = FontAttributes.Bold
                        });
                    }
                    else if (partVal.StartsWith("<ib>"))
                    {
                        Regex regex = new Regex("<[^>]*>");
                        var val = regex.Replace(partVal, "");
                        Spans.Add(new Span()
                        {
                            Text = val,
                            FontSize = this.FontSize,
                            FontAttributes = FontAttributes.Bold | FontAttributes.Italic
                        });
                    }
                    else 
                    {
                        // Untagged text, empty pieces from Split, and runs with any other tag land
                        // here; other tags stay in the text as written.
                        Spans.Add(new Span()
                        {
                            Text = partVal,
                            FontSize = this.FontSize
                        });
                        i++;
                    }
                }
            }

            return Spans;
        }

        private void SetSpan()
        {
            // With null or empty text the list is empty and the previous FormattedText is cleared.
            if (FirstList.Count > 0)
            {
                var formatted = new FormattedString();
                FirstList.ForEach(s => formatted.Spans.Add(s));
                FormattedText = formatted;
            }
            else
            {
                FormattedText = null;
            }
        }
    }
}
