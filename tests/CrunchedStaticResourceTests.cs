/*
 * Checks that CrunchedStaticResource minifies a fixed script or stylesheet only when its token
 * carries c=True, using the crunchers that CruncherBuilder.Current hands out, and that crunchers
 * set on that builder stay in use until Reset brings back the Microsoft ones. Each case goes
 * through Crunch, which wraps the text in Fixed, builds a token from the pairs with
 * WithTestKeys.Resource and decodes the result as UTF-8.
 */
using System;
using System.Text;
using Shinkansen.Crunchers;
using Shinkansen.Model;
using Xunit;

namespace Shinkansen.Tests
{
    public class CrunchedStaticResourceTests : WithTestKeys
    {
        /// <summary>
        /// Both samples carry a comment, extra spaces and newlines, so any crunching visibly
        /// shrinks them; in the expected script the parameters come out as n and t.
        /// </summary>
        private const string Script = "/* note */\nfunction add( first, second ) {\n    return first + second;\n}\n";
        private const string Style = "/* note */\nbody {\n    margin : 0px;\n}\n";

        [Fact]
        public void DefaultCrunchersMinifyOnlyWhenTheTokenSaysSo()
        {
            Assert.Equal("function add(n,t){return n+t}", Crunch(Script, "ft=j&c=True"));
            Assert.Equal("body{margin:0}", Crunch(Style, "ft=c&c=True"));
            // Without c the content comes back byte for byte unchanged.
            Assert.Equal(Script, Crunch(Script, "ft=j"));
        }

        [Fact]
        public void SetCrunchersServeUntilReset()
        {
            var builder = CruncherBuilder.Current;
            try
            {
                builder.SetJsCruncher(new YahooJsCruncher());
                builder.SetCssCruncher(new YahooCssCruncher());
                Assert.IsType<YahooJsCruncher>(builder.GetJsCruncher());
                Assert.Equal("function add(n,t){return n+t}", Crunch(Script, "ft=j&c=True"));
                Assert.Equal("body{margin:0}", Crunch(Style, "ft=c&c=True"));
            }
            finally
            {
                // Reset runs in finally so that the shared CruncherBuilder.Current does not keep
                // the Yahoo crunchers for later tests, even when an assertion above fails.
                builder.Reset();
            }

            Assert.IsType<MicrosoftJsCruncher>(builder.GetJsCruncher());
            Assert.IsType<MicrosoftCssCruncher>(builder.GetCssCruncher());
        }

        [Fact]
        public void CrunchingAnImageIsRefused()
        {
            // ft=i marks an image, and asking to crunch it throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => Crunch("PNG", "ft=i&c=True"));
        }

        private static string Crunch(string content, string pairs)
        {
            var builder = CruncherBuilder.Current;
            // The p=a pair puts a path in front of every test token, and the test's own pairs
            // follow it.
            var resource = new CrunchedStaticResource(new Fixed(content),
                                                      builder.GetJsCruncher(),
                                                      builder.GetCssCruncher(),
                                                      Resource("p=a&" + pairs));

            return Encoding.UTF8.GetString(resource.GetContent());
        }

        private class Fixed : IStaticResource
        {
            private readonly string _content;

            public Fixed(string content)
            {
                _content = content;
            }

            public byte[] GetContent()
            {
                return Encoding.UTF8.GetBytes(_content);
            }
        }
    }
}
