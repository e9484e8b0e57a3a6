/*
 * Builds the node and airway collections from up to four delimited files in the default layout.
 * FillUpNodesAndRibsAsync does the work on a worker thread. When enabled, it first reads jumpers
 * and traction sources into private lists keyed by airway Guid, then reads nodes, then airways,
 * which pick up those lists by id. Each reader makes a ReadCsvTask with the first character of the
 * configured separator and skips rows too short for its required columns. Numeric ids go through
 * ToGuid, so a number in one file and the same id in another lead to the same key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// Задача импорта сетей из CSV файлов в формате default
    /// </summary>
    public sealed class ImportFromCsvDefaultTask : ImportFromCsvTask<ImportCsvDataDefault>
    {
        /// <summary>
        /// Jumpers paired with the Guid of the airway they belong to, and an airway may have
        /// several. This is null until ReadJumpers runs, so it stays null when jumpers are switched
        /// off, which the net-resistance step in ReadRibs checks for.
        /// </summary>
        private IList<(BulkheadDto, Guid)> _bulkheads;

        /// <summary>
        /// Traction sources paired with their airway's Guid. It is filled by ReadTractionSources
        /// and read by ReadRibs only when traction sources are enabled.
        /// </summary>
        private IList<(TractionSourceDto, Guid)> _tractionSources;

        public ImportFromCsvDefaultTask([NotNull] ImportCsvDataDefault data) 
            : base(data)
        {
        }

        private void ReadTractionSources(string ribTractionSourcesFilePath)
        {
            // A new list replaces the old one, so a second run does not double the sources.
            _tractionSources = new List<(TractionSourceDto, Guid)>();
            // Only the first character of Separator becomes the reader's separator char, while the
            // full string is also passed to Read.
            var src = new ReadCsvTask
            {
                Separator = Data.Separator.ToCharArray().First()
            };
            src.Read(ribTractionSourcesFilePath, Data.Separator);
            foreach (var row in src.Rows)
            {
                var length = row.Length;
                // A row lacking any of the four columns is skipped silently. The type column is
                // checked for presence but never read, so every source gets Simple.
                if (Data.RibUseTractionSourcesRibIdColumn < length
                    && Data.RibTractionSourceOffsetColumn < length
                    && Data.RibTractionSourceTypeColumn < length
                    && Data.RibTractionSourcePressureColumn < length
                )
                {
                    var ribId = row[Data.RibUseTractionSourcesRibIdColumn];

                    // A numeric id goes through ToGuid so it matches the key built for the same
                    // airway id in ReadRibs. Other text that is no Guid matches no airway, so the
                    // row is skipped.
                    var ribGuidId = int.TryParse(ribId, out var ribIntId) 
                        ? ToGuid(ribIntId) 
                        : Guid.TryParse(ribId, out var parsedGuid) ? parsedGuid : (Guid?)null;
                    if (ribGuidId == null)
                    {
                        continue;
                    }
                    // Offset is stored as read, while pressure is passed through the fan pressure
                    // unit's InternalValue.
                    var tSource = new TractionSourceDto
                    {
                        Offset = ReadDouble(row[Data.RibTractionSourceOffsetColumn]),
                        Type = CsvImportTractionSourceType.Simple,
                        Pressure = Data.FanPressureUnit.InternalValue(ReadDouble(row[Data.RibTractionSourcePressureColumn]))
                    };
                    _tractionSources.Add((tSource, ribGuidId.Value));
                }
            }
        }

        private void ReadJumpers(string ribJumpersFilePath)
        {
            _bulkheads = new List<(BulkheadDto, Guid)>();
            var src = new ReadCsvTask
            {
                Separator = Data.Separator.ToCharArray().First()
            };
            src.Read(ribJumpersFilePath, Data.Separator);
            foreach (var row in src.Rows)
            {
                var length = row.Length;
                // The same four-column guard as for traction sources: a short row is dropped
                // without notice.
                if (Data.RibUseJumpersRibIdColumn < length
                    && Data.RibJumpersOffsetColumn < length
                    && Data.RibJumpersTypeColumn < length
                    && Data.RibJumpersResistanceColumn < length
                )
                {
                    var jumper = new BulkheadDto();
                    var ribId = row[Data.RibUseJumpersRibIdColumn];

                    // Text that is neither numeric nor a Guid matches no airway, so the row is
                    // skipped.
                    var ribGuidId = int.TryParse(ribId, out var ribIntId) 
                        ? ToGuid(ribIntId) 
                        : Guid.TryParse(ribId, out var parsedGuid) ? parsedGuid : (Guid?)null;
                    if (ribGuidId == null)
                    {
                        continue;
                    }

                    jumper.Offset = ReadDouble(row[Data.RibJumpersOffsetColumn]);
                    // This is an exact, case-sensitive match. "vent" gives Vent, while "Vent", an
                    // empty cell or any other text gives Seal.
                    jumper.Type = row[Data.RibJumpersTypeColumn] == "vent"
                        ? CsvImportBulkheadType.Vent
                        : CsvImportBulkheadType.Seal;
                    jumper.Resistance = Data.RibResistanceUnit.InternalValue(ReadDouble(row[Data.RibJumpersResistanceColumn]));
                    _bulkheads.Add((jumper, ribGuidId.Value));
                }
            }
        }

        private void ReadNodes(string fileName)
        {
            // The collection is cleared first so nodes from an earlier import do not remain.
            Nodes.Clear();
            var src = new ReadCsvTask
            {
                Separator = Data.Separator.ToCharArray().First()
            };
            src.Read(fileName, Data.Separator);

            foreach (var row in src.Rows)
            {
                var length = row.Length;
                if (Data.NodeXColumn < length
                    && Data.NodeYColumn < length
                    && Data.NodeZColumn < length
                )
                {
                    var nodeId = row[Data.NodeIdColumn].Trim();
                    // With duplicate ids the first row wins. A later row with the same trimmed id
                    // is ignored, even if its coordinates differ.
                    if (!Nodes.ContainsKey(nodeId))
                    {
                        var x = Data.CoordinatesUnit.InternalValue(ReadDouble(row[Data.NodeXColumn]));
                        var y = Data.CoordinatesUnit.InternalValue(ReadDouble(row[Data.NodeYColumn]));
                        var z = Data.CoordinatesUnit.InternalValue(ReadDouble(row[Data.NodeZColumn]));
                        var newNodeDto = new NodeDto
                        {
                            Id = nodeId,
                            Z = z,
                            X = x,
                            Y = y,
                        };
                        // Without the flag or the column, the node's HasAtmosphere keeps its
                        // default. The cell must equal AtmosphereValue exactly, untrimmed.
                        if (Data.HasAtmosphere && Data.NodeAtmosphereColumn < length)
                            newNodeDto.HasAtmosphere = row[Data.NodeAtmosphereColumn] == Data.AtmosphereValue;

                        Nodes.Add(nodeId, newNodeDto);
                    }
                }
            }
        }

        private void ReadRibs(string nodesFilePath)
        {
            Ribs.Clear();
            var src = new ReadCsvTask
            {
                Separator = Data.Separator.ToCharArray().First()
            };
            src.Read(nodesFilePath, Data.Separator);

            foreach (var row in src.Rows)
            {
                var length = row.Length;
                if (Data.RibIdColumn < length
                    && Data.RibFromNodeIdColumn < length
                    && Data.RibToNodeIdColumn < length
                )
                {
                    var ribId = row[Data.RibIdColumn].Trim();
                    var fromNodeId = row[Data.RibFromNodeIdColumn].Trim();
                    // If Node returns null for the from or the to id, the row adds no airway, so
                    // ReadNodes must have run before this.
                    var fromNode = Node(fromNodeId);
                    if (fromNode != null)
                    {
                        var toNodeId = row[Data.RibToNodeIdColumn].Trim();
                        var toNode = Node(toNodeId);
                        if (toNode != null)
                        {
                            var newRibDto = new RibDto
                            {
                                Id = ribId,
                                FromNode = fromNode,
                                ToNode = toNode
                            };
                            // Each optional attribute is set only when its flag is on and the row
                            // reaches its column. Otherwise the property keeps its default.
                            if (Data.HasRibName
                                && Data.RibNameColumn < length)
                            {
                                newRibDto.Name = row[Data.RibNameColumn];
                            }
                            if (Data.HasRibCrossArea
                                && Data.RibCrossAreaColumn < length)
                            {
                                newRibDto.CrossArea = Data.RibCrossAreaUnit.InternalValue(ReadDouble(row[Data.RibCrossAreaColumn]));
                            }
                            if (Data.HasRibLength
                                && Data.RibLengthColumn < length)
                            {
                                newRibDto.Length = Data.RibLengthUnit.InternalValue(ReadDouble(row[Data.RibLengthColumn]));
                            }
                            if (Data.HasRibLayer
                                && Data.RibLayerColumn < length)
                            {
                                newRibDto.LayerName = row[Data.RibLayerColumn];
                            }
                            if (Data.HasRibPerimeter
                                && Data.RibPerimeterColumn < length)
                            {
                                newRibDto.Perimeter = Data.RibPerimeterUnit.InternalValue(ReadDouble(row[Data.RibPerimeterColumn]));
                            }
                            if (Data.HasRibQ
                                && Data.RibQColumn < length)
                            {
                                newRibDto.Q = Data.RibQUnit.InternalValue(ReadDouble(row[Data.RibQColumn]));
                            }
                            if (Data.HasRibResistance
                                && Data.RibResistanceColumn < length)
                            {
                                var value = Data.RibResistanceUnit.InternalValue(ReadDouble(row[Data.RibResistanceColumn]));
                                // The airway resistance is stored net of its jumpers. For example,
                                // a total of 10 with jumpers of 3 and 2 gives 5. With jumpers off,
                                // or an id that is neither numeric nor a Guid, nothing is subtracted.
                                var ribGuidId = int.TryParse(ribId, out var ribIntId) 
                                    ? ToGuid(ribIntId) 
                                    : Guid.TryParse(ribId, out var parsedGuid) ? parsedGuid : (Guid?)null;
                                var bulkheadsSum = ribGuidId == null || _bulkheads == null
                                    ? 0
                                    : _bulkheads
                                    .Where(b => b.Item2 == ribGuidId)
                                    .Select(b => b.Item1.Resistance).Sum();
                                newRibDto.Resistance = value - bulkheadsSum;
                            }
                            // This runs after the net-resistance step, so when both flags are on,
                            // this value replaces the net one and no jumper resistance is
                            // subtracted. It is also converted with the airway resistance unit.
                            if (Data.HasResistance
                                && Data.ResistanceColumn < length)
                            {
                                var value =Data.RibResistanceUnit.InternalValue(ReadDouble(row[Data.ResistanceColumn]));
                                newRibDto.Resistance = value;
                            }
                            if (Data.HasRibType
                                && Data.RibTypeColumn < length)
                            {
                                newRibDto.RibTypeName = row[Data.RibTypeColumn];
                            }
                            if (Data.HasRibJumpers)
                            {
                                // The match is by string: the jumper's Guid text is compared with
                                // ToGuid of a numeric id, or else with the raw id text. So a Guid
                                // id only matches when written as Guid.ToString prints it,
                                // lowercase with hyphens. _bulkheads is filled here because the
                                // caller reads jumpers under the same flag.
                                var bulkheads = _bulkheads
                                    .Where(b => b.Item2.ToString() ==
                                                (int.TryParse(newRibDto.Id, out var ribIntId)
                                                    ? ToGuid(ribIntId).ToString()
                                                    : newRibDto.Id))
                                    .Select(b => b.Item1);
                                newRibDto.Bulkheads = bulkheads.ToArray();
                            }

                            if (Data.HasTractionSource)
                            {
                                // Traction sources use the same string match. An airway with no
                                // sources gets an empty array.
                                var tSources = _tractionSources
                                    .Where(b => b.Item2.ToString() ==
                                                (int.TryParse(newRibDto.Id, out var ribIntId)
                                                    ? ToGuid(ribIntId).ToString()
                                                    : newRibDto.Id))
                                    .Select(b => b.Item1);
                                newRibDto.TractionSources = tSources.ToArray();
                            }


                            // Rows with an unresolved end node never reach this point, so every
                            // added airway has both ends set.
                            Ribs.Add(newRibDto);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The fill up nodes and ribs asynchronously.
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
            ImportCsvDataDefault data, 
            CancellationToken token = new CancellationToken())
        {
            // The token is only handed to Task.Run and the readers never check it, so once the
            // work starts it runs to the end.
            return Task.Run(
                () =>
                {
                    // Jumpers and traction sources are read first because ReadRibs attaches them
                    // and subtracts jumper resistance as it builds each airway.
                    if (data.HasRibJumpers)
                    {
                        ReadJumpers(data.RibJumpersFilePath);
                    }

                    if (data.HasTractionSource)
                    {
                        ReadTractionSources(data.RibTractionSourcesFilePath);
                    }
                    // Nodes come before airways, since each airway row resolves its end ids
                    // through Node.
                    ReadNodes(data.NodesFilePath);
                    ReadRibs(data.RibsFilePath);
                }, token);
        }
    }
}
