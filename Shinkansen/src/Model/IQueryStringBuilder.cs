using Shinkansen.Runtime;

namespace Shinkansen.Model
{
    /// <summary>
    /// Builds the query string that describes a static resource.
    /// </summary>
    public interface IQueryStringBuilder
    {
        /// <summary>
        /// Constructs a specific query string according to derived implementation.
        /// </summary>
        /// <param name="queryString">The query string.</param>
        void ConstructQueryString(QueryString queryString);
    }
}
