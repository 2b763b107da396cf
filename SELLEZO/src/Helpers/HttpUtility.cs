/*
 * Parses URL query strings into a string dictionary whose ToString rebuilds name=value pairs
 * joined by '&'. The public overloads check their arguments and strip one leading '?'. They then
 * hand off to the internal parser, which HTML-decodes the whole string, walks it pair by pair and
 * URL-decodes each name and value. Pairs without '=' are dropped, and a repeated name keeps its
 * last value.
 */
using System.Text;
using System.Net;
using System.Collections.Generic;
namespace SELLEZO.Helpers
{
    public sealed class HttpUtility
    {
        // Methods
        public HttpUtility()
        {
        }

        /// <summary>
        /// Defaults to UTF-8; e.g. "?a=1&amp;b=x%20y" yields a = "1" and b = "x y".
        /// </summary>
        public static Dictionary<string, string> ParseQueryString(string query)
        {
            return ParseQueryString(query, System.Text.Encoding.UTF8);
        }

        public static Dictionary<string, string> ParseQueryString(string query, System.Text.Encoding encoding)
        {
            if (query == null)
            {
                throw new System.ArgumentNullException("query");
            }
            if (encoding == null)
            {
                throw new System.ArgumentNullException("encoding");
            }
            // Empty input or a lone '?' returns an empty collection rather than throwing.
            if ((query.Length == 0) || ((query.Length == 1) && (query[0] == '?')))
            {
                return new HttpQSCollection();
            }
            if (query[0] == '?')
            {
                query = query.Substring(1);
            }
            var coll = new HttpQSCollection();

            ParseQueryString(query, encoding, coll);
            return coll;
        }

        internal static void ParseQueryString(string query, System.Text.Encoding encoding, Dictionary<string, string> result)
        {
            if (query.Length == 0)
            {
                return;
            }

            // HTML decoding runs before splitting, so an "&amp;" in the input acts as a pair
            // separator.
            string decoded =    WebUtility.HtmlDecode(query);
            int decodedLength = decoded.Length;
            int namePos = 0;
            bool first = true;

            while (namePos <= decodedLength)
            {
                int valuePos = -1, valueEnd = -1;
                // Scans from namePos to the next '&', recording only the first '=' so later ones
                // stay in the value: "k=a=b" gives k = "a=b".
                for (int q = namePos; q < decodedLength; q++)
                {
                    if ((valuePos == -1) && (decoded[q] == '='))
                    {
                        valuePos = q + 1;
                    }
                    else if (decoded[q] == '&')
                    {
                        valueEnd = q;
                        break;
                    }
                }

                // On the first pair a further leading '?' is skipped too, so "??a=1" passed
                // through the public overload still yields a.
                if (first)
                {
                    first = false;
                    if (decoded[namePos] == '?')
                        namePos++;
                }

                string name;
                // No '=' in this segment: it is treated as a value with no name and is discarded
                // below, e.g. "flag&a=1" keeps only a.
                if (valuePos == -1)
                {
                    name = null;
                    valuePos = namePos;
                }
                else
                {

                    name = WebUtility.UrlDecode(decoded.Substring(namePos, (valuePos - namePos) - 1));
                }

                // Last segment: namePos = -1 ends the loop after this pair; a trailing '&'
                // produces one empty segment, which is discarded.
                if (valueEnd < 0)
                {
                    namePos = -1;
                    valueEnd = decoded.Length;
                }
                else
                {
                    namePos = valueEnd + 1;
                }

                string str2 = WebUtility.UrlDecode(decoded.Substring(valuePos, valueEnd - valuePos));
                // Indexer assignment overwrites, so "a=1&a=2" leaves a = "2".
                if (name != null)
                    result[name] = str2;
                if (namePos == -1)
                {
                    break;
                }
            }
        }
        // Nested Types
        private sealed class HttpQSCollection : Dictionary<string,string>
        {
            // Methods
            public override string ToString()
            {
                // Rebuilds the query without re-encoding, so {a: "x y"} becomes "a=x y";
                // shortening the builder by one trims the trailing '&'.
                int count = this.Count;
                if (count == 0)
                {
                    return "";
                }
                StringBuilder builder = new StringBuilder();
                Dictionary<string,string>.KeyCollection keys = this.Keys;
                foreach( string key in this.Keys)
                {
                    builder.AppendFormat("{0}={1}&", key, this[key]);
                }
                if (builder.Length > 0)
                {
                    builder.Length--;
                }
                return builder.ToString();
            }
        }
    }
}
