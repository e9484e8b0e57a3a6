/*
 * Reads a Ventsim CSV file in which each row is one rib with start and end coordinates. Rows are
 * parsed on a worker thread, and the two coordinate triples become shared vertices, so rows with
 * the same coordinate text meet at one node. Optional columns are copied and converted from file
 * units to internal ones.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Задача импорта сетей из CSV файлов в формате Ventsim: строка - выработка с координатами
    /// начала и конца; вершины с одинаковыми координатами - один узел.
    /// </summary>
    public sealed class ImportFromCsvVentsimTask : ImportFromCsvTask<ImportCsvDataVentsim>
    {
        public ImportFromCsvVentsimTask([NotNull] ImportCsvDataVentsim data) : base(data)
        {
        }

        private NodeDto ReadNode(string[] row, int xColumn, int yColumn, int zColumn)
        {
            // The key is the raw text of the three cells joined by the separator, so matching is
            // done by text. For example, cells 10, 20 and 5 with ";" give the key "10;20;5".
            var key = row[xColumn] + Data.Separator + row[yColumn] + Data.Separator + row[zColumn];
            if (!Nodes.TryGetValue(key, out var node))
            {
                // Only the first row to use a key converts its coordinates; later rows reuse the
                // same NodeDto.
                node = new NodeDto
                {
                    Id = key,
                    X = Data.CoordinatesUnit.InternalValue(ReadDouble(row[xColumn])),
                    Y = Data.CoordinatesUnit.InternalValue(ReadDouble(row[yColumn])),
                    Z = Data.CoordinatesUnit.InternalValue(ReadDouble(row[zColumn]))
                };
                Nodes.Add(key, node);
            }

            return node;
        }

        protected override Task FillUpNodesAndRibsAsync(ImportCsvDataVentsim data, CancellationToken token = default)
        {
            return Task.Run(() =>
            {
                // Vertices from an earlier run are dropped so their cached scene nodes are not
                // reused.
                Nodes.Clear();
                // Fields are split on the first character of the separator setting, while Read
                // checks the first line for the whole separator string.
                var src = new ReadCsvTask
                {
                    Separator = Data.Separator.ToCharArray().First()
                };
                src.Read(data.RibsFilePath, Data.Separator);

                foreach (var row in src.Rows)
                {
                    token.ThrowIfCancellationRequested();
                    var length = row.Length;
                    // Rows too short to hold the id or either coordinate triple are skipped
                    // silently.
                    if (new[] { Data.RibIdColumn, Data.NodeXColumn, Data.NodeYColumn, Data.NodeZColumn,
                            Data.NodeX2Column, Data.NodeY2Column, Data.NodeZ2Column }.Any(c => c >= length))
                    {
                        continue;
                    }

                    var rib = new RibDto
                    {
                        Id = row[Data.RibIdColumn],
                        FromNode = ReadNode(row, Data.NodeXColumn, Data.NodeYColumn, Data.NodeZColumn),
                        ToNode = ReadNode(row, Data.NodeX2Column, Data.NodeY2Column, Data.NodeZ2Column)
                    };
                    // Each optional value is read only when it is enabled and present in the row.
                    // A present but non-numeric cell throws FormatException, which aborts the
                    // whole import.
                    if (Data.HasRibName && Data.RibNameColumn < length)
                        rib.Name = row[Data.RibNameColumn];
                    if (Data.HasRibLength && Data.RibLengthColumn < length)
                        rib.Length = Data.RibLengthUnit.InternalValue(ReadDouble(row[Data.RibLengthColumn]));
                    if (Data.HasRibType && Data.RibTypeColumn < length)
                        rib.RibTypeName = row[Data.RibTypeColumn];
                    if (Data.HasRibCrossArea && Data.RibCrossAreaColumn < length)
                        rib.CrossArea = Data.RibCrossAreaUnit.InternalValue(ReadDouble(row[Data.RibCrossAreaColumn]));
                    if (Data.HasRibPerimeter && Data.RibPerimeterColumn < length)
                        rib.Perimeter = Data.RibPerimeterUnit.InternalValue(ReadDouble(row[Data.RibPerimeterColumn]));
                    if (Data.HasRibQ && Data.RibQColumn < length)
                        rib.Q = Data.RibQUnit.InternalValue(ReadDouble(row[Data.RibQColumn]));
                    if (Data.HasResistance && Data.ResistanceColumn < length)
                        rib.Resistance = Data.RibResistanceUnit.InternalValue(ReadDouble(row[Data.ResistanceColumn]));
                    if (Data.HasRibLayer && Data.RibLayerColumn < length)
                        rib.LayerName = row[Data.RibLayerColumn];

                    // Jumper and traction source columns are read last, after Resistance, so the
                    // jumper share can be taken off the rib's resistance.
                    ReadJumpersAndTargetSources(rib, row);
                    Ribs.Add(rib);
                }
            }, token);
        }
    }
}
