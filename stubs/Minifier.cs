// Stand-in for AjaxMin's Microsoft.Ajax.Utilities.Minifier, which no registry here serves:
// only the members that the Microsoft crunchers call, handing the minifying on to NUglify.
using NUglify;

namespace Microsoft.Ajax.Utilities
{
    /// <summary>
    /// Minifies JavaScript and CSS.
    /// </summary>
    public class Minifier
    {
        /// <summary>
        /// Minifies a stylesheet.
        /// </summary>
        /// <param name="source">The CSS source.</param>
        /// <returns>The minified CSS.</returns>
        public string MinifyStyleSheet(string source)
        {
            return Uglify.Css(source).Code;
        }

        /// <summary>
        /// Minifies a script.
        /// </summary>
        /// <param name="source">The JavaScript source.</param>
        /// <returns>The minified JavaScript.</returns>
        public string MinifyJavaScript(string source)
        {
            return Uglify.Js(source).Code;
        }
    }
}
