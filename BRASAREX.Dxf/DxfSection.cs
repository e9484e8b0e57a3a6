using System;
using System.IO;

namespace BRASAREX.Dxf
{
    /// <summary>
    /// What a SECTION holds (entities, header, tables); Name is the section's name after code 2.
    /// </summary>
    public abstract class DxfSectionContent : IDxfSerializable
    {
        public abstract string Name { get; }

        public abstract DxfSectionContent Copy();

        public abstract bool ReadDxf(IDxfReader reader);

        public abstract void WriteDxf(StreamWriter writer);
    }

    /// <summary>
    /// A 0/SECTION, 2/name ... 0/ENDSEC block. A section whose content type is not known is read
    /// past up to its ENDSEC and keeps no content; such a section is not written back.
    /// </summary>
    public class DxfSection : IDxfSerializable
    {
        public const string SectionStart = "SECTION";
        public const string SectionEnd = "ENDSEC";

        public DxfSectionContent Content { get; set; }

        public bool ReadDxf(IDxfReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(nameof(reader));
            }

            var start = new DxfElement(0);
            if (!start.ReadDxf(reader) || start.Value != SectionStart)
            {
                return false;
            }

            var name = new DxfElement(2);
            if (!name.ReadDxf(reader))
            {
                return false;
            }

            var result = true;
            if (name.Value == DxfEntities.EntitiesStart)
            {
                Content = new DxfEntities();
                result = Content.ReadDxf(reader);
            }

            while (reader.CurrentLine != null && !(reader.CurrentLine == "0" && reader.NextLine == SectionEnd))
            {
                reader.ReadLine();
            }

            var end = new DxfElement(0);
            return end.ReadDxf(reader) && result;
        }

        public void WriteDxf(StreamWriter writer)
        {
            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            if (Content == null)
            {
                return;
            }

            writer.WriteLine(0); writer.WriteLine(SectionStart);
            writer.WriteLine(2); writer.WriteLine(Content.Name);
            Content.WriteDxf(writer);
            writer.WriteLine(0); writer.WriteLine(SectionEnd);
        }
    }
}
