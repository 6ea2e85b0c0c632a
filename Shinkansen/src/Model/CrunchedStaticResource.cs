using System;
using Shinkansen.Model;
using Shinkansen.Support;

namespace Shinkansen.Model
{
    /// <summary>
    /// Represents a crunching decorator for <see cref="IStaticResource"/> 
    /// </summary>
    public class CrunchedStaticResource : IStaticResource
    {
        private readonly IStaticResource _resource;
        private readonly IJsCruncher _jsCruncher;
        private readonly ICssCruncher _cssCruncher;
        private readonly ResourceInformation _ri;

        /// <summary>
        /// Initializes a new instance of the <see cref="CrunchedStaticResource" /> class.
        /// </summary>
        /// <param name="resource">The resource.</param>
        /// <param name="jsCruncher">An instance of <see cref="IJsCruncher"/>.</param>
        /// <param name="cssCruncher">An instance of <see cref="ICssCruncher"/>.</param>
        /// <param name="ri">The <see cref="ResourceInformation"/>.</param>
        public CrunchedStaticResource(IStaticResource resource,
                                      IJsCruncher jsCruncher,
                                      ICssCruncher cssCruncher,
                                      ResourceInformation ri)
        {
            _resource = resource;
            _jsCruncher = jsCruncher;
            _cssCruncher = cssCruncher;
            _ri = ri;
        }

        /// <inheritdoc />
        public byte[] GetContent()
        {
            byte[] content = _resource.GetContent();
            byte[] crunchedContent;

            // The inner content is read before the flag check, so the files are read even when
            // crunching is off.
            if (!_ri.Crunch)
                return content;

            switch (_ri.ResourceType)
            {
                case Core.ResourceType.JavaScript:
                    crunchedContent = _jsCruncher.Process(content);
                    break;
                case Core.ResourceType.Css:
                    crunchedContent = _cssCruncher.Process(content);
                    break;
                // Images with 'c' set reach this branch and throw.
                default:
                    throw new InvalidOperationException(
                        String.Format(
                            "Minification for resource type '{0}' is not supported.", _ri.ResourceType));
            }
            return crunchedContent;
        }
    }
}
