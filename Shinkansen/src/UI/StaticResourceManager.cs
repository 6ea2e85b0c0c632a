using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using Shinkansen.Core;
using Shinkansen.Web.UI.WebControls;

namespace Shinkansen.UI
{
    /// <summary>
    /// WebForms control that writes the script and link tags of the files listed in its
    /// <see cref="Includes"/>, pointing at the resource handler.
    /// </summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class StaticResourceManager : Control
    {
        #region Private Fields

        private readonly List<IStaticInclude> _includes = new List<IStaticInclude>();

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="StaticResourceManager"/> class.
        /// </summary>
        public StaticResourceManager()
        {
            Crunch = true;
            Combine = true;
            HttpCompressWith = HttpCompressionMode.GZip;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether the files of this page are minified.
        /// </summary>
        /// <value><c>true</c> unless <see cref="ShinkansenOptions.Default"/> turns it off.</value>
        public bool Crunch { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the files of this page are combined into
        /// one tag per type.
        /// </summary>
        /// <value><c>true</c> unless <see cref="ShinkansenOptions.Default"/> turns it off.</value>
        public bool Combine { get; set; }

        /// <summary>
        /// Gets or sets the HTTP compression of the files of this page.
        /// </summary>
        /// <value><see cref="HttpCompressionMode.GZip"/> unless <see cref="ShinkansenOptions.Default"/> turns it off.</value>
        public HttpCompressionMode HttpCompressWith { get; set; }

        /// <summary>
        /// Gets the files that the page includes, in their order.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<IStaticInclude> Includes
        {
            get { return _includes; }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Writes the script tags, then the link tags, where the control stands.
        /// </summary>
        /// <param name="writer">The writer of the page.</param>
        protected override void Render(HtmlTextWriter writer)
        {
            // The global options can only switch off what the page leaves on.
            var global = ShinkansenOptions.Default;
            var options = new ShinkansenOptions
            {
                Crunch = Crunch && global.Crunch,
                Combine = Combine && global.Combine,
                HttpCompressWith = global.HttpCompressWith == HttpCompressionMode.None
                    ? HttpCompressionMode.None
                    : HttpCompressWith,
            };

            Action<string> write = writer.Write;
            new JavaScriptTagBuilder(options, _includes.OfType<JavaScriptInclude>(), write).Run();
            new CssTagBuilder(options, _includes.OfType<CssInclude>(), write).Run();
        }

        #endregion
    }
}
