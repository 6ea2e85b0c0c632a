using System;
using System.Collections.Generic;
using Shinkansen.Core;
using Shinkansen.Model;
using Shinkansen.Web.UI.WebControls;

namespace Shinkansen.UI
{
    /// <summary>
    /// Builds the link tags of stylesheet includes.
    /// </summary>
    public class CssTagBuilder : TagBuilderBase
    {
        private readonly ShinkansenOptions _options;
        private readonly IEnumerable<CssInclude> _includes;
        private readonly Action<string> _registrationCallback;

        /// <summary>
        /// Initializes a new instance of the <see cref="CssTagBuilder"/> class.
        /// </summary>
        /// <param name="options">The options that the tags' URLs carry.</param>
        /// <param name="includes">The included stylesheets.</param>
        /// <param name="registrationCallback">Receives each finished tag.</param>
        public CssTagBuilder(ShinkansenOptions options,
                             IEnumerable<CssInclude> includes,
                             Action<string> registrationCallback)
        {
            _options = options;
            _includes = includes;
            _registrationCallback = registrationCallback;
        }

        /// <inheritdoc />
        public override void Run()
        {
            RunIncludes(_options,
                        _includes,
                        builder => new QueryStringForCssBuilder(builder),
                        "<link rel=\"stylesheet\" type=\"text/css\" href=\"{0}\" />",
                        _registrationCallback);
        }
    }
}
