/*
 * Reads and writes one circle entity as DXF group code/value pairs, keeping layer, handle, centre
 * and radius. ReadDxf consumes the 0 group, then reads groups until the next 0 group, ENDSEC or
 * end of input, skipping unknown pairs; WriteDxf writes the kept groups back in a fixed order.
 */
using System;
using System.Globalization;
using System.IO;

namespace BRASAREX.Dxf
{
    public class DxfCircle : DxfEntity
    {
        /// <summary>
        /// Type name written after the 0 group and returned by StartElement.
        /// </summary>
        public const string CircleStart = "CIRCLE";

        public override string StartElement => CircleStart;

        /// <summary>
        /// Centre from groups 10, 20 and 30, radius from group 40; any group not found leaves 0.
        /// </summary>
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double Radius { get; set; }

        public override bool ReadDxf(IDxfReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            var result = true;

            // If the reader is not on a "0" line nothing is consumed here and the result is false,
            // though the groups that follow are still read.
            var startAsc = new DxfElement(0);
            if (!startAsc.ReadDxf(reader))
            {
                result = false;
            }
            // Stops before the next entity's 0 group or an ENDSEC so the caller can go on from
            // there; a null line means the input is exhausted.
            while (reader.CurrentLine != "0" && reader.NextLine != "ENDSEC" && reader.CurrentLine != null)
            {
                if (reader.CurrentLine == "8") // Layer name
                {
                    var layer = new DxfValue();
                    if (layer.ReadDxf(reader))
                    {
                        Layer = layer.Value;
                        continue;
                    }
                    else
                    {
                        // A failed value read is followed by skipping one extra line so the loop
                        // cannot stall on the same group.
                        reader.ReadLine();
                        result = false;
                    }
                }
                else if (reader.CurrentLine == "5") // Entity ID
                {
                    var id = new DxfValue();
                    if (id.ReadDxf(reader))
                    {
                        Id = id.Value; 
                        continue;
                    }
                    else
                    {
                        reader.ReadLine();
                        result = false;
                    }
                }
                else if (reader.CurrentLine == "10")
                {
                    // Each coordinate group is parsed with invariant culture; a value that does
                    // not parse leaves the property unchanged and turns result false.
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
                else if (reader.CurrentLine == "40")
                {
                    result &= ReadCoordinate(reader, value => Radius = value);
                }
                else
                {
                    // Any other group, for example colour or thickness, is skipped as a code line
                    // plus a value line.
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

            // Output order is type, handle, layer, then centre and radius, regardless of the order
            // in which the groups were read.
            writer.WriteLine(0); writer.WriteLine(StartElement);
            writer.WriteLine(5); writer.WriteLine(Id);
            writer.WriteLine(8); writer.WriteLine(Layer);

            // Invariant formatting keeps '.' as the separator, so the output parses back through
            // ReadCoordinate.
            writer.WriteLine(10); writer.WriteLine(X.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(20); writer.WriteLine(Y.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(30); writer.WriteLine(Z.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(40); writer.WriteLine(Radius.ToString(CultureInfo.InvariantCulture));
        }
    }
}
