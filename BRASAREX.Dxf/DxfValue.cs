/*
 * Reads and writes a single group code together with its value text. ToString shows the pair as
 * "code: value", for example "8: 0".
 */
using System;
using System.Globalization;
using System.IO;

namespace BRASAREX.Dxf
{
    /// <summary>
    /// One group code/value pair. The cursor starts on the code line; a successful read consumes
    /// both lines, a failed one consumes nothing.
    /// </summary>
    public class DxfValue : IDxfSerializable
    {
        public int Code { get; set; }

        public string Value { get; set; }

        public bool ReadDxf(IDxfReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            int code;
            // Both lines must be present. A null NextLine, or a code line that does not parse as
            // an integer, returns false before anything is assigned or consumed. Integer style
            // accepts surrounding whitespace and a sign, so " 10" parses.
            if (reader.NextLine == null
                || !Int32.TryParse(reader.CurrentLine, NumberStyles.Integer, CultureInfo.InvariantCulture, out code))
            {
                return false;
            }

            Code = code;
            // The value is taken before the two ReadLine calls move the cursor past the pair.
            Value = reader.NextLine;
            reader.ReadLine();
            reader.ReadLine();
            return true;
        }

        public void WriteDxf(StreamWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            // Writing is the inverse of a read: the code line, then the value line.
            writer.WriteLine(Code);
            writer.WriteLine(Value);
        }

        public override string ToString()
        {
            return String.Format("{0}: {1}", Code, Value);
        }
    }
}
