/*
 * Turns resource paths into application-rooted virtual paths and then into file-system paths.
 */
using System;
using System.Web;

namespace Shinkansen.Support
{
    public class PathResolver
    {
        public string ToAbsolute(string relativePath)
        {
            if (String.IsNullOrEmpty(relativePath))
                throw new ArgumentNullException("relativePath");

            var result = relativePath;
            bool isAbsolute = VirtualPathUtility.IsAbsolute(result);
            bool isAppRelative = VirtualPathUtility.IsAppRelative(result);

            // A plain relative path is taken from the application root: with the application at
            // "/app", "js/a.js" becomes "~/js/a.js" and then "/app/js/a.js".
            if (!isAbsolute && !isAppRelative) // Make sure it starts with ~/
            {
                result = "~/" + result;
            }

            return VirtualPathUtility.ToAbsolute(result);
        }

        public string ToPhysical(string absolutePath)
        {
            return HttpContext.Current.Server.MapPath(absolutePath);
        }
    }
}
