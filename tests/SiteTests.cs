/*
 * Runs end to end against a live host whose base URL comes from SHINKANSEN_URL, and reads the
 * example site's files from a folder four levels above the test output. Get fetches pages, and
 * Urls pulls the handler URLs out of their src or href attributes. Each response is checked for
 * content type, encoding and a body equal to the example files, joined and crunched by Crunched.
 * Error statuses come back as replies rather than exceptions, so refused tokens are checked by
 * status.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Shinkansen.Crunchers;
using Xunit;

namespace Shinkansen.Tests
{
    /// <summary>
    /// Reads the example site through the host that run.sh starts at SHINKANSEN_URL.
    /// </summary>
    public class SiteTests
    {
        private static readonly string _site = Environment.GetEnvironmentVariable("SHINKANSEN_URL");
        private static readonly string _siteDir =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../example");

        [Fact]
        public void HandlerJoinsCrunchesAndCompressesTheFiles()
        {
            var urls = Urls(Get("/WebForms.aspx").Text, "src");

            // The first src URL is the WebForms page's combined script. Requested with gzip, its
            // body must ungzip to a.js and b.js, joined in that order and crunched by
            // MicrosoftJsCruncher.
            var js = Get(urls[0], "gzip");
            Assert.Equal(200, js.Status);
            Assert.Equal("text/javascript", js.Headers["Content-Type"]);
            Assert.Equal("gzip", js.Headers["Content-Encoding"]);
            var gzip = new GZipStream(new MemoryStream(js.Body), CompressionMode.Decompress);
            Assert.Equal(Crunched(new MicrosoftJsCruncher().Process, "js/a.js", "js/b.js"),
                         Encoding.UTF8.GetString(HttpCompressorTests.Decompress(gzip)));

            // The token is everything after the first "t=" in the URL.
            string token = urls[0].Substring(urls[0].IndexOf("t=") + 2);
            // Swapping the character at index 40 between A and B changes the token by exactly one
            // character. That token, a 20-character prefix and no token at all must each get a
            // status of 400 or more.
            string altered = token.Substring(0, 40) + (token[40] == 'A' ? 'B' : 'A') + token.Substring(41);
            Assert.True(Get("/Shinkansen.axd?t=" + altered).Status >= 400);
            Assert.True(Get("/Shinkansen.axd?t=" + token.Substring(0, 20)).Status >= 400);
            Assert.True(Get("/Shinkansen.axd").Status >= 400);
        }

        [Fact]
        public void EachResponseIsLabelledAsItsBody()
        {
            string url = Urls(Get("/WebForms.aspx").Text, "href").Single();

            var plain = Get(url);
            var gzip = Get(url, "gzip");

            // Without Accept-Encoding the stylesheet comes back plain, and with gzip the ungzipped
            // body equals the plain one, so the header matches the body.
            Assert.Null(plain.Headers["Content-Encoding"]);
            Assert.StartsWith("body{", plain.Text);
            Assert.Equal("gzip", gzip.Headers["Content-Encoding"]);
            var body = new GZipStream(new MemoryStream(gzip.Body), CompressionMode.Decompress);
            Assert.Equal(plain.Body, HttpCompressorTests.Decompress(body));
        }

        [Fact]
        public void WebFormsPageCombinesTheFilesIntoOneTagPerType()
        {
            string page = Get("/WebForms.aspx").Text;
            Assert.Single(Urls(page, "src"));
            var css = Get(Urls(page, "href").Single());

            Assert.Equal("text/css", css.Headers["Content-Type"]);
            Assert.Equal(Crunched(new MicrosoftCssCruncher().Process, "css/site.css", "css/print.css"), css.Text);
        }

        [Fact]
        public void RazorPageWritesScriptTagsThenLinkTagsPerOptions()
        {
            string page = Get("/Razor.cshtml").Text;
            var tags = Regex.Matches(page, "<(script|link) ").Cast<Match>().Select(m => m.Groups[1].Value);
            // The Razor page writes its tags in this order. Its second script URL is served
            // neither compressed nor crunched even when gzip is accepted, so its text equals
            // js/a.js on disk.
            Assert.Equal(new[] { "script", "link", "script", "script", "link", "link" }, tags.ToArray());

            var own = Get(Urls(page, "src")[1], "gzip");
            Assert.Null(own.Headers["Content-Encoding"]);
            Assert.Equal(File.ReadAllText(Path.Combine(_siteDir, "js/a.js")), own.Text);
        }

        [Fact]
        public void ImageTagServesThePicture()
        {
            string page = Get("/Razor.cshtml").Text;
            string img = Regex.Match(page, "<img [^>]*>").Value;
            Assert.Contains("alt=\"A red square\"", img);
            Assert.Contains("width=\"4\"", img);

            var png = Get(Urls(img, "src").Single());
            Assert.Equal("image/png", png.Headers["Content-Type"]);
            Assert.Equal(File.ReadAllBytes(Path.Combine(_siteDir, "img/dot.png")), png.Body);
        }

        private static string[] Urls(string html, string attribute)
        {
            return Regex.Matches(html, attribute + "=\"(/Shinkansen.axd[^\"]*)\"")
                        .Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        private static string Crunched(Func<byte[], byte[]> cruncher, params string[] files)
        {
            // Joins the files' raw bytes with nothing between them before crunching.
            var joined = files.SelectMany(f => File.ReadAllBytes(Path.Combine(_siteDir, f))).ToArray();
            return Encoding.UTF8.GetString(cruncher(joined));
        }

        internal static Reply Get(string path, string acceptEncoding = null)
        {
            var request = (HttpWebRequest)WebRequest.Create(_site + path);
            if (acceptEncoding != null)
                request.Headers["Accept-Encoding"] = acceptEncoding;

            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                // A WebException that carries a response, such as a 4xx or 5xx status, becomes an
                // ordinary reply; one without a response still throws.
                response = (HttpWebResponse)e.Response;
            }

            using (response)
            using (var body = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(body);
                return new Reply { Status = (int)response.StatusCode, Headers = response.Headers, Body = body.ToArray() };
            }
        }

        /// <summary>
        /// Holds the status, headers and full body of one response; Text decodes the body as UTF-8.
        /// </summary>
        internal class Reply
        {
            public int Status;
            public WebHeaderCollection Headers;
            public byte[] Body;

            public string Text
            {
                get { return Encoding.UTF8.GetString(Body); }
            }
        }
    }
}
