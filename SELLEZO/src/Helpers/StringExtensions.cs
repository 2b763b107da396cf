/*
 * Recases strings for display, using a shared uppercase list of minor words and a short acronym
 * list to decide which words stay lowercase or uppercase. Each method splits on single spaces and
 * rejoins with single spaces, so runs of spaces survive as empty words. ToPascalCase does the
 * per-word recasing for the other methods.
 */
using System.Linq;
using System.Text;

namespace SELLEZO.Helpers
{
    public static class StringExtensions
    {
        /// <summary>
        /// Stored in uppercase; callers compare an uppercased word or string against it, so
        /// matching ignores case.
        /// </summary>
        static string[] minorWords = { @"ON", @"IN", @"AT", @"OFF", @"WITH", @"TO",@"AS",@"BY", @"OF", @"THE", @"A", @"OTHER", @"ANOTHER",@"AND",@"BUT",@"ALSO",@"ELSE",@"FOR",@"IF" };
        static string[] acronyms = { "USA", "US" };
        /// <summary>
        /// Uppercases the whole input first so both lists match directly. E.g. "the pride of usa"
        /// becomes "The Pride of USA": the first word is capitalized even when it is a minor word,
        /// later minor words are lowered and acronyms stay upper. A null input throws.
        /// </summary>
        public static string ToTitleCase(this string s)
        {
            string source = s.ToUpper();
            string[] words = source.Split(' ');
            // First word's first letter should always be capital
            if(acronyms.Contains(words[0]))
            {
                words[0] = words[0].ToUpper();
            }
            else
            {
                words[0] = ToPascalCase(words[0]);
            }
            for (int i = 1; i < words.Length; i++)
            {
                if (minorWords.Contains(words[i]))
                {
                    words[i] = words[i].ToLower();
                }
                else if (acronyms.Contains(words[i]))
                {
                    words[i] = words[i].ToUpper();
                }
                else
                {
                    words[i] = ToPascalCase(words[i]);
                }
            }
            return string.Join(" ", words);
        }

        /// <summary>
        /// Uppercases the first character and lowers the rest, so "hELLO" gives "Hello"; null or
        /// empty input gives an empty string.
        /// </summary>
        public static string ToPascalCase(this string s)
        {
            if (!string.IsNullOrEmpty(s))
                return s.Substring(0, 1).ToUpper() + s.Substring(1).ToLower();
            else
                return string.Empty;
        }

        /// <summary>
        /// Capitalizes every word that is not a minor word, including the first. Minor words are
        /// left exactly as given, not lowered, so "the big DOG" becomes "the Big Dog".
        /// </summary>
        public static string ToAllFirstLetterInUpper(this string str)
        {
            string[] words = str.Split(" ");

            for (int i = 0; i < words.Length; i++)
            {
                if (words[i] != "" && words[i] != " ")
                {
                    if (!minorWords.Contains(words[i].ToUpper()))
                    {
                        words[i] = ToPascalCase(words[i]);
                    }
                }
            }
            return string.Join(" ", words);

        }

        /// <summary>
        /// Capitalizes the first word and lowers the others, except that a minor word keeps its
        /// case and the word after it is capitalized and then skipped. E.g. "ice CREAM with
        /// SPRINKLES" becomes "Ice cream with Sprinkles".
        /// </summary>
        public static string ToFirstLetterAndAfterPrepositionsInUpper(this string str)
        {
            string[] words = str.Split(" ");
            words[0] = ToPascalCase(words[0]);

            for (int i = 1; i < words.Length; i++)
            {
                // look for prepositions and ignore
                if (minorWords.Contains(words[i].ToUpper()))
                {
                    if (words.Length > i + 1)
                    {
                        words[i + 1] = ToPascalCase(words[i + 1]);
                        i++;
                    }
                }
                else
                {
                    words[i] = words[i].ToLower();
                }
            }

            return string.Join(" ", words);

        }

        /// <summary>
        /// Null or whitespace-only input returns an empty string. Otherwise only the very first
        /// character is uppercased and the rest lowered, so "hELLO wORLD" gives "Hello world".
        /// </summary>
        public static string ToFirstLetterInUpper(this string str)
        {
            System.Text.StringBuilder s = new StringBuilder(str?.Length ?? 0);
            if (str != null && str.Trim().Length > 0)
            {
                s.Append(char.ToUpper(str[0]));
                s.Append(str.Substring(1, str.Length - 1).ToLower());
            }
            return s.ToString();
        }

        /// <summary>
        /// The translated text for this resource key (the key itself when it has none).
        /// </summary>
        public static string ProvideValue(this string key)
        {
            return SELLEZO.Localization.TranslateExtension.ProvideValue(key);
        }

    }
}
