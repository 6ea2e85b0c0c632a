namespace Shinkansen.Core
{
    /// <summary>
    /// Accessor class for strongly-typed tokens
    /// </summary>
    public class Tokens
    {
        /// <summary>
        /// Specifies the name of the query string key-value pair for the secured token in query string.
        /// </summary>
        public const string SecureToken = "t";

        /// <summary>
        /// Specifies the name of the query string key-value pair for the resource path.
        /// </summary>
        public const string Path = "p";

        /// <summary>
        /// Specifies the name of the query string key-value pair for the compression type.
        /// </summary>
        public const string Compression = "z";

        /// <summary>
        /// Specifies the name of the query string key-value pair for the timestamp in query string.
        /// </summary>
        public const string Timestamp = "d";

        /// <summary>
        /// Specifies the name of the query string key-value pair for the crunching flag.
        /// </summary>
        public const string Crunch = "c";

        /// <summary>
        /// Specifies the name of the query string key-value pair for the file type.
        /// </summary>
        public const string FileType = "ft";

        /// <summary>
        /// Specifies the value for the 'gzip' compression.
        /// </summary>
        public const string GzipCompression = "g";

        /// <summary>
        /// Specifies the value for the 'deflate' compression.
        /// </summary>
        public const string DeflateCompression = "d";

        /// <summary>
        /// Specifies the value for the 'javascript' file type.
        /// </summary>
        public const string JavaScript = "j";

        /// <summary>
        /// Specifies the value for the CSS file type.
        /// </summary>
        public const string Css = "c";


        /// <summary>
        /// Specifies the value for the image file type.
        /// </summary>
        public const string Image = "i";
    }
}
