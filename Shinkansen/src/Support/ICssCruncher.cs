namespace Shinkansen.Support
{
    /// <summary>
    /// Represents an engine for crunching CSS resources.
    /// </summary>
    public interface ICssCruncher
    {
        /// <summary>
        /// Executes crunching of the specified content.
        /// </summary>
        /// <param name="content">The content that is to be crunched.</param>
        /// <returns>Crunched content.</returns>
        byte[] Process(byte[] content);
    }
}
