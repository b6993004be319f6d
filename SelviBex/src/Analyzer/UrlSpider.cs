/*
 * Pulls link targets out of markup by matching href and src attributes, turns relative targets
 * into absolute ones against a base URL, and yields only those that pass a scheme list and an
 * optional mask. Parse is a lazy iterator, so AllowedProtocols and Mask are read while the caller
 * enumerates.
 */
namespace SelviBex.Analyzer
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    public sealed class UrlSpider
    {
        /// <summary>
        /// Group 1 lazily captures everything after the opening quote up to the next quote of
        /// either kind, skipping leading whitespace; for href = " a.html" it captures a.html.
        /// </summary>
        private const string REGEX = @"(?:(?:href|src)\s*=\s*['\""])(?:[\s]*)(.*?)(?:['\""])";

        public UrlSpider(params string[] protocols)
        {
            this.AllowedProtocols = new List<string>();
            // An empty list lets every scheme through.
            if (protocols.Length > 0)
            {
                this.AllowedProtocols.AddRange(protocols);
            }
        }

        public IEnumerable<Uri> Parse(Uri baseUrl, string source)
        {
            MatchCollection matchs = Regex.Matches(source, REGEX, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
            if (matchs.Count > 0)
            {
                foreach (Match match in matchs)
                {
                    Uri uri;
                    // Values that Uri cannot parse are skipped.
                    if (!Uri.TryCreate(match.Groups[1].Value, UriKind.RelativeOrAbsolute, out uri))
                    {
                        continue;
                    }
                    if (!uri.IsAbsoluteUri)
                    {
                        // For example, "img/a.png" against a base ending in "/dir/page" resolves
                        // to ".../dir/img/a.png".
                        uri = new Uri(baseUrl, uri);
                    }
                    if (((this.AllowedProtocols.Count == 0) || (this.AllowedProtocols.IndexOf(uri.Scheme) != -1)) && (string.IsNullOrEmpty(this.Mask) || ComparisonExtensions.Like(uri.OriginalString, this.Mask)))
                    {
                        yield return uri;
                    }
                }
            }
        }

        public List<string> AllowedProtocols { get; private set; }

        public string Mask { get; set; }

    }
}
