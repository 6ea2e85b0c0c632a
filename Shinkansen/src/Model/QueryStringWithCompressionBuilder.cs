using Shinkansen.Core;
using Shinkansen.Runtime;

namespace Shinkansen.Model
{
    /// <summary>
    /// Decorator for <see cref="IQueryStringBuilder"/> that
    /// injects a specific query string flag based on the type of the compression
    /// used for response output.
    /// </summary>
    public class QueryStringWithCompressionBuilder : IQueryStringBuilder
    {
        private readonly IQueryStringBuilder _builder;
        private readonly HttpCompressionMode _compressionMode;

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryStringWithCompressionBuilder"/> class.
        /// </summary>
        /// <param name="builder">The wrappped builder.</param>
        /// <param name="compressionMode">A HTTP compression mode for which query strings will be built.</param>
        public QueryStringWithCompressionBuilder(IQueryStringBuilder builder, HttpCompressionMode compressionMode)
        {
            _builder = builder;
            _compressionMode = compressionMode;
        }

        /// <summary>
        /// Constructs a specific query string according to derived implementation.
        /// </summary>
        /// <param name="queryString">The query string.</param>
        public void ConstructQueryString(QueryString queryString)
        {
            _builder.ConstructQueryString(queryString);

            // With None no 'z' key is added, which ResourceInformation reads as no compression.
            switch (_compressionMode)
            {
                case HttpCompressionMode.Deflate:
                    queryString[Tokens.Compression] = Tokens.DeflateCompression;
                    break;
                case HttpCompressionMode.GZip:
                    queryString[Tokens.Compression] = Tokens.GzipCompression;
                    break;
            }
        }
    }
}
