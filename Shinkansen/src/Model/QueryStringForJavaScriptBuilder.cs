using Shinkansen.Core;
using Shinkansen.Runtime;

namespace Shinkansen.Model
{
    /// <summary>
    /// Decorator for <see cref="IQueryStringBuilder"/> that
    /// injects a specific query string for an individual JavaScript resource.
    /// </summary>
    public class QueryStringForJavaScriptBuilder : IQueryStringBuilder
    {
        private readonly IQueryStringBuilder _builder;

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryStringForJavaScriptBuilder"/> class.
        /// </summary>
        /// <param name="builder">The wrappped builder.</param>
        public QueryStringForJavaScriptBuilder(IQueryStringBuilder builder)
        {
            _builder = builder;
        }

        /// <summary>
        /// Constructs a specific query string according to derived implementation.
        /// </summary>
        /// <param name="queryString">The query string.</param>
        public void ConstructQueryString(QueryString queryString)
        {
            // Marks the resource as JavaScript; the handler needs 'ft' to choose the cruncher and
            // content type.
            _builder.ConstructQueryString(queryString);
            queryString[Tokens.FileType] = Tokens.JavaScript;
        }
    }
}
