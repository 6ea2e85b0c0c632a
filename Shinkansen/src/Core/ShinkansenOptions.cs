namespace Shinkansen.Core
{
    /// <summary>
    /// Represents the global-level options of Shinkansen.
    /// </summary>
    public class ShinkansenOptions
    {
        static ShinkansenOptions()
        {
            // Defaults turn on minifying, combining and GZip; per-page settings can only switch
            // these off, not turn them on.
            Default = new ShinkansenOptions()
            {
                Crunch = true,
                Combine = true,
                HttpCompressWith = HttpCompressionMode.GZip,
            };
        }

        /// <summary>
        /// Gets or sets a value indicating whether response should be minified.
        /// Setting this property to <c>false</c> overrides the equivalent
        /// property in <see cref="Shinkansen.UI.StaticResourceManager"/>.
        /// </summary>
        /// <value><c>true</c> if 'crunching' is enabled; otherwise, <c>false</c>.</value>
        public bool Crunch { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether archives should be combined.
        /// Setting this property to <c>false</c> overrides the equivalent
        /// property in <see cref="Shinkansen.UI.StaticResourceManager"/>.
        /// </summary>
        /// <value><c>true</c> if archives are to be combined; otherwise, <c>false</c>.</value>
        /// <see cref="Shinkansen.UI.StaticResourceManager.Combine"/>
        public bool Combine { get; set; }

        /// <summary>
        /// Gets or sets a HTTP compression mode that is to be used when
        /// compressing the response. 
        /// Setting this property to 
        /// <see cref="Shinkansen.Core.HttpCompressionMode.None"/> 
        /// overrides the equivalent property in 
        /// <see cref="Shinkansen.UI.StaticResourceManager"/>.
        /// </summary>
        /// <value>The <see cref="HttpCompressionMode"/> to be used when compression.</value>
        /// <see cref="StaticResourceManager.HttpCompressWith"/>
        public HttpCompressionMode HttpCompressWith { get; set; }

        /// <summary>
        /// Gets ShinkansenOptions with a default configuration.
        /// </summary>
        /// <value>The default ShinkansenOptions.</value>
        public static ShinkansenOptions Default { get; private set; }
    }
}
