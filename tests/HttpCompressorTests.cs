/*
 * Checks HttpCompressor against the framework's GZipStream and DeflateStream. Byte output in GZip
 * or Deflate mode decompresses back to the input, the string overload yields Base64 of gzip data,
 * and None throws InvalidOperationException. Decompress is shared with SiteTests.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Shinkansen.Core;
using Shinkansen.Support;
using Xunit;

namespace Shinkansen.Tests
{
    public class HttpCompressorTests
    {
        [Fact]
        public void GZipAndDeflateDecompressToTheContent()
        {
            byte[] content = Encoding.UTF8.GetBytes("body { margin: 0; } body { margin: 0; }");

            byte[] gzip = new HttpCompressor(HttpCompressionMode.GZip).Compress(content);
            byte[] deflate = new HttpCompressor(HttpCompressionMode.Deflate).Compress(content);

            Assert.Equal(content, Decompress(new GZipStream(new MemoryStream(gzip), CompressionMode.Decompress)));
            Assert.Equal(content, Decompress(new DeflateStream(new MemoryStream(deflate), CompressionMode.Decompress)));
        }

        [Fact]
        public void CompressedTextDecompressesToTheText()
        {
            // The string overload returns Base64, so the test decodes it before ungzipping and
            // reads the result as UTF-8.
            string gzip = new HttpCompressor(HttpCompressionMode.GZip).Compress("body { margin: 0; }");

            var stream = new GZipStream(new MemoryStream(Convert.FromBase64String(gzip)), CompressionMode.Decompress);
            Assert.Equal("body { margin: 0; }", Encoding.UTF8.GetString(Decompress(stream)));
        }

        [Fact]
        public void NoneIsRefused()
        {
            Assert.Throws<InvalidOperationException>(
                () => new HttpCompressor(HttpCompressionMode.None).Compress(new byte[] { 1 }));
        }

        /// <summary>
        /// Reads a decompressing stream to its end into a new array; SiteTests uses it for gzip
        /// response bodies.
        /// </summary>
        internal static byte[] Decompress(Stream stream)
        {
            using (var result = new MemoryStream())
            {
                stream.CopyTo(result);
                return result.ToArray();
            }
        }
    }
}
