using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Shinkansen.Core;
using Shinkansen.Runtime;
using Shinkansen.Support;
using Shinkansen.Web.UI.WebControls;

namespace Shinkansen.Model
{
    /// <summary>
    /// Builds a query string based on the specified resource.
    /// </summary>
    public class CombinedQueryStringBuilder : IQueryStringBuilder
    {
        private readonly PathResolver _pathResolver = new PathResolver();
        private readonly IEnumerable<IStaticInclude> _resources;

        /// <summary>
        /// Initializes a new instance of the <see cref="CombinedQueryStringBuilder"/> class.
        /// </summary>
        /// <param name="resources">Collection of <see cref="IStaticInclude"/> that is to be combined.</param>
        public CombinedQueryStringBuilder(IEnumerable<IStaticInclude> resources)
        {
            _resources = resources;
        }

        /// <summary>
        /// Constructs a specific query string according to derived implementation.
        /// </summary>
        /// <param name="queryString">The query string.</param>
        public void ConstructQueryString(QueryString queryString)
        {
            var dates = new List<long>();
            var paths = new List<String>();

            // Resources are processed in the order given, and that order fixes both the combined
            // output and the token.
            foreach (var resource in _resources)
            {
                string absPath = _pathResolver.ToAbsolute(resource.Path);
                string physPath = _pathResolver.ToPhysical(absPath);

                // Missing files fail here, while the page is rendered, rather than later in the
                // handler.
                if (!File.Exists(physPath))
                {
                    throw new FileNotFoundException(
                        String.Format("File '{0}' is not found.", absPath));
                }

                paths.Add(absPath);
                dates.Add(File.GetLastWriteTime(physPath).Ticks);
            }

            // '|' separates paths; ResourceInformation.Paths splits on it, so paths must not
            // contain '|'.
            string strPaths = String.Join("|", paths.ToArray());
            // Ticks are joined with no separator, e.g. 100 and 200 give "100200"; any file edit
            // changes the hash and so the URL.
            string strDates = dates.Aggregate(
                new StringBuilder(), (acc, b) => acc.Append(b), (r) => r.ToString());

            Cryptography crypt = new Cryptography();
            string hash = crypt.GenerateMD5Hash(strDates);

            // Only 'p' is read back by the handler; 'd' exists so the token changes when a file
            // changes.
            queryString[Tokens.Path] = strPaths;
            queryString[Tokens.Timestamp] = hash;
        }
    }
}
