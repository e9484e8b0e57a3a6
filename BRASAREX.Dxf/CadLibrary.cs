/*
 * Reads and writes DXF text, in which a group-code line alternates with a value line. Two
 * IDxfReader implementations, one over a stream and one over a string, expose a two-line window:
 * CurrentLine holds the code and NextLine holds its value. Both constructors advance twice, so the
 * window starts on the first pair. DxfEntities scans a section and hands the reader to DxfLine,
 * DxfPolyline or DxfLWPolyline by entity name. LineType and DxfLine consume pairs until the next
 * code 0 and write themselves back with invariant number formatting, and DxfValueType maps a
 * numeric group code to a value type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace BRASAREX.Dxf
{
    /// <summary>
    /// Holds either one linetype record or, with IsHeaderBlock set, the LTYPE table header. The
    /// flag chooses which of two layouts WriteDxf emits.
    /// </summary>
    public class LineType : DxfEntity
    {
        public const string LineStart = "LTYPE";
        public override string StartElement => LineStart;

        public bool IsHeaderBlock { get; set; }
        public string LineTypeName { get; set; }
        public string Description { get; set; }
        public int AlignmentCode { get; set; }
        /// <summary>
        /// Read from code 73 and written back under code 73. WriteDxf takes it from this property
        /// and not from the number of ElementLength entries.
        /// </summary>
        public int CountElements { get; set; }

        /// <summary>
        /// Read from code 70 and written under code 70 in both the header and the record layout.
        /// </summary>
        public int BlockCountElements { get; set; }

        public double PatternLength { get; set; }
        /// <summary>
        /// Gets one entry per code 49 pair, in file order. Each entry is written back as its own 49
        /// pair after the pattern length.
        /// </summary>
        public List<double> ElementLength { get; set; } = new List<double>();

        /// <summary>
        /// These markers are only written. ReadDxf skips every code 100 pair, so reading never
        /// changes them.
        /// </summary>
        public string SubclassMarkerHeader = "AcDbSymbolTable";
        public string SubclassMarkerSymbolRecord = "AcDbSymbolTableRecord";
        public string SubclassMarkerLineTypeRecord = "AcDbLinetypeTableRecord";

        public override bool ReadDxf(IDxfReader reader)
        {
            if (reader == null) throw new ArgumentNullException(nameof(reader));
            var successful = true;

            // Stops when the current code is 0 (the next record), when the value about to be read
            // is ENDTAB, or at end of input. The stopping pair stays in the reader's window.
            while ((reader.CurrentLine != "0") && (reader.NextLine != "ENDTAB") && (reader.CurrentLine != null))
            {
                // Code 5 sets Id. If DxfValue rejects the pair, one extra line is consumed and the
                // read is marked failed, but the loop goes on.
                if (reader.CurrentLine == "5")
                {
                    var value = new DxfValue();
                    if (value.ReadDxf(reader)) Id = value.Value;
                    else
                    {
                        reader.ReadLine();
                        successful = false;
                    }
                }
                else if (reader.CurrentLine == "100")
                {
                    // Subclass markers are skipped.
                    reader.ReadLine();
                    reader.ReadLine();
                }
                else if (reader.CurrentLine == "2")
                {
                    // A code 2 value equal to LTYPE marks the table header instead of naming a
                    // linetype, so LineTypeName is left unchanged for that record.
                    successful &= ReadStringValue(reader, value =>
                    {
                        if (StartElement == value)
                        {
                            IsHeaderBlock = true;
                            return;
                        }

                        LineTypeName = value;
                    });
                }
                else if (reader.CurrentLine == "70")
                {
                    // Each helper's result is ANDed into successful. One bad value makes the whole
                    // read return false, while the later pairs are still processed.
                    successful &= ReadIntegerValue(reader, value => { BlockCountElements = value; });
                }
                else if (reader.CurrentLine == "3")
                {
                    successful &= ReadStringValue(reader, value => { Description = value; });
                }
                else if (reader.CurrentLine == "72")
                {
                    successful &= ReadIntegerValue(reader, value => { AlignmentCode = value; });
                }
                else if (reader.CurrentLine == "73")
                {
                    successful &= ReadIntegerValue(reader, value => { CountElements = value; });
                }
                else if (reader.CurrentLine == "40")
                {
                    successful &= ReadCoordinate(reader, value => { PatternLength = value; });
                }
                else if (reader.CurrentLine == "49")
                {
                    // Repeated 49 codes append in the order they appear.
                    successful &= ReadCoordinate(reader, value => { ElementLength.Add(value); });
                }
                else
                {
                    // An unrecognised code is skipped as a whole pair, code line plus value line,
                    // which keeps CurrentLine on a group code.
                    reader.ReadLine();
                    reader.ReadLine();
                }
            }

            return successful;
        }

        public override void WriteDxf(StreamWriter writer)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));
            // The header layout starts with code 2 instead of 0. It writes only the handle, the
            // table subclass marker and the code 70 count.
            if (IsHeaderBlock)
            {
                writer.WriteLine(2);
                writer.WriteLine(StartElement);
                writer.WriteLine(5);
                writer.WriteLine(Id);
                writer.WriteLine(100);
                writer.WriteLine(SubclassMarkerHeader);
                writer.WriteLine(70);
                writer.WriteLine(BlockCountElements);

            }
            else
            {
                // A full record opens with the 0/LTYPE pair. Both subclass markers follow, then
                // name, flags, description, alignment, element count, pattern length and the
                // element lengths.
                writer.WriteLine(0);
                writer.WriteLine(StartElement);
                writer.WriteLine(5);
                writer.WriteLine(Id);
                writer.WriteLine(100);
                writer.WriteLine(SubclassMarkerSymbolRecord);
                writer.WriteLine(100);
                writer.WriteLine(SubclassMarkerLineTypeRecord);
                writer.WriteLine(2);
                writer.WriteLine(LineTypeName);
                writer.WriteLine(70);
                writer.WriteLine(BlockCountElements);
                writer.WriteLine(3);
                writer.WriteLine(Description);
                writer.WriteLine(72);
                writer.WriteLine(AlignmentCode.ToString(CultureInfo.InvariantCulture));
                writer.WriteLine(73);
                writer.WriteLine(CountElements.ToString(CultureInfo.InvariantCulture));
                writer.WriteLine(40);
                // The invariant culture keeps a dot as the decimal separator on any machine
                // locale, so 0.25 is never written as 0,25.
                writer.WriteLine(PatternLength.ToString(CultureInfo.InvariantCulture));
                foreach (var element in ElementLength)
                {
                    writer.WriteLine(49);
                    writer.WriteLine(element.ToString(CultureInfo.InvariantCulture));
                }
            }
        }
    }
    public interface IDxfSerializable
    {
        /// <summary>Reads the DXF file/ creates and fills the object.</summary>
        /// <returns>True if successful, otherwise false</returns>
        bool ReadDxf(IDxfReader reader);

        /// <summary>Writes the DXF object into a stream.</summary>
        void WriteDxf(StreamWriter writer);
    }

    /// <summary>
    /// Each ReadLine shifts NextLine into CurrentLine and fetches a new NextLine, so a group code
    /// and its value are visible together.
    /// </summary>
    public interface IDxfReader
    {
        string CurrentLine { get; }

        string NextLine { get; }

        /// <returns>The current line, or <c>null</c> if we have reached the end of stream</returns>
        string ReadLine();

        /// <returns>gibt den Index der aktuellen Zeile zurück (wäre theoretisch Stream Position!)</returns>
        int LineIndex { get; }
    }
    /// <summary>
    /// Classifies DXF group codes by the kind of value they carry. Each subclass answers
    /// IsApplicable for its own code ranges, and the base class chooses among shared instances.
    /// </summary>
    public abstract class DxfValueType
    {
        /// <summary>
        /// Gibt an, ob der aktuelle Wert mit diesem Datentyp im DXF-File gelesen werden muss.
        /// </summary>
        public abstract bool IsApplicable(int code);

        /// <summary>DxfValueType liefert den DxfValueType, der von DXF code unterstützt wird.</summary>
        public static DxfValueType ValueType(int code)
        {
            // Komplette Liste:
            // http://www.autodesk.com/techpubs/autocad/acadr14/dxf/appendix_f__dxf_codes_and_exit_codes_mdash_binary_files_522.htm
            if (_boolean.IsApplicable(code)) return _boolean;
            // The ranges of the six typed subclasses do not overlap, so their order here does not
            // change the answer. For example, 40 gives Double, 70 gives Short and 1000 gives
            // String.
            if (_double.IsApplicable(code)) return _double;
            if (_integer.IsApplicable(code)) return _integer;
            if (_long.IsApplicable(code)) return _long;
            if (_short.IsApplicable(code)) return _short;
            if (_string.IsApplicable(code)) return _string;
            // A code in none of the ranges, such as 200 or -1, falls through to the unknown type.
            return _unknown;
        }

        public override string ToString() => DisplayName;

        public abstract string DisplayName { get; }

        #region Static fields

        /// <summary>
        /// These instances hold no state and are created once. ValueType returns the same instance
        /// for a given type on every call, so results can be compared by reference.
        /// </summary>
        private static DxfBoolean _boolean = new DxfBoolean();
        private static DxfDouble _double = new DxfDouble();
        private static DxfInteger _integer = new DxfInteger();
        private static DxfLong _long = new DxfLong();
        private static DxfShort _short = new DxfShort();
        private static DxfString _string = new DxfString();
        private static DxfUnknownType _unknown = new DxfUnknownType();

        #endregion
    }

    /// <summary>Contains a DXF line data.
    /// DXF line: taken from the DXF reference, http://www.autodesk.com/techpubs/autocad/acad2000/dxf/line_al_u05_c.htm</summary>
    public class DxfLine : DxfEntity
    {

        public const string LineStart = "LINE";
        public override string StartElement => LineStart;

        /// <summary>X 10</summary>
        public double FromX { get; set; }

        /// <summary>Y 10</summary>
        public double FromY { get; set; }

        /// <summary>Z 10</summary>
        public double FromZ { get; set; }

        /// <summary>X 11</summary>
        public double ToX { get; set; }

        /// <summary>Y 11</summary>
        public double ToY { get; set; }

        /// <summary>Z 11</summary>
        public double ToZ { get; set; }

        /// <summary>
        /// Read from code 39 and written back under 39 only when it is positive.
        /// </summary>
        public double LineWeight { get; set; }

        public override bool ReadDxf(IDxfReader reader)
        {
            if (reader == null) throw new ArgumentNullException(nameof(reader));
            bool successful = true;
            // The DxfElement(0) read runs once before the loop. Its failure marks the result
            // false, but reading continues.
            if (!new DxfElement(0).ReadDxf(reader)) successful = false;
            // Ends at the next code 0, when the upcoming value is ENDSEC, or at end of input.
            // Unlike LineType, it checks for ENDSEC and not ENDTAB.
            while ((reader.CurrentLine != "0") && (reader.NextLine != "ENDSEC") && (reader.CurrentLine != null))
            {
                // Code 8 sets Layer. A rejected value consumes one extra line and marks the read
                // failed.
                if (reader.CurrentLine == "8")
                {
                    var value = new DxfValue();
                    if (value.ReadDxf(reader)) Layer = value.Value;
                    else
                    {
                        reader.ReadLine();
                        successful = false;
                    }
                }
                else if (reader.CurrentLine == "5")
                {
                    var value = new DxfValue();
                    if (value.ReadDxf(reader)) Id = value.Value;
                    else
                    {
                        reader.ReadLine();
                        successful = false;
                    }
                }
                else if (reader.CurrentLine == "10")
                {
                    // Codes 10/20/30 fill the start point and 11/21/31 the end point. A code
                    // missing from the input leaves that coordinate as it was, which is 0 for a
                    // new line.
                    successful &= ReadCoordinate(reader, value => FromX = value);
                }
                else if (reader.CurrentLine == "20")
                {
                    successful &= ReadCoordinate(reader, value => FromY = value);
                }
                else if (reader.CurrentLine == "30")
                {
                    successful &= ReadCoordinate(reader, value => FromZ = value);
                }
                else if (reader.CurrentLine == "11")
                {
                    successful &= ReadCoordinate(reader, value => ToX = value);
                }
                else if (reader.CurrentLine == "21")
                {
                    successful &= ReadCoordinate(reader, value => ToY = value);
                }
                else if (reader.CurrentLine == "31")
                {
                    successful &= ReadCoordinate(reader, value => ToZ = value);
                }
                else if (reader.CurrentLine == "39")
                {
                    successful &= ReadCoordinate(reader, value => LineWeight = value);
                }
                else
                {
                    reader.ReadLine();
                    reader.ReadLine();
                }
            }
            return successful;
        }

        public override void WriteDxf(StreamWriter writer)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));
            // Output order is fixed: 0/LINE, handle, layer, then the start and end coordinates in
            // invariant format.
            writer.WriteLine(0);
            writer.WriteLine(StartElement );
            writer.WriteLine(5);
            writer.WriteLine(Id);
            writer.WriteLine(8);
            writer.WriteLine(Layer);
            writer.WriteLine(10);
            writer.WriteLine(FromX.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(20);
            writer.WriteLine(FromY.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(30);
            writer.WriteLine(FromZ.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(11);
            writer.WriteLine(ToX.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(21);
            writer.WriteLine(ToY.ToString(CultureInfo.InvariantCulture));
            writer.WriteLine(31);
            writer.WriteLine(ToZ.ToString(CultureInfo.InvariantCulture));
            // A zero or negative LineWeight leaves out the 39 pair, so reading the output into a
            // new DxfLine gives 0.
            if (LineWeight > 0.0)
            {
                writer.WriteLine(39);
                writer.WriteLine(LineWeight.ToString(CultureInfo.InvariantCulture));
            }
        }

        public override string ToString()
        {
            return "LINE: " + Layer;
        }
    }

    /// <summary>
    /// Reads the stream as text with the system default encoding and trims each line before it
    /// enters the window.
    /// </summary>
    public class DxfStreamReader : IDxfReader
    {
        private StreamReader _reader;
        private string _currentLine;
        private string _nextLine;
        private int _currentLineIndex;

        public DxfStreamReader(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException(nameof(stream));

            Stream = stream;
            _reader = new StreamReader(Stream, Encoding.Default);

            // After the two reads, CurrentLine holds the first line, NextLine holds the second,
            // and LineIndex is 2.
            _currentLineIndex = 0;
            ReadLine(); // Two times at the beginning for reading pairs.
            ReadLine();
        }

        public Stream Stream { get; private set; }

        /// <summary>Returns the current line.</summary>
        public string CurrentLine => _currentLine;

        /// <summary>Returns the next line.</summary>
        public string NextLine => _nextLine;

        /// <summary>Returns (theoretically) to the stream position.</summary>
        public int LineIndex => _currentLineIndex;

        /// <summary>Switch the cursor on the next line.</summary>
        public string ReadLine()
        {
            // At end of stream NextLine becomes null, and the following call makes CurrentLine
            // null as well. LineIndex counts every call, including those past the end.
            _currentLine = _nextLine;
            _nextLine = _reader.ReadLine();
            if (_nextLine != null) _nextLine = _nextLine.Trim();
            _currentLineIndex++;
            return _currentLine;
        }
    }

    /// <summary>
    /// Gives the same two-line window over a string held in memory. The string is split into lines
    /// on the first ReadLine.
    /// </summary>
    public class DxfStringReader : IDxfReader
    {
        private int _currentLineIndex;
        private string _currentLine;
        private string _nextLine;
        private string[] _lines;

        public DxfStringReader(string source)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));

            Source = source;

            ReadLine(); // Two lines for reading pairs.
            ReadLine();
        }

        public string Source { get; private set; }

        private void SplitIntoLines()
        {
            // Splitting on \n leaves a \r on Windows line ends, and the Trim in ReadLine removes
            // it. A trailing newline yields one final empty line.
            _lines = Source.Split('\n');
            _currentLineIndex = 0;
        }

        public string CurrentLine => _currentLine;

        public string NextLine => _nextLine;

        public int LineIndex => _currentLineIndex;

        public string ReadLine()
        {
            if (_lines == null) SplitIntoLines();
            _currentLine = _nextLine;
            // Past the last element NextLine becomes null and the index stops growing. For
            // example, "0\nEOF" leaves LineIndex at 2 however often ReadLine is called.
            if ((_currentLineIndex < 0) || (_currentLineIndex >= _lines.Length))
            {
                _nextLine = null;
            }
            else
            {
                _nextLine = _lines[_currentLineIndex].Trim();
                _currentLineIndex++;
            }
            return _currentLine;
        }
    }
    /// <summary>
    /// Keeps the entities of one ENTITIES section in a set, so the same entity is held only once.
    /// Entities returns a new list on each call, so changing that list leaves the section
    /// unchanged.
    /// </summary>
    public class DxfEntities : DxfSectionContent
    {
        public const string EntitiesStart = "ENTITIES";
        public override string Name => EntitiesStart;

        /// <summary>Gets a list of entities in the entity section.</summary>
        public IList<DxfEntity> Entities => _entities.ToList();

        /// <summary>Adds a DXF entity to the entity section of a file.</summary>
        public void AddEntity(DxfEntity entity)
        {
            // A null entity is ignored here, whereas RemoveEntity throws for null.
            if (entity == null) return;
            if (!_entities.Contains(entity)) _entities.Add(entity);
        }

        /// <summary>Adds a range of DXF entities to the entity section of a file.</summary>
        public void AddRangeEntity(IEnumerable<DxfEntity> entities)
        {
            if (entities == null) throw new ArgumentNullException(nameof(entities));
            // An array is used as it is, and any other sequence is copied once so that Any and the
            // loop do not enumerate it twice.
            var entityArray = entities as DxfEntity[] ?? entities.ToArray();
            if (!entityArray.Any()) return;
            // Elements are not checked for null, so a null can enter the set. WriteDxf skips it.
            foreach (var element in entityArray)
                if (!_entities.Contains(element)) _entities.Add(element);
        }

        /// <summary>Deletes a saved DXF Entity in the entity section of a file.</summary>
        public void RemoveEntity(DxfEntity entity)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            // Removing an entity that is not present does nothing.
            if (_entities.Contains(entity)) _entities.Remove(entity);
        }

        /// <summary>Returns a new, empty entity section.</summary>
        public override DxfSectionContent Copy()
        {
            // The result carries none of this section's entities.
            return new DxfEntities();
        }

        /// <summary>Liest die Informationen des DXF-Files aus und schreibt sie in das DxfClass-Objekt.</summary>
        /// <param name="reader">IDxfReader reader</param>
        /// <returns><c>true</c> if all went well; otherwise <c>false</c>.</returns>
        public override bool ReadDxf(IDxfReader reader)
        {
            if (reader == null) throw new ArgumentNullException(nameof(reader));
            var successful = true;

            // Clearing first makes a read replace the current entities rather than add to them.
            _entities.Clear();

            // Dispatch looks at NextLine, the value of the current pair, so on a 0/LINE pair
            // DxfLine receives the reader with the window still on that pair. The loop exits with
            // ENDSEC as NextLine and leaves that pair unread.
            while (reader.NextLine != "ENDSEC" && reader.CurrentLine != null)
            {
                // Any other value advances by one line, not a pair, so the scan moves line by line
                // until an entity name or ENDSEC shows up as NextLine.
                if (reader.NextLine == "LINE")
                {
                    var entity = new DxfLine();
                    // A failed entity is dropped and the section result becomes false, but
                    // scanning continues.
                    if (entity.ReadDxf(reader)) _entities.Add(entity);
                    else successful = false;
                }
                else if (reader.NextLine == "POLYLINE")
                {
                    var entity = new DxfPolyline();
                    if (entity.ReadDxf(reader)) _entities.Add(entity);
                    else successful = false;
                }
                else if (reader.NextLine == "LWPOLYLINE")
                {
                    var entity = new DxfLWPolyline();
                    if (entity.ReadDxf(reader)) _entities.Add(entity);
                    else successful = false;
                }
                else reader.ReadLine();
            }
            return successful;
        }

        public override void WriteDxf(StreamWriter writer)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));
            // ToArray takes a snapshot of the set before writing. The write order follows HashSet
            // enumeration, which is not guaranteed to match insertion order, and only the entities
            // themselves are written.
            foreach (var element in _entities.ToArray())
                element?.WriteDxf(writer);
        }

        /// <summary>Speicher für DXF-Einzelheiten im Abschnitt Einzelheiten eines Datei.</summary>
        private readonly HashSet<DxfEntity> _entities = new HashSet<DxfEntity>();
    }

    /// <summary>Contains the DXF information for the data type 'Boolean'.</summary>
    public class DxfBoolean : DxfValueType
    {
        public override string DisplayName => "Boolean";

        public override bool IsApplicable(int code)
        {
            if ((code >= 290) && (code <= 299)) return true;
            return false;
        }
    }

    /// <summary>Contains the DXF information for the data type 'Double'.</summary>
    public class DxfDouble : DxfValueType
    {
        public override string DisplayName => "Double";

        public override bool IsApplicable(int code)
        {
            // Covers codes 10 to 31 and codes 39, 40 and 49, which LineType and DxfLine read with
            // ReadCoordinate.
            if ((code >= 10) && (code <= 59)) return true;
            if ((code >= 110) && (code <= 149)) return true;
            if ((code >= 210) && (code <= 239)) return true;
            if ((code >= 460) && (code <= 469)) return true;
            if ((code >= 1010) && (code <= 1059)) return true;
            return false;
        }
    }

    /// <summary>Contains the DXF information for the data type 'Integer'.</summary>
    public class DxfInteger : DxfValueType
    {
        public override string DisplayName => "Integer";

        public override bool IsApplicable(int code)
        {
            // Code 1071 alone is Integer, while 1060 to 1070 are Short.
            if ((code >= 90) && (code <= 99)) return true;
            if ((code >= 420) && (code <= 429)) return true;
            if ((code >= 440) && (code <= 449)) return true;
            if (code == 1071) return true;
            return false;
        }
    }

    /// <summary>Contains the DXF information for the data type 'Long'.</summary>
    public class DxfLong : DxfValueType
    {
        public override string DisplayName => "Long";

        public override bool IsApplicable(int code)
        {
            if ((code >= 160) && (code <= 169)) return true;
            if ((code >= 450) && (code <= 459)) return true;
            return false;
        }
    }

    /// <summary>Contains the DXF information for the data type 'Short'.</summary>
    public class DxfShort : DxfValueType
    {
        public override string DisplayName => "Short";

        public override bool IsApplicable(int code)
        {
            // Includes 70, 72 and 73, which LineType reads with ReadIntegerValue.
            if ((code >= 60) && (code <= 79)) return true;
            if ((code >= 170) && (code <= 179)) return true;
            if ((code >= 270) && (code <= 289)) return true;
            if ((code >= 370) && (code <= 389)) return true;
            if ((code >= 400) && (code <= 409)) return true;
            if ((code >= 1060) && (code <= 1070)) return true;
            return false;
        }
    }

    /// <summary>Contains the DXF information for the data type 'String'.</summary>
    public class DxfString : DxfValueType
    {
        public override string DisplayName => "String";

        public override bool IsApplicable(int code)
        {
            // This range holds codes 0, 2, 3, 5 and 8, which LineType and DxfLine read as text.
            if ((code >= 0) && (code <= 9)) return true;
            if (code == 100) return true;
            if (code == 102) return true;
            if (code == 105) return true;
            if ((code >= 300) && (code <= 369)) return true;
            if ((code >= 390) && (code <= 399)) return true;
            if ((code >= 410) && (code <= 419)) return true;
            if ((code >= 430) && (code <= 439)) return true;
            if ((code >= 470) && (code <= 481)) return true;
            // Code 481 was not described in the Autodesk documentation.
            // We have taken it from a sample file that was generated with VectorWorks.
            // Code 999 is a comment
            if ((code >= 999) && (code <= 1009)) return true;
            return false;
        }
    }

    /// <summary>For all other cases this type is applicable.</summary>
    public class DxfUnknownType : DxfValueType
    {
        public override string DisplayName => "Unknown";

        /// <summary>
        /// Accepts every code, which is why ValueType checks it only after all the typed ranges.
        /// </summary>
        public override bool IsApplicable(int code) => true;
    }
}
