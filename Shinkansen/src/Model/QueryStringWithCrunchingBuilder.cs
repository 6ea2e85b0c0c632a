using Shinkansen.Core;
using Shinkansen.Runtime;

namespace Shinkansen.Model
{
    /// <summary>
    /// Decorator for <see cref="IQueryStringBuilder"/> that
    /// injects crunching flag.
    /// </summary>
    public class QueryStringWithCrunchingBuilder : IQueryStringBuilder
    {
        private readonly IQueryStringBuilder _builder;
        private readonly bool _crunch;

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryStringWithCrunchingBuilder"/> class.
        /// </summary>
        /// <param name="builder">The wrappped builder.</param>
        /// <param name="crunch">A value indicating whether to include the crunching flag.</param>
        public QueryStringWithCrunchingBuilder(IQueryStringBuilder builder, bool crunch)
        {
            _builder = builder;
            _crunch = crunch;
        }

        /// <summary>
        /// Constructs a specific query string according to derived implementation.
        /// </summary>
        /// <param name="queryString">The query string.</param>
        public void ConstructQueryString(QueryString queryString)
        {
            _builder.ConstructQueryString(queryString);

            // The key is written only when true; a missing 'c' reads back as false.
            if (_crunch)
            {
                // The value is "True"; Convert.ToBoolean parses it on the handler side.
                queryString[Tokens.Crunch] = _crunch.ToString();
            }
        }
    }
}
