using System.Text;
using Microsoft.Ajax.Utilities;

namespace Shinkansen.Crunchers
{
    /// <summary>
    /// Represents an engine for crunching CSS resources, wrapping 
    /// Microsoft Ajax Minifier(Library).
    /// </summary>
    public class MicrosoftCssCruncher : Support.ICssCruncher
    {
        #region Public Methods

        /// <summary>
        /// Executes crunching of the specified stream.
        /// </summary>
        /// <param name="content">The content that is to be crunched.</param>
        /// <returns>Crunched stream.</returns>
        public byte[] Process(byte[] content)
        {
            // Input is assumed to be UTF-8; a byte order mark becomes a leading character that the
            // minifier receives.
            string strContent = Encoding.UTF8.GetString(content);
            Minifier minifier = new Minifier();
            // A fresh Minifier per call, so no state carries over between requests.
            string output = minifier.MinifyStyleSheet(strContent);

            return Encoding.UTF8.GetBytes(output);
        }
        #endregion
    }
}
