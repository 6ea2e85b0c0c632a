/*
 * Checks QueryString parsing and writing, and how ResourceInformation reads a token built by
 * WithTestKeys.Resource. In that token, p holds paths split at '|', ft of j, c or i gives the
 * resource type, c=True asks for crunching, and z of d or g picks deflate or gzip.
 */
using System;
using System.Linq;
using Shinkansen.Core;
using Shinkansen.Model;
using Shinkansen.Runtime;
using Xunit;

namespace Shinkansen.Tests
{
    public class ResourceInformationTests : WithTestKeys
    {
        [Fact]
        public void QueryStringParsesAndWritesEncodedPairs()
        {
            var qs = new QueryString("?p=%2fjs%2fa.js%7c%2fjs%2fb.js&ft=j");

            Assert.Equal("/js/a.js|/js/b.js", qs["p"]);
            Assert.Equal("j", qs["ft"]);
            // ToString writes the pairs back in their order, with the same lowercase percent
            // escapes they were read with.
            Assert.Equal("p=%2fjs%2fa.js%7c%2fjs%2fb.js&ft=j", qs.ToString());
        }

        [Fact]
        public void TokenGivesPathsTypeCrunchingAndCompression()
        {
            var ri = Resource("p=%2fjs%2fa.js%7c%2fjs%2fb.js&ft=j&c=True&z=d");

            Assert.Equal(new[] { "/js/a.js", "/js/b.js" }, ri.Paths.ToArray());
            Assert.Equal(ResourceType.JavaScript, ri.ResourceType);
            Assert.True(ri.Crunch);
            Assert.Equal(HttpCompressionMode.Deflate, ri.CompressionMode);
            Assert.Equal(HttpCompressionMode.GZip, Resource("p=a.css&ft=c&z=g").CompressionMode);

            var image = Resource("p=a.png&ft=i");
            Assert.Equal(ResourceType.Image, image.ResourceType);
            // An image token without c or z reports neither crunching nor compression.
            Assert.False(image.Crunch);
            Assert.False(image.Compress);
        }

        [Fact]
        public void MissingTokenAndUnknownValuesAreRefused()
        {
            Assert.Throws<InvalidOperationException>(() => new ResourceInformation("?x=1"));

            // Unknown codes pass construction and throw only when ResourceType or CompressionMode
            // is read.
            var ri = Resource("p=a.js&ft=x&z=x");
            Assert.Throws<InvalidOperationException>(() => ri.ResourceType);
            Assert.Throws<InvalidOperationException>(() => ri.CompressionMode);
        }
    }
}
