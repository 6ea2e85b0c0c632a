using System.Web;
using Shinkansen.Support;

namespace Shinkansen.Runtime
{
    /// <summary>
    /// Represents an enrypted query strings
    /// </summary>
    public class EncryptedQueryString : QueryString
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EncryptedQueryString"/> class.
        /// </summary>
        public EncryptedQueryString()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EncryptedQueryString" /> class.
        /// </summary>
        /// <param name="queryString">The encrypted, URL-token encoded query string.</param>
        public EncryptedQueryString(string queryString)
            : base(new Cryptography().Decrypt(HttpServerUtility.UrlTokenDecode(queryString)))
        { }

        /// <summary>
        /// Retrieves the encrypted, URL-token encoded string of query string key-value pairs.
        /// </summary>
        /// <returns>An encrypted token of key-value pairs separated by '&amp;'.</returns>
        public override string ToString()
        {
            // The token is URL-safe base64 of IV, ciphertext and tag.
            var queryString = base.ToString();
            var encToken = new Cryptography().Encrypt(queryString);
            return HttpServerUtility.UrlTokenEncode(encToken);
        }
    }
}
