/*
 * Parses a query string into a dictionary of URL-decoded values and writes it back with
 * URL-encoded values joined by '&'.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Shinkansen.Runtime
{
    public class QueryString : Dictionary<string, string>
    {
        public QueryString()
        { }

        public QueryString(string queryString)
        {
            // Null or empty input leaves the dictionary empty.
            if (string.IsNullOrEmpty(queryString))
                return;

            // Each key=value pair becomes one match: "p=%2Fa.js&c=True" yields p="/a.js" and
            // c="True". A repeated key makes Add throw.
            var matches = Regex.Matches(queryString, @"(\w*)\=([^&]*)");

            foreach (Match match in matches)
            {
                var qsKey  = match.Groups[1].Value;
                var qsVal  = match.Groups[2].Value;
                var qsDeco = HttpUtility.UrlDecode(qsVal, Encoding.UTF8);

                Add(qsKey, qsDeco);
            }
        }

        public override string ToString()
        {
            var queryString = this.Select(
                pair => pair.Key + "=" + HttpUtility.UrlEncode(pair.Value, Encoding.UTF8)).ToArray();

            return string.Join("&", queryString);
        }
    }
}
