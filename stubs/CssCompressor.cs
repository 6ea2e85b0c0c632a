// Stand-in for YUICompressor.NET's Yahoo.Yui.Compressor.CssCompressor, which no registry here
// serves: only the member that YahooCssCruncher calls, handing the minifying on to NUglify.
using NUglify;

namespace Yahoo.Yui.Compressor
{
    /// <summary>
    /// Compresses CSS.
    /// </summary>
    public static class CssCompressor
    {
        /// <summary>
        /// Compresses a stylesheet.
        /// </summary>
        /// <param name="source">The CSS source.</param>
        /// <returns>The compressed CSS.</returns>
        public static string Compress(string source)
        {
            return Uglify.Css(source).Code;
        }
    }
}
