using System.Text;
using Yahoo.Yui.Compressor;

namespace Shinkansen.Crunchers
{
    /// <summary>
    /// Represents an engine for crunching JavaScript resources, wrapping 
    /// Yahoo! YUI Compressor (Library)
    /// </summary>
    public class YahooJsCruncher : Support.IJsCruncher
    {
        #region Public Methods

        /// <summary>
        /// Executes crunching of the specified stream.
        /// </summary>
        /// <param name="content">The content that is to be crunched.</param>
        /// <returns>Crunched stream.</returns>
        public byte[] Process(byte[] content)
        {
            string strContent = Encoding.UTF8.GetString(content);
            // Decodes as UTF-8 and re-encodes the result, so the output is always UTF-8.
            string output = JavaScriptCompressor.Compress(strContent);

            return Encoding.UTF8.GetBytes(output);
        }
        #endregion
    }
}
