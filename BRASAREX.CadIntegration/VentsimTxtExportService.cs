/*
 * Builds the Ventsim TXT text in memory. The column table is filtered once by the data's Has
 * flags, and both the header line and every data row are built from that same filtered list, so
 * titles and values always line up. Rows come from the scene's visible ribs, one per segment, each
 * with a running ID, a fresh GUID and stage 1. Cells are joined by tabs, and the rows are wrapped
 * in MAIN and END MAIN lines. The work is synchronous, so the returned task is already complete,
 * and cancellation is checked before each row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.AirflowProperties;
using BRASAREX.CadIntegration.UI.Export.Data.Ventsim;
using BRASAREX.WelmeRen.Common;
using static BRASAREX.CadIntegration.ExportSchemaToCsvTask;

namespace BRASAREX.CadIntegration
{
    /// <summary>
    /// TXT файл Ventsim: блок MAIN ... END MAIN с разделителем табуляция; строка заголовков
    /// (GUID четвёртым столбцом, Stage), затем по строке на сегмент выработки (стадия 1). Так его
    /// читает импорт из TXT.
    /// </summary>
    public sealed class VentsimTxtExportService : CsvExportService<ExportTxtDataVentsim>
    {
        private const string Separator = "\t";

        public override Task<string> GetCsvStringAsync(ExportTxtDataVentsim data, CancellationToken token = default)
        {
            // Each entry is a flag, a header title and a formatter that takes the rib and one of
            // its segments. Rib-level values such as Area, Perimeter or Quantity repeat on every
            // segment row of that rib. Resistance Total is scaled by real length: a 40 m segment
            // of a 200 m rib gets one fifth of the rib's full R. Pressure Fan sums the pressures
            // of every fan on the segment. iconpos is the offset of the first fan, or 0 when the
            // segment has none.
            var columns = new List<(bool Has, string Title, Func<IRib, IRibSegment, string> Value)>
            {
                (data.HasStartXCoordinate, "X1", (r, s) => Coordinate(data, s.FromNode, p => p.X)),
                (data.HasStartYCoordinate, "Y1", (r, s) => Coordinate(data, s.FromNode, p => p.Y)),
                (data.HasStartZCoordinate, "Z1", (r, s) => Number(data.CoordinatesUnit.DisplayValue(s.FromNode.Elevation), 4)),
                (data.HasStartX2Coordinate, "X2", (r, s) => Coordinate(data, s.ToNode, p => p.X)),
                (data.HasStartY2Coordinate, "Y2", (r, s) => Coordinate(data, s.ToNode, p => p.Y)),
                (data.HasStartZ2Coordinate, "Z2", (r, s) => Number(data.CoordinatesUnit.DisplayValue(s.ToNode.Elevation), 4)),
                // Длина задана пользователем - делится между сегментами по их доле на экране.
                (data.HasRibLength, "Length", (r, s) => Number(data.RibLengthUnit.DisplayValue(r.LengthIsUserDefined
                    ? r.UserDefinedLength * s.ScreenLength() / r.ScreenLength()
                    : s.RealLength()), 2)),
                (data.HasRibCrossArea, "Area", (r, s) => Number(data.RibCrossAreaUnit.DisplayValue(r.CrossSectionArea()), 2)),
                (data.HasRibPerimeter, "Perimeter", (r, s) => Number(data.RibPerimeterUnit.DisplayValue(r.CalculatePerimeter()), 4)),
                (data.HasRibQ, "Quantity", (r, s) => Number(data.RibQUnit.DisplayValue(r.Q), 2)),
                (data.HasRibResistance, "Resistance Total", (r, s) => Number(data.RibResistanceUnit.DisplayValue(
                    r.CalculateFullR() * s.RealLength() / r.RealLength()), 7)),
                (data.HasKFactor, "kFactor", (r, s) => Number(data.KFactorUnit.DisplayValue(r.CalculateAlpha()), 7)),
                (data.HasFan, "Pressure Fan", (r, s) => Number(data.FanPressureUnit.DisplayValue(Fans(s).Sum(f => f.CalculateFanPressure())), 7)),
                (data.HasFan, "iconpos", (r, s) => Number(Fans(s).Select(f => f.RibSegmentRelativeOffset).FirstOrDefault(), 4)),
                (data.HasRibLayer, "Secondary Layer", (r, s) => ((ILayerLevelObject)r).Layer?.DisplayName)
            }.Where(c => c.Has).ToList();

            var sb = new StringBuilder();
            sb.Append("MAIN").Append(Environment.NewLine);
            // The five fixed columns always come first, whatever the flags are.
            sb.Append(string.Join(Separator, new[] { "ID", "Branch Name", "Type", "GUID", "Stage" }.Concat(columns.Select(c => c.Title))));
            sb.Append(Environment.NewLine);

            // The id counts segments, not ribs, across the whole export and starts at 1.
            var id = 0;
            // ToArray takes a snapshot of the visible ribs before any rows are written.
            foreach (var rib in IoC.Scene.VisibleRibs().ToArray())
            {
                foreach (var segment in rib.Segments)
                {
                    token.ThrowIfCancellationRequested();
                    id++;
                    // Name and type cells are left empty when their flags are off. A new GUID is
                    // generated on every export, so exporting the same scene twice gives different
                    // GUID columns.
                    var cells = new[]
                    {
                        id.ToString(),
                        data.HasRibName ? rib.Name : string.Empty,
                        data.HasRibType ? rib.RibType()?.Name : string.Empty,
                        Guid.NewGuid().ToString(),
                        "1"
                    }.Concat(columns.Select(c => c.Value(rib, segment)));
                    sb.Append(string.Join(Separator, cells)).Append(Environment.NewLine);
                }
            }

            // The closing line is "END", a tab, then "MAIN".
            sb.Append("END").Append(Separator).Append("MAIN").Append(Environment.NewLine);
            return Task.FromResult(sb.ToString());
        }

        private static IEnumerable<IRibItem> Fans(IRibSegment segment)
        {
            // A segment item counts as a fan when its template has the fan property enabled.
            return segment.Items.Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsFanProperty));
        }

        private static string Coordinate(ExportTxtDataVentsim data, IRibNode node, Func<System.Windows.Point, double> coordinate)
        {
            // Location and elevation are passed through Geolocation.NorthEast before unit
            // conversion, and the delegate picks X or Y from the resulting point. The Z columns
            // skip this step and convert elevation directly.
            return Number(data.CoordinatesUnit.DisplayValue(coordinate(IoC.Geolocation.NorthEast(node.Location, node.Elevation))), 4);
        }

        private static string Number(double value, int digits)
        {
            // The value is rounded before formatting, with midpoints going to even by default. For
            // example, 12.345678 with 4 digits becomes 12.3457, which is then passed to
            // GetWritableDouble.
            return GetWritableDouble(Math.Round(value, digits));
        }
    }
}
