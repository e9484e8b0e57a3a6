/*
 * Holds the ordered list of DXF sections and reads or writes a whole file. ReadDxf clears the list
 * and scans until the line after the current one is EOF, handing each SECTION to a new DxfSection
 * and skipping other lines one at a time. WriteDxf writes each section in list order and then the
 * closing 0/EOF pair.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BRASAREX.Dxf
{
    public class DxfDocument : IDxfSerializable
    {
        /// <summary>
        /// A read-only wrapper over the live list: later additions show through it, and writing
        /// through it throws NotSupportedException.
        /// </summary>
        public IList<DxfSection> Sections => _sections.AsReadOnly();

        public void AddSection(DxfSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }

            // Adding a section that is already present (by Equals) changes nothing; otherwise it
            // goes to the end.
            if (!_sections.Contains(section))
            {
                _sections.Add(section);
            }
        }

        public void RemoveSection(DxfSection section)
        {
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }

            if (_sections.Contains(section))
            {
                _sections.Remove(section);
            }
        }

        public bool ReadDxf(IDxfReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            // Sections from an earlier read are dropped, even if this read fails.
            _sections.Clear();
            var result = true;
            while (reader.NextLine != EndOfFile && reader.CurrentLine != null)
            {
                if (reader.NextLine == "SECTION")
                {
                    var section = new DxfSection();
                    // A section that fails to read is not added, and the document read reports
                    // false.
                    if (section.ReadDxf(reader))
                    {
                        _sections.Add(section);
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    // Lines outside a section are skipped singly until the next SECTION or EOF.
                    reader.ReadLine();
                }
            }

            // Reads the final 0 group that precedes EOF; if the reader is not on it, the result is
            // false.
            var eof = new DxfElement(0);
            if (!eof.ReadDxf(reader))
            {
                result = false;
            }

            return result;
        }

        public void WriteDxf(StreamWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            foreach (var s in _sections)
            {
                s.WriteDxf(writer);
            }

            writer.WriteLine(0);
            // Write rather than WriteLine leaves no line break after EOF.
            writer.Write(EndOfFile);
        }

        public const string EndOfFile = "EOF";

        private readonly List<DxfSection> _sections = new List<DxfSection>();
    }
}
