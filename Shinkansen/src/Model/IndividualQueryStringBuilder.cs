using System;
using System.IO;
using Shinkansen.Core;
using Shinkansen.Runtime;
using Shinkansen.Support;
using Shinkansen.Web.UI.WebControls;

namespace Shinkansen.Model
{
    /// <summary>
    /// Builds a query string based on the specified resource.
    /// </summary>
    public class IndividualQueryStringBuilder : IQueryStringBuilder
    {
        private readonly IStaticInclude _resource;
        private readonly PathResolver _pathResolver = new PathResolver();

        /// <summary>
        /// Initializes a new instance of the <see cref="IndividualQueryStringBuilder"/> class.
        /// </summary>
        /// <param name="resource">The resource for which the query needs to be built.</param>
        public IndividualQueryStringBuilder(IStaticInclude resource)
        {
            _resource = resource;
        }

        /// <summary>
        /// Constructs a specific query string according to derived implementation.
        /// </summary>
        /// <param name="queryString">The query string.</param>
        public void ConstructQueryString(QueryString queryString)
        {
            // Same checks as the combined builder, for a single file.
            string absPath = _pathResolver.ToAbsolute(_resource.Path);
            string physPath = _pathResolver.ToPhysical(absPath);

            if (!File.Exists(physPath))
            {
                throw new FileNotFoundException(
                    String.Format("File '{0}' is not found.", absPath));
            }

            long timestamp = File.GetLastWriteTime(physPath).Ticks;
            Cryptography crypt = new Cryptography();
            // The hash of the write time gives browsers a new URL after each edit, which the
            // one-year caching headers rely on.
            string hash = crypt.GenerateMD5Hash(timestamp);

            queryString[Tokens.Path] = absPath;
            queryString[Tokens.Timestamp] = hash;
        }
    }
}
