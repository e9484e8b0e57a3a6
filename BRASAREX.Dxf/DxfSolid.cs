/*
 * Reads and writes a SOLID entity made of four corner points, each with X, Y and Z. The group code
 * of a coordinate names both the axis and the corner: the tens digit picks X (1), Y (2) or Z (3)
 * and the units digit picks the corner 0 to 3. ReadDxf fills whichever of the twelve coordinates
 * appear, in any order, and skips other groups; WriteDxf always writes all twelve, corner by
 * corner. Layer and handle come from the shared entity base.
 */
using System;
using System.Globalization;
using System.IO;

namespace BRASAREX.Dxf
{
    public class DxfSolid : DxfEntity
    {
        /// <summary>
        /// The text "SOLID" written after the 0 group; StartElement returns it.
        /// </summary>
        public const string LineStart = "SOLID";

        public override string StartElement { get { return LineStart; } }

        // Point 0
        public double Point0X { get; set; }
        public double Point0Y { get; set; }
        public double Point0Z { get; set; }

        // Point 1
        public double Point1X { get; set; }
        public double Point1Y { get; set; }
        public double Point1Z { get; set; }

        // Point 2
        public double Point2X { get; set; }
        public double Point2Y { get; set; }
        public double Point2Z { get; set; }

        // Point 3
        public double Point3X { get; set; }
        public double Point3Y { get; set; }
        public double Point3Z { get; set; }

        /// <summary>
        /// Nothing to set up; all twelve coordinates take their default of 0.
        /// </summary>
        public DxfSolid()
        {
        }

        public override bool ReadDxf(IDxfReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            var result = true;

            // Reads the 0 group that opens the entity; if the reader is elsewhere nothing is
            // consumed and the read fails.
            var startAsc = new DxfElement(0);
            if (!startAsc.ReadDxf(reader))
            {
                result = false;
            }
            // Stops at the next 0 group, at an ENDSEC or when input runs out, leaving that line
            // for the caller.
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
                        // When a layer or handle value cannot be read, one more line is skipped
                        // and the failure is kept in result.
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
                    // Group 10 is corner 0's X; a failed parse leaves Point0X unchanged but makes
                    // the whole read return false.
                    result &= ReadCoordinate(reader, value => Point0X = value);
                }
                else if (reader.CurrentLine == "20")
                {
                    result &= ReadCoordinate(reader, value => Point0Y = value);
                }
                else if (reader.CurrentLine == "30")
                {
                    result &= ReadCoordinate(reader, value => Point0Z = value);
                }
                else if (reader.CurrentLine == "11")
                {
                    // Codes 11, 21 and 31 fill corner 1 the same way; e.g. 21 is tens digit 2 (Y),
                    // units digit 1 (corner 1).
                    result &= ReadCoordinate(reader, value => Point1X = value);
                }
                else if (reader.CurrentLine == "21")
                {
                    result &= ReadCoordinate(reader, value => Point1Y = value);
                }
                else if (reader.CurrentLine == "31")
                {
                    result &= ReadCoordinate(reader, value => Point1Z = value);
                }
                else if (reader.CurrentLine == "12")
                {
                    // Corner 2 uses codes 12, 22 and 32.
                    result &= ReadCoordinate(reader, value => Point2X = value);
                }
                else if (reader.CurrentLine == "22")
                {
                    result &= ReadCoordinate(reader, value => Point2Y = value);
                }
                else if (reader.CurrentLine == "32")
                {
                    result &= ReadCoordinate(reader, value => Point2Z = value);
                }
                else if (reader.CurrentLine == "13")
                {
                    // Corner 3 uses codes 13, 23 and 33.
                    result &= ReadCoordinate(reader, value => Point3X = value);
                }
                else if (reader.CurrentLine == "23")
                {
                    result &= ReadCoordinate(reader, value => Point3Y = value);
                }
                else if (reader.CurrentLine == "33")
                {
                    result &= ReadCoordinate(reader, value => Point3Z = value);
                }

                else
                {
                    // Any other group, such as thickness or colour, is skipped as a code line plus
                    // a value line and not kept.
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

            // Header groups come first: type, handle, then layer.
            writer.WriteLine(0); writer.WriteLine(StartElement);
            writer.WriteLine(5); writer.WriteLine(Id);
            writer.WriteLine(8); writer.WriteLine(Layer);

            // Corners are written in order 0 to 3, each as X, Y, Z in invariant culture, so the
            // file always holds all four corners even if fewer were read.
            writer.WriteLine(10); writer.WriteLine(Point0X.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(20); writer.WriteLine(Point0Y.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(30); writer.WriteLine(Point0Z.ToString(CultureInfo.InvariantCulture));

            writer.WriteLine(11); writer.WriteLine(Point1X.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(21); writer.WriteLine(Point1Y.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(31); writer.WriteLine(Point1Z.ToString(CultureInfo.InvariantCulture));

            writer.WriteLine(12); writer.WriteLine(Point2X.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(22); writer.WriteLine(Point2Y.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(32); writer.WriteLine(Point2Z.ToString(CultureInfo.InvariantCulture));

            writer.WriteLine(13); writer.WriteLine(Point3X.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(23); writer.WriteLine(Point3Y.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(33); writer.WriteLine(Point3Z.ToString(CultureInfo.InvariantCulture));
        }
    }
}
