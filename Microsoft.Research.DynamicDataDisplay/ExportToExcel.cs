/*
 * Adds a scatter chart to an Excel workbook that is already saved on disk, drawing one series per
 * plotted line from columns of a data sheet. The instance overloads take series names and column
 * letters from LineGraphInfo entries and axis captions from the plotter. They pass everything to
 * the static InsertChart, which opens the file with the Open XML SDK, links a new drawing to the
 * chart sheet and writes the chart part. BuildChartElements assembles the chart XML, with
 * ValueAxis and Title building its pieces. The chart sheet must already exist, because nothing is
 * added when it is missing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using C = DocumentFormat.OpenXml.Drawing.Charts;
using A = DocumentFormat.OpenXml.Drawing;
using Xdr = DocumentFormat.OpenXml.Drawing.Spreadsheet;
using S = DocumentFormat.OpenXml.Spreadsheet;

namespace Microsoft.Research.DynamicDataDisplay
{
	/// <summary>
	/// Вставляет в сохранённую книгу Excel точечную диаграмму по линиям графика, точки которых
	/// записаны на лист данных (строка 1 - название линии, строка 2 - оси, точки с 3-й строки).
	/// </summary>
	public class ExportToExcel
	{
		private const int FirstDataRow = 3;

		/// <summary> Лист с точками линий </summary>
		public string DataSheetName { get; set; }

		/// <summary> Лист, на который вставляется диаграмма </summary>
		public string ChartSheetName { get; } = IoC.LanguageIsEnglish ? "Chart" : "График";

		public Plotter Plotter { get; set; }

		/// <summary> Сглаживать линии диаграммы </summary>
		public bool SmoothLines { get; set; }

		/// <summary> Выводить имя листа заголовком диаграммы </summary>
		public bool AppendSheetNameOnChart { get; set; } = true;

		/// <summary> Линии и их столбцы на листе данных </summary>
		public List<LineGraphInfo> LineInfos { get; } = new List<LineGraphInfo>();

		/// <summary> Подпись горизонтальной оси графика; без переносов строк, если keepLineBreaks = false </summary>
		public static string HorizontalAxisName(Plotter plotter, bool keepLineBreaks = true) =>
			AxisName(plotter.Children.OfType<HorizontalAxisTitle>().FirstOrDefault(), keepLineBreaks);

		/// <summary> Подпись вертикальной оси графика; без переносов строк, если keepLineBreaks = false </summary>
		public static string VerticalAxisName(Plotter plotter, bool keepLineBreaks = true) =>
			AxisName(plotter.Children.OfType<VerticalAxisTitle>().FirstOrDefault(), keepLineBreaks);

		private static string AxisName(ContentControl title, bool keepLineBreaks)
		{
			// Uses the text of a TextBlock content first, then the content's string form, and an
			// empty string when the plotter has no title of that kind.
			var text = (title?.Content as TextBlock)?.Text ?? title?.Content?.ToString() ?? string.Empty;
			// Splitting on both characters leaves an empty piece inside every CRLF. Dropping empty
			// pieces keeps each break to one space, so "Time\r\n(s)" becomes "Time (s)".
			return keepLineBreaks ? text : string.Join(" ", text.Split('\r', '\n').Where(s => s.Length > 0));
		}

		/// <summary> Вставляет диаграмму по LineInfos на лист ChartSheetName </summary>
		public void InsertChart(string fileName) => InsertChart(fileName, Plotter, LineInfos, ChartSheetName);

		/// <summary> Вставляет диаграмму по линиям графика на лист chartSheetName уже сохранённой книги </summary>
		public void InsertChart(string fileName, Plotter plotter, List<LineGraphInfo> lineInfos, string chartSheetName)
		{
			// The series name is the line's brief description and may be null; it is written later
			// as an empty name.
			var series = lineInfos.Select(l => new ChartSeries
			{
				Name = l.Line.Description?.Brief,
				XColumnName = l.XColumnName,
				YColumnName = l.YColumnName,
				PointCount = l.PointCount
			}).ToList();
			// The sheet name becomes the chart title only when AppendSheetNameOnChart is set, and
			// null leaves the chart untitled. Axis captions are flattened to one line because
			// keepLineBreaks is false.
			InsertChart(fileName, chartSheetName, DataSheetName, AppendSheetNameOnChart ? chartSheetName : null,
				HorizontalAxisName(plotter, false), VerticalAxisName(plotter, false), series, SmoothLines);
		}

		/// <summary> Линия диаграммы: столбцы X и Y на листе данных </summary>
		internal class ChartSeries
		{
			public string Name { get; set; }
			public string XColumnName { get; set; }
			public string YColumnName { get; set; }
			public int PointCount { get; set; }
		}

		internal static void InsertChart(string fileName, string chartSheetName, string dataSheetName, string title,
			string xAxisName, string yAxisName, IList<ChartSeries> series, bool smooth)
		{
			// The file is opened for editing. Disposing the document at the end of the using block
			// writes the changed parts back to disk.
			using (var document = SpreadsheetDocument.Open(fileName, true))
			{
				// Sheets are matched by exact name. With no such sheet the method returns and the
				// file is left unchanged.
				var sheet = document.WorkbookPart.Workbook.Descendants<S.Sheet>().FirstOrDefault(s => s.Name == chartSheetName);
				if (sheet == null)
					return;
				// The sheet element's Id is the relationship id from the workbook part to its
				// worksheet part.
				var worksheetPart = (WorksheetPart)document.WorkbookPart.GetPartById(sheet.Id);
				var drawingsPart = worksheetPart.AddNewPart<DrawingsPart>();
				// The drawing element links the worksheet to the new drawing part through that
				// part's relationship id.
				var drawing = new S.Drawing { Id = worksheetPart.GetIdOfPart(drawingsPart) };
				// Схема листа требует, чтобы drawing стоял перед tableParts и extLst
				var next = worksheetPart.Worksheet.Elements<OpenXmlElement>()
					.FirstOrDefault(e => e is S.LegacyDrawing || e is S.TableParts || e is S.WorksheetExtensionList);
				// legacyDrawing also has to follow drawing, so the first of the three found marks
				// the insert point. If none exists, appending at the end keeps the order valid.
				if (next != null)
					next.InsertBeforeSelf(drawing);
				else
					worksheetPart.Worksheet.Append(drawing);
				worksheetPart.Worksheet.Save();

				var chartPart = drawingsPart.AddNewPart<ChartPart>();
				chartPart.ChartSpace = new C.ChartSpace(new C.Chart(BuildChartElements(dataSheetName, title, xAxisName, yAxisName, series, smooth)));
				chartPart.ChartSpace.Save();

				// Anchor markers count from zero, so the chart spans from the top-left corner of
				// B2 to the top-left corner of P31. The zero extents in the transform are
				// overridden by this two-cell anchor.
				drawingsPart.WorksheetDrawing = new Xdr.WorksheetDrawing(new Xdr.TwoCellAnchor(
					new Xdr.FromMarker(new Xdr.ColumnId("1"), new Xdr.ColumnOffset("0"), new Xdr.RowId("1"), new Xdr.RowOffset("0")),
					new Xdr.ToMarker(new Xdr.ColumnId("15"), new Xdr.ColumnOffset("0"), new Xdr.RowId("30"), new Xdr.RowOffset("0")),
					new Xdr.GraphicFrame(
						new Xdr.NonVisualGraphicFrameProperties(new Xdr.NonVisualDrawingProperties { Id = 2U, Name = "Chart 1" },
							new Xdr.NonVisualGraphicFrameDrawingProperties()),
						new Xdr.Transform(new A.Offset { X = 0L, Y = 0L }, new A.Extents { Cx = 0L, Cy = 0L }),
						new A.Graphic(new A.GraphicData(new C.ChartReference { Id = drawingsPart.GetIdOfPart(chartPart) })
						{
							// This URI marks the graphic data as holding a chart reference, which
							// points at the chart part through its relationship id.
							Uri = "http://schemas.openxmlformats.org/drawingml/2006/chart"
						})) { Macro = string.Empty },
					new Xdr.ClientData()));
				drawingsPart.WorksheetDrawing.Save();
			}
		}

		private static OpenXmlElement[] BuildChartElements(string dataSheetName, string title, string xAxisName,
			string yAxisName, IList<ChartSeries> series, bool smooth)
		{
			const uint xAxisId = 1, yAxisId = 2;
			// The smooth style draws curves through the points and the line style draws straight
			// segments. Markers are switched off per series below, so only lines show.
			var scatterChart = new C.ScatterChart(new C.ScatterStyle { Val = smooth ? C.ScatterStyleValues.SmoothMarker : C.ScatterStyleValues.LineMarker },
				new C.VaryColors { Val = false });
			// Index and order follow list position, so the legend lists series in the order they
			// were given.
			for (var i = 0; i < series.Count; i++)
			{
				var line = series[i];
				// A line of 50 points in columns B and C covers rows 3 to 52. That gives the X
				// formula 'Data'!$B$3:$B$52 for a sheet named Data.
				var lastRow = FirstDataRow + line.PointCount - 1;
				scatterChart.Append(new C.ScatterChartSeries(
					new C.Index { Val = (uint)i },
					new C.Order { Val = (uint)i },
					new C.SeriesText(new C.NumericValue(line.Name ?? string.Empty)),
					new C.Marker(new C.Symbol { Val = C.MarkerStyleValues.None }),
					new C.XValues(new C.NumberReference(new C.Formula($"'{dataSheetName}'!${line.XColumnName}${FirstDataRow}:${line.XColumnName}${lastRow}"))),
					new C.YValues(new C.NumberReference(new C.Formula($"'{dataSheetName}'!${line.YColumnName}${FirstDataRow}:${line.YColumnName}${lastRow}"))),
					new C.Smooth { Val = smooth }));
			}
			// The chart lists both axis ids, and each ValueAxis names the other as its crossing
			// axis. These ids must match for the axes to attach to the series.
			scatterChart.Append(new C.AxisId { Val = xAxisId }, new C.AxisId { Val = yAxisId });

			var elements = new List<OpenXmlElement>();
			if (title != null)
				elements.Add(Title(title));
			// The automatic title is marked deleted exactly when no title element is written
			// above.
			elements.Add(new C.AutoTitleDeleted { Val = title == null });
			elements.Add(new C.PlotArea(new C.Layout(), scatterChart,
				ValueAxis(xAxisId, yAxisId, C.AxisPositionValues.Bottom, xAxisName),
				ValueAxis(yAxisId, xAxisId, C.AxisPositionValues.Left, yAxisName)));
			elements.Add(new C.Legend(new C.LegendPosition { Val = C.LegendPositionValues.Bottom }, new C.Overlay { Val = false }));
			elements.Add(new C.PlotVisibleOnly { Val = true });
			return elements.ToArray();
		}

		/// <summary>
		/// Both axes are value axes because a scatter chart plots numbers on X and Y. Low tick
		/// label placement keeps the labels at the edge of the plot even when the crossing axis
		/// passes through zero inside it.
		/// </summary>
		private static C.ValueAxis ValueAxis(uint id, uint crossId, C.AxisPositionValues position, string name) =>
			new C.ValueAxis(new C.AxisId { Val = id },
				new C.Scaling(new C.Orientation { Val = C.OrientationValues.MinMax }),
				new C.Delete { Val = false },
				new C.AxisPosition { Val = position },
				new C.MajorGridlines(),
				Title(name),
				new C.NumberingFormat { FormatCode = "General", SourceLinked = true },
				new C.TickLabelPosition { Val = C.TickLabelPositionValues.Low },
				new C.CrossingAxis { Val = crossId },
				new C.Crosses { Val = C.CrossesValues.AutoZero },
				new C.CrossBetween { Val = C.CrossBetweenValues.MidpointCategory });

		/// <summary>
		/// Null text gives an empty caption. The run is tagged ru-RU whatever the interface
		/// language is.
		/// </summary>
		private static C.Title Title(string text) =>
			new C.Title(new C.ChartText(new C.RichText(new A.BodyProperties(), new A.ListStyle(),
				new A.Paragraph(new A.Run(new A.RunProperties { Language = "ru-RU" }, new A.Text(text ?? string.Empty))))),
				new C.Overlay { Val = false });
	}
}
