using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Shinkansen.Core;

namespace Shinkansen.Support
{
    /// <summary>
    /// Provides client-server compression over HTTP.
    /// </summary>
    public class HttpCompressor
    {
        private readonly HttpCompressionMode _mode;

        #region Public Methods
        
        /// <summary>
        /// Initializes a new instance of the <see cref="HttpCompressor" /> class.
        /// </summary>
        /// <param name="mode">The HTTP compression mode to be used.</param>
        public HttpCompressor(HttpCompressionMode mode)
        {
            _mode = mode;
        }

        /// <summary>
        /// Compresses the specified content.
        /// </summary>
        /// <param name="content">The content that is to be compressed.</param>
        /// <returns>The compressed content.</returns>
        public byte[] Compress(byte[] content)
        {
            using (var ms = new MemoryStream())
            using (Stream s = CreateCompressionStream(ms))
            {
                s.Write(content, 0, content.Length);
                // The stream must be closed first so the compressor writes its trailer before
                // ToArray; disposing it again afterwards has no effect.
                s.Close();

                return ms.ToArray();
            }
        }

        /// <summary>
        /// Compresses the specified content.
        /// </summary>
        /// <param name="content">The content that is to be compressed.</param>
        /// <returns>The compressed content, as Base64.</returns>
        public string Compress(string content)
        {
            byte[] contentAsBytes = Encoding.UTF8.GetBytes(content);
            byte[] result = Compress(contentAsBytes);

            return Convert.ToBase64String(result);
        }

        private Stream CreateCompressionStream(Stream stream)
        {
            Stream s;

            switch (_mode)
            {
                case HttpCompressionMode.Deflate:
                    s = new DeflateStream(stream, CompressionMode.Compress);
                    break;
                case HttpCompressionMode.GZip:
                    s = new GZipStream(stream, CompressionMode.Compress);
                    break;
                default:
                    // None reaches here; callers check Compress first.
                    throw new InvalidOperationException("HTTP compression type has not been specified.");
            }

            return s;
        }
        #endregion
    }
}
