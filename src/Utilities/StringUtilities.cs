using System.Net;
using System.Text.RegularExpressions;

namespace VallaRel.Utilities
{
    /// <summary>
    /// Clean-up of the HTML content that the club's web service sends.
    /// </summary>
    public static class StringUtilities
    {
        private const int EXCERPT_LENGTH = 150;

        /// <summary>
        /// Removes every iframe element together with its content.
        /// </summary>
        public static string StripIframeTags(string content)
        {
            return StripElement(content, "iframe");
        }

        /// <summary>
        /// Removes every script element together with its content.
        /// </summary>
        public static string StripScriptTags(string content)
        {
            return StripElement(content, "script");
        }

        /// <summary>
        /// The content's readable text for a list row: iframes, scripts and tags removed, entities decoded,
        /// white space folded, and cut after EXCERPT_LENGTH characters with "...". A null content
        /// throws.
        /// </summary>
        public static string GetExcerpt(this string content)
        {
            string text = Regex.Replace(StripScriptTags(StripIframeTags(content)), "<[^>]*>", " ");
            text = Regex.Replace(WebUtility.HtmlDecode(text), @"\s+", " ").Trim();

            if (text.Length > EXCERPT_LENGTH)
            {
                text = text.Substring(0, EXCERPT_LENGTH).TrimEnd() + "...";
            }

            return text;
        }

        private static string StripElement(string content, string tag)
        {
            return Regex.Replace(content, "<" + tag + @"\b[^>]*>.*?</" + tag + @"\s*>|<" + tag + @"\b[^>]*/>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
