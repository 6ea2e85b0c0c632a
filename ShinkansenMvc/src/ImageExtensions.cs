/*
 * Renders an img tag through HtmlHelper extension methods by packing the path, alt text and
 * optional attributes into an ImageReference and handing it to ImageTagBuilder. The builder
 * produces the markup in Run and passes it back through a callback, which the helper captures in a
 * local variable and returns.
 */
using System;
using System.Web.WebPages.Html;
using Shinkansen.Model;
using Shinkansen.Runtime;
using Shinkansen.UI;
using Shinkansen.Web.UI.WebControls;

namespace Shinkansen.Mvc
{
    public static class ImageExtensions
    {
        public static string Image(this HtmlHelper helper, string path, string alternateText)
        {
            return Image(helper, path, alternateText, null);
        }

        public static string Image(this HtmlHelper helper, string path, string alternateText, object htmlAttributes)
        {
            string imageTag = null;

            var imageReference = new ImageReference(path, alternateText, htmlAttributes);
            // Run invokes this callback before it returns, so imageTag is set by the time it is
            // read below; if Run never called it, null would be returned.
            Action<string> registrationCallback = tag => imageTag = tag;
            var tagBuilder = new ImageTagBuilder(imageReference, registrationCallback);

            tagBuilder.Run();

            return imageTag;
        }
    }

    public class ImageReference : IStaticInclude
    {
        public ImageReference()
        {

        }
        public ImageReference(string path, string altText)
        {
            Path = path;
            AltText = altText;
        }

        public ImageReference(string path, string altText, object htmlAttributes)
        {
            Path = path;
            AltText = altText;
            HtmlAttributes = htmlAttributes;
        }

        public string Path { get; set; }

        public string AltText { get; set; }

        public object HtmlAttributes { get; set; }
    }
}
