/*
 * Writes the visible ribs in Ventsim CSV form with one row per segment, so a rib with three
 * segments produces three rows. After the header, each row writes the enabled columns in a fixed
 * order, each value followed by the separator. Rib, node, jumper and traction-source columns are
 * appended by the helper methods. The string is built synchronously and returned as an already
 * completed task.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.CadIntegration
{
	/// <summary>
	/// CSV export задачи для Ventsim.
	/// </summary>
	/// <seealso cref="BRASAREX.CadIntegration.CsvExportService{ExportCsvDataVentsim}" />
	public sealed class VentsimCsvExportService : CsvExportService<ExportCsvDataVentsim>
	{
		/// <summary>
		/// Creates a CSV string from data.
		/// </summary>
		/// <param name="data">Export data.</param>
		/// <param name="token">Cancellation token.</param>
		public override Task<string> GetCsvStringAsync(ExportCsvDataVentsim data, CancellationToken token = new CancellationToken())
		{
			var ribs = IoC.Scene.VisibleRibs().ToArray();
			var separator = data.Separator;
			var resultBuilder = new StringBuilder();
			WriteColumnNames(resultBuilder, data, separator, false);

			// enclose each rib into csv row
			foreach (var rib in ribs)
			{
				foreach (var ribSegment in rib.Segments)
				{
					// Cancellation is checked once per segment and surfaces as an
					// OperationCanceledException.
					token.ThrowIfCancellationRequested();

					// RibId
					if (data.HasRibId)
					{
						// A new Guid is generated per row, so segments of one rib get different
						// ids and the ids change on every export.
						resultBuilder.Append(Guid.NewGuid());
						resultBuilder.Append(separator);
					}

					// X and Y come from the north-east conversion of the segment's start node. Z
					// below is taken directly from its elevation.
					var startNode = IoC.Geolocation.NorthEast(ribSegment.FromNode.Location, ribSegment.FromNode.Elevation);
					// StartX
					if (data.HasStartXCoordinate)
					{
						var val = startNode.X;
						// The coordinate unit is applied to X, Y and Z alike. Values are then
						// rounded to 8 decimals before formatting.
						val = data.CoordinatesUnit.DisplayValue(val);
						var s = ExportSchemaToCsvTask.GetWritableDouble(Math.Round(val, 8));
						resultBuilder.Append(s);
						resultBuilder.Append(separator);
					}

					// StartY
					if (data.HasStartYCoordinate)
					{
						var val = startNode.Y;
						val = data.CoordinatesUnit.DisplayValue(val);
						var s = ExportSchemaToCsvTask.GetWritableDouble(Math.Round(val, 8));
						resultBuilder.Append(s);
						resultBuilder.Append(separator);
					}

					// StartZ
					if (data.HasStartZCoordinate)
					{
						var val = ribSegment.FromNode.Elevation;
						val = data.CoordinatesUnit.DisplayValue(val);
						var s = ExportSchemaToCsvTask.GetWritableDouble(Math.Round(val, 8));
						resultBuilder.Append(s);
						resultBuilder.Append(separator);
					}

					// The second coordinate set describes the segment's end node and is handled
					// the same way as the start.
					var endNode = IoC.Geolocation.NorthEast(ribSegment.ToNode.Location, ribSegment.ToNode.Elevation);
					// StartX2
					if (data.HasStartX2Coordinate)
					{
						var val = endNode.X;
						val = data.CoordinatesUnit.DisplayValue(val);
						var s = ExportSchemaToCsvTask.GetWritableDouble(Math.Round(val, 8));
						resultBuilder.Append(s);
						resultBuilder.Append(separator);
					}

					// StartY2
					if (data.HasStartY2Coordinate)
					{
						var val = endNode.Y;
						val = data.CoordinatesUnit.DisplayValue(val);
						var s = ExportSchemaToCsvTask.GetWritableDouble(Math.Round(val, 8));
						resultBuilder.Append(s);
						resultBuilder.Append(separator);
					}

					// StartZ2
					if (data.HasStartZ2Coordinate)
					{
						var val = ribSegment.ToNode.Elevation;
						val = data.CoordinatesUnit.DisplayValue(val);
						var s = ExportSchemaToCsvTask.GetWritableDouble(Math.Round(val, 8));
						resultBuilder.Append(s);
						resultBuilder.Append(separator);
					}

					// write rib and rib node properties
					WriteRibComponentsCsvString(resultBuilder, data, rib, ribSegment, separator);

					// write jumpers and traction values
					WriteJumpersAndTractionSources(resultBuilder, data, rib, ribSegment, separator);

					// Each row ends with a newline.
					if (resultBuilder.Length > 0)
					{
						resultBuilder.Append(Environment.NewLine);
					}
				}
			}

			return Task.FromResult(resultBuilder.ToString());
		}
    }
}
