/*
 * Wraps another query string builder: the inner builder fills the query string first, and then the
 * file type entry is set to the image token, overwriting any value the inner builder put there.
 */
using Shinkansen.Core;
using Shinkansen.Model;
using Shinkansen.Runtime;

namespace Shinkansen.Mvc
{
    public class QueryStringForImageBuilder : IQueryStringBuilder
    {
        private readonly IQueryStringBuilder _queryStringBuilder;

        public QueryStringForImageBuilder(IQueryStringBuilder builder)
        {
            _queryStringBuilder = builder;
        }

        public void ConstructQueryString(QueryString queryString)
        {
            _queryStringBuilder.ConstructQueryString(queryString);

            queryString[Tokens.FileType] = Tokens.Image;
        }
    }
}
