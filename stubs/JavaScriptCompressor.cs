// Stand-in for YUICompressor.NET's Yahoo.Yui.Compressor.JavaScriptCompressor, which no registry
// here serves: only the member that YahooJsCruncher calls, handing the minifying on to NUglify.
using NUglify;

namespace Yahoo.Yui.Compressor
{
    /// <summary>
    /// Compresses JavaScript.
    /// </summary>
    public static class JavaScriptCompressor
    {
        /// <summary>
        /// Compresses a script.
        /// </summary>
        /// <param name="source">The JavaScript source.</param>
        /// <returns>The compressed JavaScript.</returns>
        public static string Compress(string source)
        {
            return Uglify.Js(source).Code;
        }
    }
}
