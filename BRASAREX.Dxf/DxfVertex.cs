/*
 * DxfVertex reads and writes a POLYLINE vertex. It consumes the 0/VERTEX pair, takes layer, handle
 * and coordinates from codes 8, 5, 10, 20 and 30 in any order, and skips every other pair until
 * the next code 0. DxfVertex2D is a plain X/Y pair with value equality, so vertices can be
 * compared or used as set and dictionary keys.
 */
using System;
using System.Globalization;
using System.IO;

namespace BRASAREX.Dxf
{
    /// <summary>
    /// A VERTEX of a POLYLINE: the cursor starts on its 0/VERTEX pair and the read stops at the
    /// next code 0.
    /// </summary>
    public class DxfVertex : DxfEntity
    {
        public const string VertexStart = "VERTEX";

        public override string StartElement => VertexStart;

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public override bool ReadDxf(IDxfReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            // The result is false if the start pair cannot be read, and later failures are ANDed
            // in without stopping the read.
            var result = new DxfElement(0).ReadDxf(reader);
            // The loop stops at the next code 0, when the following line is ENDSEC, or at the end
            // of input.
            while (reader.CurrentLine != "0" && reader.NextLine != "ENDSEC" && reader.CurrentLine != null)
            {
                if (reader.CurrentLine == "8")
                {
                    result &= ReadStringValue(reader, value => Layer = value);
                }
                else if (reader.CurrentLine == "5")
                {
                    result &= ReadStringValue(reader, value => Id = value);
                }
                else if (reader.CurrentLine == "10")
                {
                    result &= ReadCoordinate(reader, value => X = value);
                }
                else if (reader.CurrentLine == "20")
                {
                    result &= ReadCoordinate(reader, value => Y = value);
                }
                else if (reader.CurrentLine == "30")
                {
                    result &= ReadCoordinate(reader, value => Z = value);
                }
                else
                {
                    // Any other code is skipped together with its value, so the cursor stays on a
                    // code line.
                    reader.ReadLine();
                    reader.ReadLine();
                }
            }

            return result;
        }

        public override void WriteDxf(StreamWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            // Only the handle, layer and coordinates are written. Pairs skipped while reading are
            // not kept and do not reappear.
            writer.WriteLine(0); writer.WriteLine(StartElement);
            writer.WriteLine(5); writer.WriteLine(Id);
            writer.WriteLine(8); writer.WriteLine(Layer);
            writer.WriteLine(10); writer.WriteLine(X.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(20); writer.WriteLine(Y.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(30); writer.WriteLine(Z.ToString(CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// A vertex of an LWPOLYLINE (codes 10 and 20). Two vertices at the same point are equal.
    /// </summary>
    public class DxfVertex2D
    {
        public double X { get; set; }
        public double Y { get; set; }

        public override bool Equals(object obj)
        {
            // Coordinates are compared exactly, so 1.0 and 1.0000001 differ. double.Equals treats
            // NaN as equal to NaN, so two NaN vertices compare equal.
            return obj is DxfVertex2D other && other.X.Equals(X) && other.Y.Equals(Y);
        }

        public override int GetHashCode()
        {
            // Multiplying Y's hash by 397 before the XOR keeps (a, b) and (b, a) from always
            // hashing alike. Equal vertices still give equal hashes. X and Y are settable, so a
            // vertex changed while used as a key is no longer found.
            return X.GetHashCode() ^ (Y.GetHashCode() * 397);
        }
    }
}
