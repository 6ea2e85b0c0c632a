using System;
using System.Text;
using System.Web;
using Shinkansen.Model;
using Shinkansen.Support;

namespace Shinkansen.Model
{
    /// <summary>
    /// Represents a compressing decorator for <see cref="IStaticResource"/> 
    /// </summary>
    public class CompressedStaticResource : IStaticResource
    {
        private readonly IStaticResource _resource;
        private readonly ResourceInformation _ri;

        /// <summary>
        /// Initializes a new instance of the <see cref="CompressedStaticResource"/> class.
        /// </summary>
        /// <param name="ri">An instance of <see cref="ResourceInformation"/>.</param>
        /// <param name="resource">An instance of <see cref="IStaticResource"/>.</param>
        public CompressedStaticResource(IStaticResource resource,
                                        ResourceInformation ri)
        {
            _resource = resource;
            _ri = ri;
        }

        /// <inheritdoc />
        public byte[] GetContent()
        {
            byte[] content = _resource.GetContent();
            // The token's mode decides the algorithm; HeaderSetup labels the body by the same test.
            if (IsAcceptedBy(HttpContext.Current.Request) && _ri.Compress)
            {
                var compressor = new HttpCompressor(_ri.CompressionMode);
                content = compressor.Compress(content);
            }
            return content;
        }

        /// <summary>
        /// Gets a value indicating whether the client of the request takes compressed content:
        /// any non-empty Accept-Encoding value counts as support.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns><c>true</c> if the content of the response is compressed; otherwise, <c>false</c>.</returns>
        public static bool IsAcceptedBy(HttpRequest request)
        {
            return !String.IsNullOrEmpty(request.Headers["Accept-Encoding"]);
        }
    }
}
