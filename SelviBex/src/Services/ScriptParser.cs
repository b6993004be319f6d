using System.Text.RegularExpressions;
using System.Web;

namespace SelviBex.Services
{
    public static class ScriptParser
    {
        /// <summary>
        /// Replaces every startTag + tagName + endTag in oriStr, e.g. "%3c%25Page.Site.Data%25%3e"
        /// (the url-encoded &lt;%Page.Site.Data%&gt;), by replaceStr, url-encoded first when
        /// encode is true. Tags match without regard to case (hex escapes may be %3C or %3c) and
        /// may have spaces or '+' around the name. A null oriStr stays null.
        /// </summary>
        public static string ReplaceASPTag(string oriStr, string startTag, string endTag, string tagName, string replaceStr, bool encode)
        {
            if (oriStr == null)
                return null;
            string value = encode ? HttpUtility.UrlEncode(replaceStr) : replaceStr;
            string blank = @"(\s|\+|%20)*";
            return Regex.Replace(oriStr, Regex.Escape(startTag) + blank + Regex.Escape(tagName) + blank + Regex.Escape(endTag),
                m => value, RegexOptions.IgnoreCase);
        }
    }
}
