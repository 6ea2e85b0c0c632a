using System.Text;
using Microsoft.Ajax.Utilities;
using Shinkansen.Support;

namespace Shinkansen.Crunchers
{
    /// <summary>
    /// Represents an engine for crunching JavaScript resources, wrapping 
    /// Microsoft Ajax Minifier (Library)
    /// </summary>
    public class MicrosoftJsCruncher : IJsCruncher
    {
        #region Public Methods

        /// <summary>
        /// Executes crunching of the specified stream.
        /// </summary>
        /// <param name="content">The content that is to be crunched.</param>
        /// <returns>Crunched stream.</returns>
        public byte[] Process(byte[] content)
        {
            // Decodes as UTF-8; the minified string is re-encoded as UTF-8 below.
            string strContent = Encoding.UTF8.GetString(content);
            Minifier minifier = new Minifier();
            // A fresh Minifier per call, so concurrent requests share no minifier state.
            string output = minifier.MinifyJavaScript(strContent);

            return Encoding.UTF8.GetBytes(output);
        }
        #endregion
    }
}
