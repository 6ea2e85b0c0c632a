namespace Shinkansen.Web.UI.WebControls
{
    /// <summary>
    /// Represents a JavaScript file that a page includes through the resource handler.
    /// </summary>
    public class JavaScriptInclude : IStaticInclude
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JavaScriptInclude"/> class.
        /// </summary>
        public JavaScriptInclude()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="JavaScriptInclude"/> class.
        /// </summary>
        /// <param name="path">The path of the script.</param>
        public JavaScriptInclude(string path)
        {
            this.Path = path;
        }

        #region IStaticInclude Member

        /// <inheritdoc />
        public string Path { get; set; }

        #endregion
    }
}
