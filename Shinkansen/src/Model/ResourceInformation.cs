using System;
using System.Collections.Generic;
using Shinkansen.Core;
using Shinkansen.Runtime;

namespace Shinkansen.Model
{
    /// <summary>
    /// Represents an information about web resource that is to be streamed.
    /// </summary>
    public class ResourceInformation
    {
        private readonly EncryptedQueryString _tokens;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceInformation"/> class.
        /// </summary>
        /// <param name="queryString">The query string.</param>
        public ResourceInformation(string queryString)
        {
            // A missing 't' key or a bad token fails here, before any file is read.
            var qs = new QueryString(queryString);
            string encToken;
            qs.TryGetValue(Tokens.SecureToken, out encToken);

            if (String.IsNullOrEmpty(encToken))
                throw new InvalidOperationException("Missing encrypted token of the resource.");

            // Decrypting validates the tag, so a forged or altered token throws
            // CryptographicException.
            _tokens = new EncryptedQueryString(encToken);
        }

        /// <summary>
        /// Gets the original encrypted token.
        /// </summary>
        /// <value>The original token.</value>
        public string OriginalToken 
        { 
            // Encrypts again on every read; the same pairs give the same token only while key
            // order and keys stay the same.
            get { return _tokens.ToString(); }
        }

        /// <summary>
        /// Gets a value indicating whether the stream should be crunched.
        /// </summary>
        /// <value><c>true</c> if is stream is to be crunched; otherwise, <c>false</c>.</value>
        public bool Crunch
        {
            get
            {
                return _tokens.ContainsKey(Tokens.Crunch) &&
                       Convert.ToBoolean(_tokens[Tokens.Crunch]);
            }
        }

        /// <summary>
        /// Gets the collection of paths of resources.
        /// </summary>
        /// <value>The paths.</value>
        public IEnumerable<string> Paths
        {
            // Indexing throws KeyNotFoundException when 'p' is missing; an empty 'p' yields one
            // empty path.
            get { return _tokens[Tokens.Path].Split('|'); }
        }

        /// <summary>
        /// Gets a value indicating whether the stream should be compressed.
        /// </summary>
        /// <value><c>true</c> if compression is to be performed; otherwise, <c>false</c>.</value>
        public bool Compress
        {
            get { return CompressionMode != HttpCompressionMode.None; }
        }

        /// <summary>
        /// Gets the compression mode.
        /// </summary>
        /// <value>The compression mode.</value>
        /// <exception cref="InvalidOperationException">If specified compression mode is not recognized.</exception>
        public HttpCompressionMode CompressionMode
        {
            get
            {
                if (!_tokens.ContainsKey(Tokens.Compression))
                {
                    return HttpCompressionMode.None;
                }
                else
                {
                    switch (_tokens[Tokens.Compression])
                    {
                        case Tokens.GzipCompression:
                            return HttpCompressionMode.GZip;
                        case Tokens.DeflateCompression:
                            return HttpCompressionMode.Deflate;
                    }
                }
                // An unknown 'z' value falls through to here.
                throw new InvalidOperationException(
                    String.Format("Unrecognized HTTP compression mode '{0}'.", _tokens[Tokens.Compression]));
            }
        }

        /// <summary>
        /// Gets the type of the resource.
        /// </summary>
        /// <value>The type of the resource.</value>
        /// <exception cref="InvalidOperationException">If resource type is not recognized.</exception>
        public ResourceType ResourceType
        {
            get
            {
                // A missing 'ft' throws KeyNotFoundException rather than reaching the default
                // branch.
                var type = _tokens[Tokens.FileType];
                switch (type)
                {
                    case Tokens.JavaScript:
                        return ResourceType.JavaScript;
                    case Tokens.Css:
                        return ResourceType.Css;
                    case Tokens.Image:
                        return ResourceType.Image;
                    default:
                        throw new InvalidOperationException(
                            String.Format("Unrecognized resource type '{0}'.", type));
                }
            }
        }
    }
}
