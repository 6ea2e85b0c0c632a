using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web;
using System.IO;
using Shinkansen.Core;
using Shinkansen.Model;

namespace Shinkansen.Runtime
{
    /// <summary>
    /// Responsible for setting up headers that specify the needed
    /// proerties, such as 'content-type' or 'content-encoding'.
    /// </summary>
    public class HeaderSetup
    {
        private readonly HttpContext _context;
        private readonly ResourceInformation _resourceInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="HeaderSetup" /> class.
        /// </summary>
        /// <param name="context">The http context.</param>
        /// <param name="resourceInfo">The <see cref="ResourceInformation" /> instance.</param>
        public HeaderSetup(HttpContext context, ResourceInformation resourceInfo)
        {
            _context = context;
            _resourceInfo = resourceInfo;
        }

        /// <summary>
        /// Sets the content type header.
        /// </summary>
        /// <exception cref="InvalidOperationException">If unsuported resource type is being streamed.</exception>
        public void SetContentTypeHeader()
        {
            string contentType;

            switch (_resourceInfo.ResourceType)
            {
                case ResourceType.Css:
                    contentType = "text/css";
                    break;
                case ResourceType.JavaScript:
                    contentType = "text/javascript";
                    break;
                case ResourceType.Image:
                    // The type comes from the first path's extension, e.g. "a.png" gives
                    // "image/png"; "jpg" gives "image/jpeg" and "svg" "image/svg+xml".
                    contentType = GetImageMimeType(_resourceInfo.Paths);
                    break;
                default:
                    throw new InvalidOperationException(
                        String.Format("Unsupported resource type '{0}'.", _resourceInfo.ResourceType));
            }

            _context.Response.ContentType = contentType;
        }

        private string GetImageMimeType(IEnumerable<string> paths)
        {
            var name = paths.FirstOrDefault();

            if (String.IsNullOrEmpty(name))
                throw new InvalidOperationException("No image path specified.");

            var ext = Path.GetExtension(name).Trim('.');
            if (ext == "jpg")
                ext = "jpeg";
            else if (ext == "svg")
                ext = "svg+xml";

            return String.Format("image/{0}", ext);
        }

        /// <summary>
        /// Sets the content encoding header.
        /// </summary>
        public void SetContentEncodingHeader()
        {
            // Labels the body as CompressedStaticResource built it: plain for a client that takes
            // no compressed content.
            if (!CompressedStaticResource.IsAcceptedBy(_context.Request))
                return;

            switch (_resourceInfo.CompressionMode)
            {
                case HttpCompressionMode.None:
                    break;
                case HttpCompressionMode.Deflate:
                    _context.Response.AppendHeader("Content-Encoding", "deflate");
                    break;
                case HttpCompressionMode.GZip:
                    _context.Response.AppendHeader("Content-Encoding", "gzip");
                    break;
            }
        }

        /// <summary>
        /// Sets the caching headers.
        /// </summary>
        public void SetCachingHeaders()
        {
            // One year, safe because the URL changes whenever a file changes.
            var expirationPeriod = TimeSpan.FromDays(365);

            var cache = _context.Response.Cache;
            cache.SetCacheability(HttpCacheability.Public);
            // Uses local server time; the framework writes the header in HTTP date format.
            cache.SetExpires(DateTime.Now.Add(expirationPeriod));
            cache.SetMaxAge(expirationPeriod);
            cache.AppendCacheExtension("must-revalidate, proxy-revalidate");
        }
    }
}
