using Shinkansen.Core;
using Shinkansen.Runtime;

namespace Shinkansen.Model
{
    /// <summary>
    /// Decorator for <see cref="IQueryStringBuilder"/> that
    /// injects a specific query string for an individual CSS resource.
    /// </summary>
    public class QueryStringForCssBuilder : IQueryStringBuilder
    {
        private readonly IQueryStringBuilder _builder;

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryStringForCssBuilder"/> class.
        /// </summary>
        /// <param name="builder">The wrappped builder.</param>
        public QueryStringForCssBuilder(IQueryStringBuilder builder)
        {
            _builder = builder;
        }

        /// <summary>
        /// Constructs a specific query string according to derived implementation.
        /// </summary>
        /// <param name="queryString">The query string.</param>
        public void ConstructQueryString(QueryString queryString)
        {
            // The inner builder runs first, then the type is set; 'ft' must be present or
            // ResourceInformation.ResourceType throws.
            _builder.ConstructQueryString(queryString);
            queryString[Tokens.FileType] = Tokens.Css;
        }
    }
}
