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
            // Any non-empty Accept-Encoding value counts as support; the token's mode decides the
            // algorithm.
            bool acceptsCompressedContent =
                !String.IsNullOrEmpty(
                    HttpContext.Current.Request.Headers["Accept-Encoding"]);
            // Content-Encoding is set from the token alone, whether or not this branch runs.
            if (acceptsCompressedContent && _ri.Compress)
            {
                var compressor = new HttpCompressor(_ri.CompressionMode);
                content = compressor.Compress(content);
            }
            return content;
        }
    }
}
