/*
 * Reads and writes one arc entity as DXF group code/value line pairs. ReadDxf starts on the
 * entity's 0 group and then dispatches on each group code line until the next 0 group, an ENDSEC
 * or the end of input. It stores layer, handle, centre, radius and both angles, and skips any
 * other group pair by pair. WriteDxf emits the same groups in a fixed order, so an arc that is
 * read and written again keeps these fields but loses any group it skipped.
 */
using System;
using System.Globalization;
using System.IO;

namespace BRASAREX.Dxf
{
    public class DxfArc : DxfEntity
    {
        /// <summary>
        /// Written after the 0 group code to name the entity type; StartElement returns it.
        /// </summary>
        public const string ArcStart = "ARC";

        public override string StartElement => ArcStart;

        /// <summary>
        /// Centre coordinates, read from and written to groups 10, 20 and 30; an arc with no such
        /// group keeps 0.
        /// </summary>
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double Radius { get; set; }
        /// <summary>
        /// Start and end angles are kept exactly as read from groups 50 and 51, with no unit
        /// conversion or normalisation.
        /// </summary>
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }

        public override bool ReadDxf(IDxfReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            var result = true;

            // Consumes the leading 0 group. If the reader is not on a "0" line, DxfElement returns
            // false without reading, and result stays false from here on.
            var startAsc = new DxfElement(0);
            if (!startAsc.ReadDxf(reader))
            {
                result = false;
            }
            // The loop ends on the next 0 group (the start of another entity), when the following
            // line is ENDSEC, or when the reader has no more lines.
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
                        // After a failed value read one more line is skipped so the loop moves
                        // forward; the whole read is then reported as failed.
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
                    // The &= makes a failure sticky: true & false gives false, and later successes
                    // do not reset it, while parsing still goes on to the remaining groups.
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
                else if (reader.CurrentLine == "50")
                {
                    result &= ReadCoordinate(reader, value => StartAngle = value);
                }
                else if (reader.CurrentLine == "51")
                {
                    result &= ReadCoordinate(reader, value => EndAngle = value);
                }
                else
                {
                    // Unrecognised group: both its code line and its value line are skipped.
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

            // Id and Layer are written as they stand, so a null value gives an empty value line.
            writer.WriteLine(0); writer.WriteLine(StartElement);
            writer.WriteLine(5); writer.WriteLine(Id);
            writer.WriteLine(8); writer.WriteLine(Layer);

            // Invariant culture always writes '.' as the decimal separator, e.g. 2.5 becomes "2.5"
            // even where the current culture uses a comma.
            writer.WriteLine(10); writer.WriteLine(X.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(20); writer.WriteLine(Y.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(30); writer.WriteLine(Z.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(40); writer.WriteLine(Radius.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(50); writer.WriteLine(StartAngle.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(51); writer.WriteLine(EndAngle.ToString(CultureInfo.InvariantCulture));
        }
    }
}
