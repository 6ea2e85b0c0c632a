using System;
using System.IO;

namespace Shinkansen.Extensions
{
    public static class StreamExtensions
    {
        /// <summary>
        /// Copies the contents of one stream to another.
        /// </summary>
        /// <param name="src">Source stream.</param>
        /// <param name="dest">Destination stream.</param>
        public static void CopyTo(this Stream src, Stream dest)
        {
            // A seekable stream with nothing left gives a zero-size buffer.
            int bufferSize = src.CanSeek ? Math.Min((int)(src.Length - src.Position), 8192) : 8192;
            byte[] buffer = new byte[bufferSize];
            int bytesRead;
            do
            {
                bytesRead = src.Read(buffer, 0, buffer.Length);
                dest.Write(buffer, 0, bytesRead);
            }
            while (bytesRead != 0);
        }

        /// <summary>
        /// Copies the contents of one <see cref="MemoryStream" /> to another stream.
        /// </summary>
        /// <param name="src">The source <see cref="MemoryStream" />.</param>
        /// <param name="dest">The destination stream.</param>
        public static void CopyTo(this MemoryStream src, Stream dest)
        {
            // ToArray, unlike GetBuffer, also reads a stream whose buffer is not exposed.
            dest.Write(src.ToArray(), (int)src.Position, (int)(src.Length - src.Position));
        }

        /// <summary>
        /// Copies the contents of one stream to another <see cref="MemoryStream" />.
        /// </summary>
        /// <param name="src">The source stream.</param>
        /// <param name="dest">The destination <see cref="MemoryStream" />.</param>
        public static void CopyTo(this Stream src, MemoryStream dest)
        {
            // A destination whose buffer is not exposed is written through Write instead.
            if (src.CanSeek && dest.TryGetBuffer(out ArraySegment<byte> _))
            {
                int position = (int)dest.Position;
                int end = (int)(src.Length - src.Position) + position;
                dest.SetLength(end);
                while (position < end)
                {
                    // Reads straight into dest's buffer after SetLength has grown it.
                    position += src.Read(dest.GetBuffer(), position, end - position);
                }
                dest.Position = end;
            }
            else
            {
                src.CopyTo((Stream)dest);
            }
        }
    }
}
