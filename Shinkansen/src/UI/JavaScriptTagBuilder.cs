using System;
using System.Collections.Generic;
using Shinkansen.Core;
using Shinkansen.Model;
using Shinkansen.Web.UI.WebControls;

namespace Shinkansen.UI
{
    /// <summary>
    /// Builds the script tags of JavaScript includes.
    /// </summary>
    public class JavaScriptTagBuilder : TagBuilderBase
    {
        private readonly ShinkansenOptions _options;
        private readonly IEnumerable<JavaScriptInclude> _includes;
        private readonly Action<string> _registrationCallback;

        /// <summary>
        /// Initializes a new instance of the <see cref="JavaScriptTagBuilder"/> class.
        /// </summary>
        /// <param name="options">The options that the tags' URLs carry.</param>
        /// <param name="includes">The included scripts.</param>
        /// <param name="registrationCallback">Receives each finished tag.</param>
        public JavaScriptTagBuilder(ShinkansenOptions options,
                                    IEnumerable<JavaScriptInclude> includes,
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
                        builder => new QueryStringForJavaScriptBuilder(builder),
                        "<script type=\"text/javascript\" src=\"{0}\"></script>",
                        _registrationCallback);
        }
    }
}
