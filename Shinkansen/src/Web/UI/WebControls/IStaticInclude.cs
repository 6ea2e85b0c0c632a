namespace Shinkansen.Web.UI.WebControls
{
    /// <summary>
    /// Represents a static file that a page includes through the resource handler.
    /// </summary>
    public interface IStaticInclude
    {
        /// <summary>
        /// Gets or sets the path of the file.
        /// </summary>
        string Path { get; set; }
    }
}
