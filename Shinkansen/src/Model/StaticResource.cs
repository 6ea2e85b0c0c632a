using System;
using System.IO;
using System.Linq;
using System.Text;
using Shinkansen.Support;

namespace Shinkansen.Model
{
    /// <summary>
    /// Represents a web resource that is to be streamed.
    /// </summary>
    internal class StaticResource : IStaticResource
    {
        private readonly ResourceInformation _ri;
        private readonly PathResolver _pathResolver;

        /// <summary>
        /// Initializes a new instance of the <see cref="StaticResource" /> class.
        /// </summary>
        /// <param name="ri">The <see cref="ResourceInformation" />.</param>
        public StaticResource(ResourceInformation ri)
        {
            _ri = ri;
            _pathResolver = new PathResolver();
        }

        /// <summary>
        /// Retrieves the content of the web resource.
        /// </summary>
        /// <returns>
        /// Byte array containing the content of the resource.
        /// </returns>
        /// <exception cref="System.IO.FileNotFoundException">If the file is not found.</exception>
        public byte[] GetContent()
        {
            byte[] result;

            using (var content = new MemoryStream())
            {
                // Files are joined byte for byte with no separator, so a script without a trailing
                // newline or semicolon runs into the next one.
                foreach (var path in _ri.Paths)
                {
                    var absolute = _pathResolver.ToAbsolute(path);
                    var physical = _pathResolver.ToPhysical(absolute);

                    // Rechecked because files may be removed after the token was issued.
                    if (!File.Exists(physical))
                    {
                        throw new FileNotFoundException(
                            String.Format("File '{0}' is not found.", path));
                    }

                    var sourceArray = ReadContentAsBinary(physical);
                    content.Write(sourceArray, 0, sourceArray.Length);
                }

                result = content.ToArray();
            }

            return result;
        }

        private byte[] ReadContentAsBinary(string physicalPath)
        { 
            byte[] content;

            switch (_ri.ResourceType)
            {
                case Core.ResourceType.Image:
                    content = File.ReadAllBytes(physicalPath);
                    break;
                case Core.ResourceType.JavaScript:
                case Core.ResourceType.Css:
                    // Decoding and re-encoding as UTF-8 drops any byte order mark, so one cannot
                    // appear in the middle of combined output.
                    content = Encoding.UTF8.GetBytes(File.ReadAllText(physicalPath, Encoding.UTF8));
                    break;
                default:
                    throw new InvalidOperationException(
                        String.Format("Minification for resource type '{0}' is not supported.", _ri.ResourceType));
            }
            return content;
        }
    }
}
