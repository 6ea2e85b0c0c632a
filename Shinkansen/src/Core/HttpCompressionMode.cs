namespace Shinkansen.Core
{
    /// <summary>
    /// Specifies the HTTP compression that is applied to a response.
    /// </summary>
    public enum HttpCompressionMode
    {
        /// <summary>
        /// The response is not compressed.
        /// </summary>
        None,

        /// <summary>
        /// The response is compressed with 'deflate'.
        /// </summary>
        Deflate,

        /// <summary>
        /// The response is compressed with 'gzip'.
        /// </summary>
        GZip
    }
}
