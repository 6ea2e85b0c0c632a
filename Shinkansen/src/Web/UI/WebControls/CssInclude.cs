/*
 * Carries the path of a stylesheet include, set through the constructor or the Path property.
 */
namespace Shinkansen.Web.UI.WebControls
{
    public class CssInclude : IStaticInclude
    {

        public CssInclude()
        { }

        public CssInclude(string path)
        {
            this.Path = path;
        }

        #region IStaticInclude Member

        public string Path { get; set; }

        #endregion
    }
}
