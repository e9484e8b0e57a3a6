using System;
using System.Collections.Generic;
using System.IO;

namespace BRASAREX.Dxf
{
    /// <summary>
    /// Content of the TABLES section: the line-type and layer tables, in the order added.
    /// </summary>
    public class DxfTables : DxfSectionContent
    {
        public const string TablesStart = "TABLES";
        public override string Name => TablesStart;

        public IList<DxfTable> Tables => _tables.AsReadOnly();

        public void AddTable(DxfTable table)
        {
            if (table == null) throw new ArgumentNullException(nameof(table));
            _tables.Add(table);
        }

        public override DxfSectionContent Copy()
        {
            return new DxfTables();
        }

        /// <summary>
        /// Tables are not read back: DxfSection reads past them up to its ENDSEC.
        /// </summary>
        public override bool ReadDxf(IDxfReader reader)
        {
            return true;
        }

        public override void WriteDxf(StreamWriter writer)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));
            foreach (var table in _tables)
                table.WriteDxf(writer);
        }

        private readonly List<DxfTable> _tables = new List<DxfTable>();
    }

    /// <summary>
    /// One 0/TABLE ... 0/ENDTAB block: a line-type table (header and one entry) or a layer table
    /// (header and its entries), whichever header is set.
    /// </summary>
    public class DxfTable
    {
        public const string TableStart = "TABLE";
        public const string TableEnd = "ENDTAB";

        public LineType LineTypeHeaderContent { get; set; }
        public LineType LineTypeContent { get; set; }

        public LayerBlock LayerBlockHeaderContent { get; set; }
        public List<LayerBlock> LayerBlockContents { get; set; } = new List<LayerBlock>();

        public void WriteDxf(StreamWriter writer)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));
            if (LineTypeHeaderContent != null)
            {
                writer.WriteLine(0); writer.WriteLine(TableStart);
                LineTypeHeaderContent.WriteDxf(writer);
                LineTypeContent?.WriteDxf(writer);
                writer.WriteLine(0); writer.WriteLine(TableEnd);
            }
            if (LayerBlockHeaderContent != null)
            {
                writer.WriteLine(0); writer.WriteLine(TableStart);
                LayerBlockHeaderContent.WriteDxf(writer);
                foreach (var layer in LayerBlockContents)
                    layer.WriteDxf(writer);
                writer.WriteLine(0); writer.WriteLine(TableEnd);
            }
        }
    }

    /// <summary>
    /// Symbol-table record for a layer, written like LineType: the LAYER table header, or one
    /// layer with its colour (62) and line type (6).
    /// </summary>
    public class LayerBlock : DxfEntity
    {
        public const string LayerStart = "LAYER";
        public override string StartElement => LayerStart;

        public bool IsHeaderBlock { get; set; }
        public int BlockCountElements { get; set; }
        public int ColorIndex { get; set; }
        public string LineTypeName { get; set; }
        public string LayerName { get; set; }

        /// <summary>
        /// Layers are not read back (see DxfTables.ReadDxf).
        /// </summary>
        public override bool ReadDxf(IDxfReader reader)
        {
            return false;
        }

        public override void WriteDxf(StreamWriter writer)
        {
            if (writer == null) throw new ArgumentNullException(nameof(writer));
            if (IsHeaderBlock)
            {
                writer.WriteLine(2); writer.WriteLine(StartElement);
                writer.WriteLine(5); writer.WriteLine(Id);
                writer.WriteLine(100); writer.WriteLine("AcDbSymbolTable");
                writer.WriteLine(70); writer.WriteLine(BlockCountElements);
            }
            else
            {
                writer.WriteLine(0); writer.WriteLine(StartElement);
                writer.WriteLine(5); writer.WriteLine(Id);
                writer.WriteLine(100); writer.WriteLine("AcDbSymbolTableRecord");
                writer.WriteLine(100); writer.WriteLine("AcDbLayerTableRecord");
                writer.WriteLine(2); writer.WriteLine(LayerName);
                writer.WriteLine(70); writer.WriteLine(BlockCountElements);
                writer.WriteLine(62); writer.WriteLine(ColorIndex);
                writer.WriteLine(6); writer.WriteLine(LineTypeName);
            }
        }
    }
}
