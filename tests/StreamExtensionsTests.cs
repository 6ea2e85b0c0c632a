/*
 * Checks StreamExtensions.CopyTo twice: into a growable MemoryStream, and into one fixed at four
 * bytes over an array of exactly the content's size. Both end up holding the content.
 */
using System.IO;
using Shinkansen.Extensions;
using Xunit;

namespace Shinkansen.Tests
{
    public class StreamExtensionsTests
    {
        [Fact]
        public void MemoryStreamsOverAnArrayAreCopied()
        {
            byte[] content = { 1, 2, 3, 4 };

            var copy = new MemoryStream();
            StreamExtensions.CopyTo(new MemoryStream(content), (Stream)copy);
            Assert.Equal(content, copy.ToArray());

            var fixedSize = new MemoryStream(new byte[4]);
            StreamExtensions.CopyTo((Stream)new MemoryStream(content), fixedSize);
            Assert.Equal(content, fixedSize.ToArray());
        }
    }
}
