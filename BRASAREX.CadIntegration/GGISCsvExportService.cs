/*
 * Writes a CSV of the visible scene: a header row, then for each rib optional airflow rows, one
 * per segment, followed by one row per rib item. GetCsvStringAsync stores the separator, output
 * builder and cancellation token in fields before any row is written, and the private write
 * methods read them, so they only work inside that call. Each row writes the same flagged columns
 * in the same order as WriteHeader, filling cells that do not apply with empty text so the columns
 * stay aligned. Positions are turned into north/east coordinates and shown in the chosen units.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using static BRASAREX.CadIntegration.ExportSchemaToCsvTask;

namespace BRASAREX.CadIntegration
{
    public sealed class GGISCsvExportService : CsvExportService<ExportStringDataGGIS>
    {
        /// <summary>
        /// Halfway factor for airflow rows: with elevations 100 at the start and 120 at the end the
        /// row uses 110.
        /// </summary>
        private const double MiddleCoefficient = 0.5;
        
        /// <summary>
        /// Display mode id; when the scene has it enabled, airflow rows are added for each segment.
        /// </summary>
        private static readonly Guid DisplayAirflowDirectionsMode = new Guid("4676df48-9171-4170-aaf1-884ebfd9d274");
        
        /// <summary>
        /// Per-call state set at the start of GetCsvStringAsync and shared by WriteCell,
        /// WriteHeader and the row writers.
        /// </summary>
        private string _separator;

        private StringBuilder _stringBuilder;

        private CancellationToken _token;

        #region private static

        /// <summary>
        /// Bearing from the segment start to its end, or from end to start when reversed, turned
        /// from radians to degrees and rounded to whole degrees: 1.0 rad is 57.2958° and is written
        /// as 57.
        /// </summary>
        private static double Azimuth(IRibSegment segment, bool isReversed = false) => Math.Round(
            IoC.Geolocation.Azimuth(isReversed ? segment.ToNode.Location : segment.FromNode.Location,
                    isReversed ? segment.ToNode.Elevation : segment.FromNode.Elevation, 
                    isReversed ? segment.FromNode.Location : segment.ToNode.Location,
                    isReversed ? segment.FromNode.Elevation : segment.ToNode.Elevation)
                .FromRadiansToDegrees(), 0);

        /// <summary>
        /// Rib cross-section area in the chosen area unit, rounded to four decimals; TgdQ below
        /// does the same for the rib's Q value with its own unit.
        /// </summary>
        private static double CrossSectionArea(ExportStringDataGGIS data, IRib rib) {
            var area = RibProperties.CrossSectionArea(rib);
            area = data.RibCrossAreaUnit.DisplayValue(area);
            return Math.Round(area, 4);
        }

        private static double TgdQ(ExportStringDataGGIS data, IRib rib) => Math.Round(data.RibQUnit.DisplayValue(RibProperties.TgdQ(rib)), 4);

        /// <summary>
        /// A null layer gives an empty cell instead of a name.
        /// </summary>
        private static string RibLayer(ILayer layer) => layer == null ? string.Empty : layer.DisplayName;

        private static string WriteDouble(double value) => GetWritableDouble(value);

        private static string WriteCoord(ExportStringDataGGIS data, double value) {
            return GetWritableDouble(Math.Round(data.CoordinatesUnit.DisplayValue(value), 4));
        }
        #endregion

        #region private member methods

        /// <summary>
        /// Appends one escaped cell and the separator; a non-empty unit is joined after a comma, so
        /// title X with unit m becomes "X, m".
        /// </summary>
        private void WriteCell(string title, string unit = "") {
            var s = title;
            if (!string.IsNullOrEmpty(unit)) {
                s += ", " + unit;
            }

            _stringBuilder.Append(EscapeCsvString(s));
            _stringBuilder.Append(_separator);
        }

        /// <summary>
        /// The column order and flags here define the layout that WriteRibAirflow and WriteRibItem
        /// repeat cell for cell.
        /// </summary>
        private void WriteHeader(ExportStringDataGGIS data) {
            if (data.HasGUID) {
                WriteCell(
                    IoC.Language.Text(ExportCsvFormText.ObjectGUIDId), "");
            }

            if (data.HasRibItemType) {
                WriteCell(
                    IoC.Language.Text(ExportCsvFormText.RibTypeId),
                    "");
            }

            if (data.HasXCoordinate) {
                WriteCell(
                    IoC.Language.Text(ExportCsvFormText.CoordinateXId),
                    data.CoordinatesUnit.UnitStr);
            }

            if (data.HasYCoordinate) {
                WriteCell(
                    IoC.Language.Text(ExportCsvFormText.CoordinateYId),
                    data.CoordinatesUnit.UnitStr);
            }

            if (data.HasZCoordinate) {
                WriteCell(
                    IoC.Language.Text(ExportCsvFormText.ElevationId),
                    data.CoordinatesUnit.UnitStr);
            }

            if (data.HasAzimuth) {
                WriteCell(
                    IoC.Language.Text(ExportCsvFormText.AzimuthId),
                    IoC.Language.Text(ExportCsvFormText.DegreeUnitId));
            }

            if (data.HasRibLayer) {
                WriteCell(
                    IoC.Language.Text(ExportCsvFormText.RibLayerId),
                    "");
            }

            if (data.HasRibItemDescription) {
                WriteCell(
                    IoC.Language.Text(ExportCsvFormText.DescriptionId),
                    "");
            }
            
            if (data.HasRibCrossArea) {
                WriteCell(
                    IoC.Language.Text(ExportCsvFormText.CrossAreaId),
                    data.RibCrossAreaUnit.UnitStr);
            }

            if (data.HasRibQ) {
                WriteCell(
                    IoC.Language.Text(ExportCsvFormText.AirConsumptionId),
                    data.RibQUnit.UnitStr);
            }

            _stringBuilder.Append(Environment.NewLine);
        }
        
        /// <summary>
        /// Describes airflow at the segment's midpoint: plan position from MiddlePoint, elevation
        /// halfway between the end nodes.
        /// </summary>
        private void WriteRibAirflow(ExportStringDataGGIS data, IRibSegment segment) {
            _token.ThrowIfCancellationRequested();
            var rib = segment.Rib;
            var middlePoint = segment.MiddlePoint;
            var fromElev = segment.FromNode.Elevation;
            var toElev = segment.ToNode.Elevation;
            var middleElevation = fromElev + (toElev - fromElev) * MiddleCoefficient;
            var ribNorthEast = IoC.Geolocation.NorthEast(middlePoint, middleElevation);

            if (data.HasGUID) {
                // GUID and description have no value for an airflow row, but empty cells are still
                // written to keep the columns aligned.
                WriteCell(String.Empty, "");
            }

            if (data.HasRibItemType) {
                // Defaults to the used-air label and switches to fresh only when the rib's airflow
                // type is Fresh.
                var airflowType = IoC.Language.Text(ExportCsvFormText.AirflowUsedId);
                if (RibProperties.AirflowType(rib) == AirflowTypes.Fresh) {
                    airflowType = IoC.Language.Text(ExportCsvFormText.AirflowFreshId);
                }
                WriteCell(airflowType, "");
            }

            if (data.HasXCoordinate) {
                WriteCell(WriteCoord(data, ribNorthEast.X), "");
            }

            if (data.HasYCoordinate) {
                WriteCell(WriteCoord(data, ribNorthEast.Y), "");
            }

            if (data.HasZCoordinate) {
                WriteCell(WriteCoord(data, middleElevation), "");
            }

            if (data.HasAzimuth) {
                // Direction follows the rib's IsReversed flag.
                WriteCell(WriteDouble(Azimuth(segment, rib.IsReversed)), "");
            }

            if (data.HasRibLayer) {
                WriteCell(RibLayer(rib.Layer), "");
            }

            if (data.HasRibItemDescription) {
                WriteCell(string.Empty, "");
            }
            
            if (data.HasRibCrossArea) {
                WriteCell(WriteDouble(CrossSectionArea(data, rib)), "");
            }

            if (data.HasRibQ) {
                WriteCell(WriteDouble(TgdQ(data, rib)), "");
            }
            
            _stringBuilder.Append(Environment.NewLine);
        }

        /// <summary>
        /// Places the item on its segment: plan position from ExtendSegment with RibSegmentOffset,
        /// elevation interpolated with RibSegmentRelativeOffset, so with end elevations 100 and 120
        /// and a relative offset of 0.25 it is 105.
        /// </summary>
        private void WriteRibItem(ExportStringDataGGIS data, IRibItem ribItem) {
            _token.ThrowIfCancellationRequested();
            var segment = ribItem.RibSegment;
            var fromLoc = segment.FromNode.Location;
            var toLoc = segment.ToNode.Location;
            var offset = ribItem.RibSegmentOffset;
            var middlePoint =
                fromLoc.ExtendSegment(toLoc, offset);
            var fromElev = segment.FromNode.Elevation;
            var toElev = segment.ToNode.Elevation;
            var middleElevation = fromElev + (toElev - fromElev) * ribItem.RibSegmentRelativeOffset;
            var ribNorthEast = IoC.Geolocation.NorthEast(middlePoint, middleElevation);

            if (data.HasGUID) {
                WriteCell(ribItem.Id.ToString(), "");
            }

            if (data.HasRibItemType) {
                WriteCell(ribItem.Template.DisplayName, "");
            }

            if (data.HasXCoordinate) {
                WriteCell(WriteCoord(data, ribNorthEast.X), "");
            }

            if (data.HasYCoordinate) {
                WriteCell(WriteCoord(data, ribNorthEast.Y), "");
            }

            if (data.HasZCoordinate) {
                WriteCell(WriteCoord(data, middleElevation), "");
            }

            if (data.HasAzimuth) {
                // Unlike airflow rows, the direction follows the item's own IsReversed flag.
                WriteCell(WriteDouble(Azimuth(segment, ribItem.IsReversed)), "");
            }

            if (data.HasRibLayer) {
                WriteCell(RibLayer(ribItem.Layer), "");
            }

            if (data.HasRibItemDescription) {
                WriteCell(ribItem.Description, "");
            }
            if (data.HasRibCrossArea) {
                // Area and Q come from the rib that owns the item.
                WriteCell(WriteDouble(CrossSectionArea(data, ribItem.Rib)), "");
            }
            
            if (data.HasRibQ) {
                WriteCell(WriteDouble(TgdQ(data, ribItem.Rib)), "");
            }
            
            _stringBuilder.Append(Environment.NewLine);
        }

        #endregion

        public override Task<string> GetCsvStringAsync(ExportStringDataGGIS data, CancellationToken token = default) {
            _separator = data.Separator;
            _stringBuilder = new StringBuilder();
            _token = token;
            // Read once, so either every rib gets airflow rows or none does.
            var isNeedDisplayAirflowMode = IoC.Scene.HasDisplayModeEnabled(DisplayAirflowDirectionsMode);
            
            var ribs = IoC.Scene.VisibleRibs().ToArray();
            
            WriteHeader(data);
            foreach (var rib in ribs) {
                if (isNeedDisplayAirflowMode) {
                    foreach (var segment in rib.Segments) {
                        WriteRibAirflow(data, segment);
                    }
                }

                foreach (var ribItem in rib.Items) {
                    WriteRibItem(data, ribItem);
                }
            }

            // Synchronous; the result is returned as a completed task.
            return Task.FromResult(_stringBuilder.ToString());
        }
    }
}
