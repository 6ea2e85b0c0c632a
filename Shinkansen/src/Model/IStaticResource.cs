namespace Shinkansen.Model
{
    /// <summary>
    /// Represents a web resource that is to be streamed.
    /// </summary>
    public interface IStaticResource
    {
        /// <summary>
        /// Retrieves the content of the web resource.
        /// </summary>
        /// <returns>Byte array containing the content of the resource.</returns>
        byte[] GetContent();
    }
}
