using System.Text.RegularExpressions;
using System.Web;

namespace SelviBex.HTMLparserDotNet
{
    public static class UserUtil
    {
        /// <summary>
        /// The text a reader sees in html: scripts, styles, comments and tags are dropped, block
        /// tags, opening or closing, break lines, entities are decoded, runs of blanks become one space and blank lines
        /// go. Null gives an empty string.
        /// </summary>
        public static string ParseHtml2Str(string html)
        {
            if (string.IsNullOrEmpty(html))
                return string.Empty;
            string s = Regex.Replace(html, @"<(script|style)\b.*?</\1\s*>|<!--.*?-->", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"</?(br|p|div|tr|li|h[1-6]|title|table)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            s = HttpUtility.HtmlDecode(Regex.Replace(s, @"<[^>]*>", ""));
            s = Regex.Replace(s, @"[^\S\n]+", " ");
            return Regex.Replace(s, @" ?\n[\s]*", "\r\n").Trim();
        }
    }
}
