using System.Text;
using Yahoo.Yui.Compressor;

namespace Shinkansen.Crunchers
{
    /// <summary>
    /// Represents an engine for crunching CSS resources, wrapping 
    /// Yahoo! YUI Compressor (Library).
    /// </summary>
    public class YahooCssCruncher : Support.ICssCruncher
    {
        #region Public Methods

        /// <summary>
        /// Executes crunching of the specified stream.
        /// </summary>
        /// <param name="content">The content that is to be crunched.</param>
        /// <returns>Crunched stream.</returns>
        public byte[] Process(byte[] content)
        {
            // Decodes as UTF-8 and re-encodes the result, so the output is always UTF-8 whatever
            // the source bytes were.
            string strContent = Encoding.UTF8.GetString(content);
            string output = CssCompressor.Compress(strContent);

            return Encoding.UTF8.GetBytes(output);
        }
        #endregion
    }
}
