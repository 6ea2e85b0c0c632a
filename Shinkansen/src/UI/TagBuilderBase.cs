using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Shinkansen.Core;
using Shinkansen.Model;
using Shinkansen.Runtime;
using Shinkansen.Web.UI.WebControls;

namespace Shinkansen.UI
{
    /// <summary>
    /// Base class of the builders that write tags pointing at the resource handler.
    /// </summary>
    public abstract class TagBuilderBase
    {
        #region Public Properties

        /// <summary>
        /// Gets the application-absolute URL at which web.config registers
        /// <see cref="StaticResourceHandler"/>.
        /// </summary>
        public string PathToAxd
        {
            get { return VirtualPathUtility.ToAbsolute("~/Shinkansen.axd"); }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds the tags and hands each of them to the registration callback.
        /// </summary>
        public abstract void Run();

        #endregion

        #region Protected Methods

        /// <summary>
        /// Builds the tags of script or stylesheet includes: with <see cref="ShinkansenOptions.Combine"/>
        /// one tag for all of them, else one tag per include. No includes, no tag.
        /// </summary>
        /// <param name="options">The options that the tags' URLs carry.</param>
        /// <param name="includes">The included files.</param>
        /// <param name="forType">Wraps a builder in the one that marks the file type.</param>
        /// <param name="tagFormat">The tag, with {0} where its URL goes.</param>
        /// <param name="registrationCallback">Receives each finished tag.</param>
        protected void RunIncludes(ShinkansenOptions options,
                                   IEnumerable<IStaticInclude> includes,
                                   Func<IQueryStringBuilder, IQueryStringBuilder> forType,
                                   string tagFormat,
                                   Action<string> registrationCallback)
        {
            var all = includes.ToList();
            if (all.Count == 0)
                return;

            IEnumerable<IQueryStringBuilder> builders = options.Combine
                ? new IQueryStringBuilder[] { new CombinedQueryStringBuilder(all) }
                : all.Select(include => (IQueryStringBuilder)new IndividualQueryStringBuilder(include));

            foreach (var builder in builders)
            {
                var queryStringBuilder = new QueryStringWithCompressionBuilder(
                    new QueryStringWithCrunchingBuilder(forType(builder), options.Crunch),
                    options.HttpCompressWith);
                var qs = new EncryptedQueryString();
                queryStringBuilder.ConstructQueryString(qs);

                var src = String.Format("{0}?{1}={2}", PathToAxd, Tokens.SecureToken, qs);
                registrationCallback(String.Format(tagFormat, src));
            }
        }

        #endregion
    }
}
