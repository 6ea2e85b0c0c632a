/*
 * Gathers JavaScript and CSS paths into two separate lists, in the order they are added, to be
 * read later through the JavaScript and Css properties.
 */
using System;
using System.Collections.Generic;

namespace Shinkansen.Mvc
{
    public class ResourceCollector : IResourceCollector
    {
        public void AddJs(string path)
        {
            // Null or empty paths throw at once; duplicates are kept, so adding the same path
            // twice lists it twice.
            if (string.IsNullOrEmpty(path))
            {
                throw new InvalidOperationException("The path to this JavaScript resource is not set.");
            }

            _js.Add(path);
        }

        public void AddCss(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new InvalidOperationException("The path to this Css resource is not set.");
            }

            _css.Add(path);
        }

        public IEnumerable<string> JavaScript
        {
            get { return _js; }
        }

        public IEnumerable<string> Css
        {
            get { return _css; }
        }

        List<string> _js = new List<string>();
        List<string> _css = new List<string>();
    }
}
