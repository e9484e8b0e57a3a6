/*
 * Builds the default CSV export of the visible scene as one string of sections: a vertex table, a
 * rib segment table, then position properties, bulkheads and traction sources, each later section
 * opened by the "---" marker. Ribs are read once and walked in the same order for every section. A
 * fresh Guid is drawn for each segment while the segment table is written and kept in a list, so
 * the bulkhead and traction rows refer to the same id. Each optional column is written only when
 * its flag on the export settings is set, and the token is checked before each row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using static BRASAREX.CadIntegration.ExportSchemaToCsvTask;

namespace BRASAREX.CadIntegration
{
    public sealed class DefaultCsvExportService : CsvExportService<ExportStringDataDefault>
    {
        /// <summary>
        /// Marker that opens each section after the vertex table.
        /// </summary>
        private const string SplitSymbol = "---";

        /// <summary>
        /// Converts a value to the chosen coordinate unit, rounds it to four decimals and formats
        /// it; if DisplayValue yields 1234.56789 the text is made from 1234.5679. The position
        /// properties section uses it, while the vertex table repeats the same steps inline.
        /// </summary>
        private static string WriteCoord(ExportStringDataDefault data, double value) {
            return GetWritableDouble(Math.Round(data.CoordinatesUnit.DisplayValue(value), 4));
        }

        public override Task<string> GetCsvStringAsync(ExportStringDataDefault data, CancellationToken token = default) {
            // Materialised once so every section walks the same ribs in the same order.
            var ribs = IoC.Scene.VisibleRibs().ToArray();
            var separator = data.Separator;
            var sb = new StringBuilder();


            //Header
            if (data.HasVertexId) {
                sb.Append(IoC.LanguageIsEnglish
                    ? "\"Vertex id\""
                    : "\"Идентификатор вершины\"");
                sb.Append(separator);
            }
            if (data.HasXCoordinate) {
                sb.Append(IoC.LanguageIsEnglish
                    ? "\"X сoordinate\""
                    : "\"X координата\"");
                sb.Append(separator);
            }

            if (data.HasYCoordinate) {
                sb.Append(IoC.LanguageIsEnglish
                    ? "\"Y сoordinate\""
                    : "\"Y координата\"");
                sb.Append(separator);
            }

            if (data.HasZCoordinate) {
                sb.Append(IoC.LanguageIsEnglish
                    ? "\"Elevation\""
                    : "\"Высотная отметка\"");
                sb.Append(separator);
            }

            if (data.HasAtmosphere) {
                sb.Append(IoC.LanguageIsEnglish
                    ? "\"Atmosphere link\""
                    : "\"Связь с атмосферой\"");
                sb.Append(separator);
            }
            sb.Append(Environment.NewLine);
            // Vertex rows follow rib order and then each rib's AllNodes, so a node that several
            // ribs list is written once for each of them.
            foreach (var rib in ribs) {
                foreach (var node in rib.AllNodes) {
                    token.ThrowIfCancellationRequested();
                    if (data.HasVertexId) {
                        sb.Append(node.Id);
                        sb.Append(separator);
                    }
                    // The north/east conversion is done once per node and shared by the X and Y
                    // columns; the Z column uses the node elevation directly.
                    var nodeCoordinates = IoC.Geolocation.NorthEast(node.Location, node.Elevation);
                    if (data.HasXCoordinate) {
                        // Same unit conversion and four-decimal rounding as WriteCoord.
                        var coordWritable = nodeCoordinates.X;
                        coordWritable = data.CoordinatesUnit.DisplayValue(coordWritable);
                        var writableCoordinate = GetWritableDouble(Math.Round(coordWritable, 4));
                        sb.Append(writableCoordinate);
                        sb.Append(separator);
                    }

                    if (data.HasYCoordinate) {
                        var coordWritable = nodeCoordinates.Y;
                        coordWritable = data.CoordinatesUnit.DisplayValue(coordWritable);
                        var writableCoordinate = GetWritableDouble(Math.Round(coordWritable, 4));
                        sb.Append(writableCoordinate);
                        sb.Append(separator);
                    }

                    if (data.HasZCoordinate) {
                        var elevWritable = node.Elevation;
                        elevWritable = data.CoordinatesUnit.DisplayValue(elevWritable);
                        var writableElevation = GetWritableDouble(Math.Round(elevWritable, 4));
                        sb.Append(writableElevation);
                        sb.Append(separator);
                    }

                    if (data.HasAtmosphere) {
                        var isEnglish = IoC.LanguageIsEnglish;
                        // Only rib end nodes carry an atmosphere flag; any other node type is
                        // exported as No.
                        if (node is IRibEndNode atmosphereNode) {
                            var isHasAtmosphere = atmosphereNode.HasAtmosphere;
                            sb.Append(isEnglish
                                ? isHasAtmosphere ? "Yes" : "No"
                                : isHasAtmosphere ? "Да" : "Нет");
                            sb.Append(separator);
                        }
                        else {
                            sb.Append(isEnglish
                                ? "No"
                                : "Нет");
                            sb.Append(separator);
                        }
                    }
                    sb.Append(Environment.NewLine);
                }
            }


            //Positions
            sb.Append(SplitSymbol);
            WriteColumnNames(sb, data, separator, true);

            // Emergency position nodes sorted by display name; this order decides which position
            // wins in the segment table and the row order of the position properties section.
            var positionNodes = IoC.Scene.VisibleNodes()
                .Where(n => n.IsEmergencyPosition())
                .OrderBy(n => n.DisplayName)
                .ToList();

            // True whenever any emergency position is visible; when none is, the position id cell
            // of each segment row is left empty.
            var isFoundPositionWithColor = positionNodes.Any();

            var ribSegments = new List<(IRibSegment Segment, Guid RibId)>();

            foreach (var rib in ribs) {
                foreach (var segment in rib.Segments) {
                    token.ThrowIfCancellationRequested();
                    // A new random id per segment, so ids change on every export; it is stored
                    // even when the rib id column is off, because the bulkhead and traction
                    // sections look it up.
                    var segmentRibId = Guid.NewGuid();
                    if (data.HasRibIdForRib) {
                        sb.Append(segmentRibId);
                        sb.Append(separator);
                    }

                    ribSegments.Add((segment, segmentRibId));

                    if (data.HasStartVertexId) {
                        sb.Append(segment.FromNode.Id);
                        sb.Append(separator);
                    }

                    if (data.HasEndVertexId) {
                        sb.Append(segment.ToNode.Id);
                        sb.Append(separator);
                    }

                    WriteRibComponentsCsvString(sb, data, rib, segment, separator);

                    if (data.HasPositionId) {
                        // Every position is scanned and the id of the last one whose PositionRibs
                        // list holds this rib's id with RibHasPositionColor set is kept; if
                        // positions A and B (sorted by name) both mark the rib, B's id is written.
                        // The match is by rib, so all segments of one rib get the same value.
                        if (isFoundPositionWithColor) {
                            var positionNumberWithRedColor = String.Empty;
                            foreach (var posNode in positionNodes) {
                                var ribWithColor = NodeProperties.PositionRibs(posNode);
                                if (ribWithColor != null) {
                                    if (ribWithColor
                                        .ToList()
                                        .Exists(pr => pr.RibId == rib.Id
                                        && pr.RibHasPositionColor
                                        )) {
                                        positionNumberWithRedColor = posNode.Id.ToString();
                                    }
                                }
                            }
                            // An empty string is written when no position marks the rib.
                            sb.Append(EscapeCsvString(positionNumberWithRedColor));
                        }
                        sb.Append(separator);
                    }
                    sb.Append(Environment.NewLine);
                }
            }


            // Position rows reuse positionNodes, so they come out in display-name order.
            if (data.ConsiderPositionProperties) {
                //Positions properties
                sb.Append(SplitSymbol);
                WritePositionPropertiesColumnNames(sb, data, separator);

                foreach (var node in positionNodes) {
                    token.ThrowIfCancellationRequested();
                    var nodeCoordinates = IoC.Geolocation.NorthEast(node.Location, node.Elevation);
                    if (data.HasPositionPropsId) {
                        WriteData(sb, node.Id.ToString(), separator);
                    }

                    if (data.HasPositionPropsCoordX) {
                        WriteData(sb, WriteCoord(data, nodeCoordinates.X), separator);
                    }

                    if (data.HasPositionPropsCoordY) {
                        WriteData(sb, WriteCoord(data, nodeCoordinates.Y), separator);
                    }

                    if (data.HasPositionPropsCoordZ) {
                        WriteData(sb, WriteCoord(data, node.Elevation), separator);
                    }

                    if (data.HasPositionNumber) {
                        WriteData(sb, node.GetPositionName(), separator);
                    }

                    if (data.HasPositionName) {
                        WriteData(sb, node.GetPositionDescription(), separator);
                    }

                    if (data.HasPositionType) {
                        // Any vent type other than Regular is exported with the reversed text.
                        var idString = node.GetPositionVentType() == VentTypes.Regular
                            ? ExportCsvFormText.RegularId
                            : ExportCsvFormText.ReversedId;
                        WriteData(sb, IoC.Language.Text(idString), separator);
                    }

                    if (data.HasPositionBorderColor) {
                        WriteData(sb, node.GetPositionBorderColor().ToString(), separator);
                    }
                    sb.Append(Environment.NewLine);
                }
            }
            else {
                // Section switched off: only the marker is written, so the number of markers
                // before the bulkheads section is the same either way.
                sb.Append(SplitSymbol);
            }


            //Bulkheads
            if (data.ConsiderJumpers) {
                sb.Append(SplitSymbol);
                WriteBulkheadsColumnNames(sb, data, separator);
                sb.Append(Environment.NewLine);
                foreach (var rib in ribs) {
                    foreach (var ribSegment in rib.Segments) {
                        token.ThrowIfCancellationRequested();

                        // Single finds the id drawn for this segment in the segment table; it
                        // throws if the segment is absent or listed twice, which holds as long as
                        // both loops walk the same ribs array.
                        var segmentRibId = ribSegments.Single(d => d.Segment == ribSegment).RibId;

                        // A line break is added only when WriteBulkheads reports true, so segments
                        // it skips add no empty line.
                        if (WriteBulkheads(sb, data, rib, ribSegment, separator, segmentRibId)) {
                            sb.Append(Environment.NewLine);
                        }
                    }
                }
            }
            else {
                sb.Append(SplitSymbol);
            }


            //Traction source
            if (data.ConsiderTractionSource) {
                sb.Append(SplitSymbol);
                WriteTractionSourcesColumnNames(sb, data, separator, false);
                sb.Append(Environment.NewLine);
                foreach (var rib in ribs) {
                    foreach (var ribSegment in rib.Segments) {
                        token.ThrowIfCancellationRequested();

                        var segmentRibId = ribSegments.Single(d => d.Segment == ribSegment).RibId;

                        if (WriteTractionSources(sb, data, ribSegment, separator, rib, segmentRibId)) {
                            sb.Append(Environment.NewLine);
                        }
                    }
                }
            }

            // All work is synchronous; the result is wrapped in a completed task.
            return Task.FromResult(sb.ToString());
        }
    }
}
