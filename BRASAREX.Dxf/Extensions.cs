/*
 * Bridges any IDxfSerializable and an in-memory string in both directions. ConvertToString writes
 * the object into a memory stream and reads the text back out; TryToReadFromString encodes the
 * string into a memory stream, wraps it in a DxfStreamReader and returns the result of ReadDxf.
 */
using System;
using System.IO;
using System.Text;

namespace BRASAREX.Dxf
{
    public static class Extensions
    {
        public static string ConvertToString(this IDxfSerializable dxfObject)
        {
            if (dxfObject == null)
            {
                throw new ArgumentNullException(nameof(dxfObject));
            }

            var content = "";
            using (var stream = new MemoryStream())
            {
                // StreamWriter on a stream uses UTF-8 by default, which the StreamReader below
                // also assumes.
                var writer = new StreamWriter(stream as Stream);

                dxfObject.WriteDxf(writer);

                // Flushing pushes buffered text into the stream; without it the read-back could be
                // empty or cut short.
                writer.Flush();

                // Rewinding is needed because writing left the position at the end.
                stream.Position = 0;

                content = new StreamReader(stream).ReadToEnd();
            }

            return content;
        }

        public static bool TryToReadFromString(this IDxfSerializable dxfObject, string str)
        {
            if (dxfObject == null)
            {
                throw new ArgumentNullException(nameof(dxfObject));
            }

            if (str == null)
            {
                throw new ArgumentNullException(nameof(str));
            }

            // Argument, format, not-supported and invalid-operation errors while reading become a
            // false result; any other exception reaches the caller.
            try
            {
                using (var mem = new MemoryStream())
                {
                    // Encoding.Default depends on the platform, so non-ASCII text may not give the
                    // same bytes everywhere.
                    var data = Encoding.Default.GetBytes(str);
                    mem.Write(data, 0, data.Length);
                    mem.Position = 0;

                    var reader = new DxfStreamReader(mem);
                    return dxfObject.ReadDxf(reader);
                }
            }
            catch (ArgumentException) { return false; }
            catch (FormatException) { return false; }
            catch (NotSupportedException) { return false; }
            catch (InvalidOperationException) { return false; }
        }
    }
}
