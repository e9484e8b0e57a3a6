/*
 * Maps a DXF TEXT entity to properties and back. ReadDxf first consumes the 0/TEXT pair through
 * DxfElement, then dispatches on each group code. Known codes go to the base class's
 * ReadStringValue or ReadCoordinate, and unknown pairs are skipped two lines at a time. The result
 * is false if any step failed. WriteDxf emits the pairs in a fixed order, with numbers written in
 * the invariant culture.
 */
using System;
using System.Globalization;
using System.IO;

namespace BRASAREX.Dxf
{
    /// <summary>
    /// Text entity: insertion point 10/20/30, height 40, value 1 and rotation 50 (degrees).
    /// </summary>
    public class DxfText : DxfEntity
    {
        public const string TextStart = "TEXT";

        public override string StartElement => TextStart;

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double Height { get; set; }
        public double RotationAngle { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Reads from the 0/TEXT pair up to the next code 0 or ENDSEC, in any group order.
        /// </summary>
        public override bool ReadDxf(IDxfReader reader)
        {
            if (reader == null) throw new ArgumentNullException(nameof(reader));

            // The result starts as whether the start pair was read. The &= below keeps it false
            // once any read fails, but reading continues.
            var result = new DxfElement(0).ReadDxf(reader);
            // The loop stops at the next code 0, when the line after the cursor is ENDSEC, or at
            // the end of input. Since whole pairs are consumed, the cursor is left on a code line.
            while (reader.CurrentLine != "0" && reader.NextLine != "ENDSEC" && reader.CurrentLine != null)
            {
                if (reader.CurrentLine == "8") result &= ReadStringValue(reader, value => Layer = value);
                else if (reader.CurrentLine == "5") result &= ReadStringValue(reader, value => Id = value);
                else if (reader.CurrentLine == "1") result &= ReadStringValue(reader, value => Value = value);
                else if (reader.CurrentLine == "10") result &= ReadCoordinate(reader, value => X = value);
                else if (reader.CurrentLine == "20") result &= ReadCoordinate(reader, value => Y = value);
                else if (reader.CurrentLine == "30") result &= ReadCoordinate(reader, value => Z = value);
                else if (reader.CurrentLine == "40") result &= ReadCoordinate(reader, value => Height = value);
                else if (reader.CurrentLine == "50") result &= ReadCoordinate(reader, value => RotationAngle = value);
                else
                {
                    // An unknown code is skipped as a code line plus its value line, which keeps
                    // the cursor on pair boundaries.
                    reader.ReadLine();
                    reader.ReadLine();
                }
            }

            return result;
        }

        public override void WriteDxf(StreamWriter writer)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));

            // Code 1 is written between 40 and 50, unlike the reading order; the reader accepts
            // any order.
            writer.WriteLine(0); writer.WriteLine(StartElement);
            writer.WriteLine(5); writer.WriteLine(Id);
            writer.WriteLine(8); writer.WriteLine(Layer);

            // The invariant culture keeps '.' as the decimal separator, so 2.5 is written as "2.5"
            // even under a locale that uses a comma.
            writer.WriteLine(10); writer.WriteLine(X.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(20); writer.WriteLine(Y.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(30); writer.WriteLine(Z.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(40); writer.WriteLine(Height.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(1); writer.WriteLine(Value);
            writer.WriteLine(50); writer.WriteLine(RotationAngle.ToString(CultureInfo.InvariantCulture));
        }
    }
}
