namespace Shinkansen.Core
{
    /// <summary>
    /// Specifies the type of a static resource.
    /// </summary>
    public enum ResourceType
    {
        /// <summary>
        /// A JavaScript file.
        /// </summary>
        JavaScript,

        /// <summary>
        /// A CSS stylesheet.
        /// </summary>
        Css,

        /// <summary>
        /// An image.
        /// </summary>
        Image
    }
}
