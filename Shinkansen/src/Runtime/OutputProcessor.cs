using System.Web;
using Shinkansen.Model;

namespace Shinkansen.Runtime
{
    /// <summary>
    /// Responsible for modifying the output of the request before it is sent
    /// to the client.
    /// </summary>
    public class OutputProcessor
    {
        private readonly HttpContext _context;
        private readonly HeaderSetup _headers;

        /// <summary>
        /// Initializes a new instance of the <see cref="OutputProcessor" /> class.
        /// </summary>
        /// <param name="context">The http context.</param>
        /// <param name="resourceInfo">The <see cref="ResourceInformation" />.</param>
        public OutputProcessor(HttpContext context, ResourceInformation resourceInfo)
        {
            _context = context;
            _headers = new HeaderSetup(context, resourceInfo);
        }

        /// <summary>
        /// Sets the appropriate headers before sending the content to the client.
        /// </summary>
        public void SetHeaders()
        {
            // Headers are set only after content has been produced, so a failure while building
            // content sends none of them.
            _headers.SetContentEncodingHeader();
            _headers.SetCachingHeaders();
            _headers.SetContentTypeHeader();
        }

        /// <summary>
        /// Sends the content to the client.
        /// </summary>
        /// <param name="finalOutput">The containing byte array.</param>
        public void SendContent(byte[] finalOutput)
        {
            // An empty result is sent as 204 with no body.
            if (finalOutput.Length == 0)
            {
                _context.Response.StatusCode = 204; 
            }
            else
            {
                _context.Response.BinaryWrite(finalOutput);
            }
            // Response.End ends the request by throwing ThreadAbortException.
            _context.Response.End();
        }
    }
}
