using Shinkansen.Crunchers;
using Shinkansen.Model;
using Shinkansen.Support;

namespace Shinkansen.Runtime
{
    /// <summary>
    /// Custom HTTP handler that handles the static resource requests such as CSS and JS.
    /// </summary>
    public class StaticResourceHandler : System.Web.IHttpHandler
    {
        /// <summary>
        /// Enables processing of HTTP Web requests by a 
        /// custom HttpHandler that implements the IHttpHandler interface.
        /// </summary>
        /// <param name="context">An <see cref="System.Web.HttpContext" /> object that provides 
        /// references to the intrinsic server objects 
        /// (for example, Request, Response, Session, and Server) used to service HTTP requests.
        /// </param>
        public void ProcessRequest(System.Web.HttpContext context)
        {
            // Query includes the leading '?'; the regex in QueryString ignores it.
            var ri = new ResourceInformation(context.Request.Url.Query);
            var output = new OutputProcessor(context, ri);

            var cruncherBuilder = CruncherBuilder.Current;
            ICssCruncher cssCruncher = cruncherBuilder.GetCssCruncher();
            IJsCruncher jsCruncher = cruncherBuilder.GetJsCruncher();

            // Order matters: files are read, then crunched, then compressed, then cached, so the
            // cache holds the final bytes.
            IStaticResource resource = new CachedStaticResource(
                        new CompressedStaticResource(
                                // Retrieve the content of the static resource
                                new CrunchedStaticResource(
                                        new StaticResource(ri), 
                                        jsCruncher, 
                                        cssCruncher,
                                        ri), ri), ri);

            byte[] finalOutput = resource.GetContent();

            output.SetHeaders();
            output.SendContent(finalOutput);
        }

        /// <summary>
        /// Gets a value indicating whether another request can use the 
        /// <see cref="System.Web.IHttpHandler" /> instance.
        /// </summary>
        /// <remarks>
        /// Always returns <c>true</c>, as in this particular case it is safe to reuse handler.
        /// </remarks>
        public bool IsReusable
        {
            // The handler keeps no per-request fields, so one instance can be shared.
            get { return true; }
        }
    }
}
