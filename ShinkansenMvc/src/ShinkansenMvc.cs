using System;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using Shinkansen.Core;
using Shinkansen.UI;
using Shinkansen.Web.UI.WebControls;

namespace Shinkansen.Mvc
{
    public static class ShinkansenMvc
    {
        /// <summary>
        /// Uses the default options.
        /// </summary>
        public static MvcHtmlString Includes(Action<IResourceCollector> collector)
        {
            return Includes(collector, ShinkansenOptions.Default);
        }

        public static MvcHtmlString Includes(Action<IResourceCollector> collector, ShinkansenOptions options)
        {
            if (collector == null)
            {
                throw new ArgumentNullException("collector", "The collector delegate may not be null.");
            }

            if (options == null)
            {
                throw new ArgumentNullException("options", "The 'options' parameter may not be null. You may pass ShinkansenOptions.Default instead.");
            }

            // collect all the JavaScript and CSS includes there may be
            var resourceCollector = new ResourceCollector();
            // The caller's delegate runs synchronously here; every AddJs or AddCss call must
            // happen inside it.
            collector(resourceCollector);

            // wrap the path strings in a simple JavaScriptInclude class to ease the work for the tag builder
            var javaScriptIncludes = resourceCollector.JavaScript.Select(js => new JavaScriptInclude(js));

            // do the same with the CSS path strings and CssInclude
            var cssIncludes = resourceCollector.Css.Select(css => new CssInclude(css));

            // collect the JavaScript tags
            var markup = new StringBuilder();
            Action<string> collectJavaScriptTag = tag => markup.Append(tag);

            // collect the CSS tags
            Action<string> collectCssTag = tag => markup.Append(tag);

            // JavaScript runs first, so all script tags precede the stylesheet tags in the shared
            // buffer.
            new JavaScriptTagBuilder(options, javaScriptIncludes, collectJavaScriptTag).Run();
            new CssTagBuilder(options, cssIncludes, collectCssTag).Run();

            // Wrapped as MvcHtmlString so Razor emits the markup without HTML-encoding it again.
            return new MvcHtmlString(markup.ToString());
        }
    }
}
