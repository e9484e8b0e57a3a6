/*
 * Writes a CSV with one row per node of each visible rib, giving converted and rounded
 * coordinates, a join number shared by all rows of one rib, and the rib, jumper and traction
 * source columns of the segment matched to that node. Column names are written first and rows
 * follow rib order.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.WelmeRen.Common;
using static BRASAREX.CadIntegration.ExportSchemaToCsvTask;

namespace BRASAREX.CadIntegration
{
    public sealed class MicromineCsvExportService : CsvExportService<ExportStringDataMicromine>
    {
        public override Task<string> GetCsvStringAsync(ExportStringDataMicromine data, CancellationToken token = default) {
            var ribs = IoC.Scene.VisibleRibs().ToArray();
            var separator = data.Separator;
            var sb = new StringBuilder();
            // Join number: starts at 1 and grows by one after each rib, so the first rib's rows
            // carry 1 and the second's carry 2.
            var join = 1;

            WriteColumnNames(sb, data, separator);
            foreach (var rib in ribs) {
                var segments = rib.Segments.ToArray();
                foreach (var node in rib.AllNodes) {
                    token.ThrowIfCancellationRequested();
                    var nodeCoordinates = IoC.Geolocation.NorthEast(node.Location, node.Elevation);
                    // Prefers the segment starting at this node and falls back to the one ending
                    // there, so a rib's last node gets its incoming segment; SingleOrDefault
                    // throws if two segments of the rib start, or end, at the same node.
                    var segment = segments.SingleOrDefault(s => s.FromNode == node) 
                                  ?? segments.SingleOrDefault(s => s.ToNode == node);
                    if (data.HasXCoordinate) {
                        // Converted to the coordinate unit and rounded to four decimals, so
                        // 1234.56789 becomes 1234.5679.
                        var coor = nodeCoordinates.X;
                        coor = data.CoordinatesUnit.DisplayValue(coor);
                        var writableCoordinate = GetWritableDouble(Math.Round(coor, 4));
                        sb.Append(writableCoordinate);
                        sb.Append(separator);
                    }

                    if (data.HasYCoordinate) {
                        var coor = nodeCoordinates.Y;
                        coor = data.CoordinatesUnit.DisplayValue(coor);
                        var writableCoordinate = GetWritableDouble(Math.Round(coor, 4));
                        sb.Append(writableCoordinate);
                        sb.Append(separator);
                    }

                    if (data.HasZCoordinate) {
                        var elev = node.Elevation;
                        elev = data.CoordinatesUnit.DisplayValue(elev);
                        var writableElevation = GetWritableDouble(Math.Round(elev, 4));
                        sb.Append(writableElevation);
                        sb.Append(separator);
                    }

                    if (data.HasJoin) {
                        // The integer join is passed through the double formatter.
                        var writableJoin = GetWritableDouble(join);
                        sb.Append(writableJoin);
                        sb.Append(separator);
                    }

                    WriteRibComponentsCsvString(sb, data, rib, segment, separator);
                    WriteJumpersAndTractionSources(sb, data, rib, segment, separator);

                    sb.Append(Environment.NewLine);
                }

                join += 1;
            }

            return Task.FromResult(sb.ToString());
        }
    }
}
