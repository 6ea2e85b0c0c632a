/*
 * Turns an ImageReference into a self-closing img tag whose src points at PathToAxd, carrying a
 * query string built from the image. Run composes the query string builders, fills the query
 * string, renders the tag and then passes it to the callback.
 */
using System;
using System.Web.Mvc;
using System.Web.Routing;
using Shinkansen.Core;
using Shinkansen.Model;
using Shinkansen.Runtime;
using Shinkansen.UI;

namespace Shinkansen.Mvc
{
    public class ImageTagBuilder : TagBuilderBase
    {
        private readonly ImageReference _image;
        private readonly Action<string> _registrationCallback;

        public ImageTagBuilder(ImageReference image, Action<string> registrationCallback)
        {
            _image = image;
            _registrationCallback = registrationCallback;
        }

        public override void Run()
        {
            var queryStringBuilder = new QueryStringForImageBuilder(new IndividualQueryStringBuilder(_image));
            var qs = new EncryptedQueryString();

            queryStringBuilder.ConstructQueryString(qs);

            var imageTag = BuildImageTag(qs);

            _registrationCallback(imageTag);
        }

        private string BuildImageTag(QueryString qs)
        {
            var tag = new TagBuilder("img");

            var src = string.Format("{0}?{1}={2}", PathToAxd, Tokens.SecureToken, qs);

            tag.MergeAttribute("src", src);
            tag.MergeAttribute("alt", _image.AltText);
            // MergeAttributes does not replace keys that already exist, so the src and alt set
            // above win over same-named htmlAttributes; a null attributes object gives an empty
            // dictionary.
            tag.MergeAttributes(new RouteValueDictionary(_image.HtmlAttributes));

            return tag.ToString(TagRenderMode.SelfClosing);
        }
    }
}
