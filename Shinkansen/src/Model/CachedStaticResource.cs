using System;
using System.Web;
using System.Web.Caching;

namespace Shinkansen.Model
{
    /// <summary>
    /// Represents a caching decorator for <see cref="IStaticResource"/>.
    /// </summary>
    public class CachedStaticResource : IStaticResource
    {
        private static readonly object _syncRoot = new object();
        private readonly IStaticResource _resource;
        private readonly ResourceInformation _ri;

        /// <summary>
        /// Initializes a new instance of the <see cref="CachedStaticResource"/> class.
        /// </summary>
        /// <param name="ri">An instance of <see cref="ResourceInformation"/>.</param>
        /// <param name="resource">An instance of <see cref="IStaticResource"/>.</param>
        public CachedStaticResource(IStaticResource resource,
                                    ResourceInformation ri)
        {
            _resource = resource;
            _ri = ri;
        }

        /// <inheritdoc />
        public byte[] GetContent()
        {
            // The re-encrypted token is the cache key; it is stable because the IV is derived from
            // the plaintext. Clients that take compressed content get a variant of their own.
            string cacheKey = _ri.OriginalToken +
                (CompressedStaticResource.IsAcceptedBy(HttpContext.Current.Request) ? "|z" : "");
            var webCache = HttpRuntime.Cache;

            var result = (byte[])webCache[cacheKey];

            if (result == null)
            {
                // Double-checked lock: the second read stops parallel misses from rebuilding the
                // same content; one static lock serialises all misses.
                lock (_syncRoot)
                {
                    result = (byte[])webCache[cacheKey];

                    if (result == null)
                    {
                        result = _resource.GetContent();

                        // Sliding one-hour expiry.
                        webCache.Insert(cacheKey,
                                        result,
                                        null,
                                        Cache.NoAbsoluteExpiration,
                                        TimeSpan.FromHours(1));
                    }
                }
            }

            return result;
        }
    }
}
