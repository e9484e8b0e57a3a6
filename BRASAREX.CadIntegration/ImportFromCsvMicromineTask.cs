/*
 * Builds airways from a single Micromine-style file in which rows sharing a numeric join value are
 * the consecutive vertices of one polyline. Each pair of neighbouring vertices becomes an airway,
 * and its attributes come from the row of the first vertex. CombineNodes decides whether a new
 * node coincides with one already added, within the NodeDiff tolerance on each axis.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Задача импорта сетей из CSV файлов в формате Micromine
    /// </summary>
    public sealed class ImportFromCsvMicromineTask : ImportFromCsvTask<ImportCsvDataMicromine>
    {
        public ImportFromCsvMicromineTask([NotNull] ImportCsvDataMicromine data) : base(data)
        {
        }

        /// <summary>
        /// Общий метод для файлов
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="token">
        /// The token.
        /// </param>
        /// <returns>
        /// The <see cref="Task"/>.
        /// </returns>
        protected override Task FillUpNodesAndRibsAsync(
            ImportCsvDataMicromine data, 
            CancellationToken token = new CancellationToken())
        {
            // Cancellation is checked once per group and once per vertex pair, so a request stops
            // the work between airways.
            return Task.Run(() =>
            {
                Nodes.Clear();
                var src = new ReadCsvTask
                {
                    Separator = Data.Separator.ToCharArray().First()
                };
                src.Read(data.RibsFilePath, Data.Separator);

                // Rows whose join cell does not parse with double.TryParse are dropped, and the
                // rest are grouped by the parsed value. For example, join cells 1, 1, 1, 2 give a
                // three-vertex group and a one-vertex group, and the one-vertex group yields no
                // airway.
                var ribsupdate = src.Rows.Where(r =>
                {
                    return double.TryParse(r[Data.JoinColumn], out _);
                }).GroupBy(strings => ReadDouble(strings[Data.JoinColumn])).ToArray();
                foreach (var grouping in ribsupdate)
                {
                    token.ThrowIfCancellationRequested();
                    var ribId = grouping.Key;
                    // Vertices are kept in file order, each with its source row, so the airway
                    // built from it can read attributes later.
                    var nodesSpec = new System.Collections.Generic.List<(NodeDto, string[])>();
                    foreach (var row in grouping)
                    {
                        try
                        {

                            // This call is only a probe: if reading the X cell throws, the row is
                            // skipped. Y and Z are not probed.
                            ReadDouble(row[Data.NodeXColumn]);
                        }
                        catch (Exception)
                        {

                            continue;
                        }
                        var x = Data.CoordinatesUnit.InternalValue(ReadDouble(row[Data.NodeXColumn]));
                        var y = Data.CoordinatesUnit.InternalValue(ReadDouble(row[Data.NodeYColumn]));
                        var z = Data.CoordinatesUnit.InternalValue(ReadDouble(row[Data.NodeZColumn]));

                        // Every vertex of a group gets the join value as its id, written in the
                        // invariant culture, so 12.5 becomes "12.5" whatever the machine's
                        // culture.
                        var newNodeDTO = new NodeDto
                        {
                            Id = ribId.ToString(CultureInfo.InvariantCulture),
                            X = x,
                            Y = y,
                            Z = z
                        };
                        nodesSpec.Add((newNodeDTO, row));
                    }

                    // With vertices A, B and C, i = 0 and i = 1 give A to B and B to C. At i = 2
                    // there is no next vertex, so the indexer throws and the loop moves on. All
                    // airways of one group share the same id.
                    for (int i = 0; i < nodesSpec.Count; i++) {
                        token.ThrowIfCancellationRequested();
                        try
                        {
                            var _ = nodesSpec[i + 1];
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        var newRibDto = new RibDto
                        {
                            Id = ribId.ToString(CultureInfo.InvariantCulture),
                            FromNode = nodesSpec[i].Item1,
                            ToNode = nodesSpec[i + 1].Item1
                        };
                        // Attributes come from the start vertex's row only, and the end vertex's
                        // row is not read.
                        var row = nodesSpec[i].Item2;
                        var lengthNode = row.Length;
                        if (Data.HasRibName
                            && Data.RibNameColumn < lengthNode)
                        {
                            newRibDto.Name = row[Data.RibNameColumn];
                        }
                        if (Data.HasRibCrossArea
                            && Data.RibCrossAreaColumn < lengthNode)
                        {
                            newRibDto.CrossArea = Data.RibCrossAreaUnit.InternalValue(ReadDouble(row[Data.RibCrossAreaColumn]));
                        }
                        if (Data.HasRibLength
                            && Data.RibLengthColumn < lengthNode)
                        {
                            newRibDto.Length = Data.RibLengthUnit.InternalValue(ReadDouble(row[Data.RibLengthColumn]));
                        }
                        if (Data.HasRibLayer
                            && Data.RibLayerColumn < lengthNode)
                        {
                            newRibDto.LayerName = row[Data.RibLayerColumn];
                        }
                        if (Data.HasRibPerimeter
                            && Data.RibPerimeterColumn < lengthNode)
                        {
                            newRibDto.Perimeter = Data.RibPerimeterUnit.InternalValue(ReadDouble(row[Data.RibPerimeterColumn]));
                        }
                        if (Data.HasRibQ
                            && Data.RibQColumn < lengthNode)
                        {
                            newRibDto.Q = Data.RibQUnit.InternalValue(ReadDouble(row[Data.RibQColumn]));
                        }
                        if (Data.HasResistance
                            && Data.ResistanceColumn < lengthNode)
                        {
                            newRibDto.Resistance = Data.RibResistanceUnit.InternalValue(ReadDouble(row[Data.ResistanceColumn]));
                        }
                        if (Data.HasRibType
                            && Data.RibTypeColumn < lengthNode)
                        {
                            newRibDto.RibTypeName = row[Data.RibTypeColumn];
                        }

                        // Receives both the finished airway and its start row, after all column
                        // attributes are set.
                        ReadJumpersAndTargetSources(newRibDto, row);

                        Ribs.Add(newRibDto);
                    }
                }
            }, token);
        }

        protected override IRibEndNode CombineNodes(
            NodeDto newNodeDto,
            (NodeDto nodeDto, IRibEndNode endNode)[] addedNodes)
        {
            // The tolerance goes through the coordinate unit, so it is compared in the same
            // internal units as the node coordinates.
            var tolerance = Data.NodeDiff;
            var coordinatesTolerance = Data.CoordinatesUnit.InternalValue(tolerance);
            
            // The first added node within tolerance on all three axes is the match, so the order
            // of addedNodes decides between several candidates. Because each axis is tested on its
            // own, the matching region is a box. With tolerance 1, offsets of 1 on every axis
            // still match, although the straight distance is about 1.73.
            foreach (var addedNodeData in addedNodes)
            {
                var (nodeDto, endNode) = addedNodeData;
                var (x, y, z) = (nodeDto.X, nodeDto.Y, nodeDto.Z);

                // Each axis compares the signed coordinates, so points mirrored in sign, such as
                // x = 5 and x = -5, stay distinct positions.
                if (Math.Abs(newNodeDto.X - x) <= coordinatesTolerance
                    && Math.Abs(newNodeDto.Y - y) <= coordinatesTolerance
                    && Math.Abs(newNodeDto.Z - z) <= coordinatesTolerance
                )
                {
                    return nodeDto.EndNode;
                }
            }

            // Null means no added node lies within tolerance of the new one.
            return null;
        }
    }
}
