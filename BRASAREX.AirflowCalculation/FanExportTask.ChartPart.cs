/*
 * Builds one chart part for a drawing: a smooth scatter chart titled with the fan template name,
 * holding efficiency series, pressure series and a duty point, all bound by formula to a data
 * sheet. InsertChart drives the process and calls the helpers in the element order the chart
 * schema expects, so reordering the calls can produce an invalid chart. The fields Fan and
 * _currentVentModeId are shared by the title and by the pressure-line highlighting. A single
 * running index gives every series a distinct index and order.
 */
using System;
using System.Collections.Generic;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Drawing.Charts;
using Index = DocumentFormat.OpenXml.Drawing.Charts.Index;
using ShapeProperties = DocumentFormat.OpenXml.Drawing.Charts.ShapeProperties;
using Chart = DocumentFormat.OpenXml.Drawing.Charts.Chart;
using DocumentFormat.OpenXml.Packaging;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Создает excel файл с графиками по выбранным вентиляторам
    /// </summary>
    internal partial class FanExportTask
    {
        /// <summary>
        /// Each efficiency line is added twice, first with the flag true and then with it false,
        /// followed by the pressure lines and the duty point. For example, 2 efficiency lines and 3
        /// pressure lines produce indices 0–1, 2–3 and 4–6, and the duty point gets 7.
        /// </summary>
        private void InsertChart(DrawingsPart drawingsPart, string dataSheetName, List<FanPressureLineInfo> pressureLines, List<FanEfficiencyLineInfo> efficiencyLine)
        {
            // The relationship id is fixed, so this drawing holds a single chart under that id.
            var chartPart = drawingsPart.AddNewPart<ChartPart>("rId1");
            chartPart.ChartSpace = new ChartSpace();
            var chart = chartPart.ChartSpace.AppendChild(new Chart());

            // The title must come before the plot area, because the chart schema places the title
            // element first.
            InsertChartTitle(chart);

            var plotArea = chart.AppendChild(new PlotArea());
            ConfigurePlotAreaLayout(plotArea);

            var scatterChart = plotArea.AppendChild(new ScatterChart());

            scatterChart.Append(new ScatterStyle
            {
                Val = ScatterStyleValues.Smooth
            });

            // Counts series across every loop so that Index and Order stay unique within the
            // chart.
            var globalIndex = 0;
            
            foreach (var lineInfo in efficiencyLine)
            {
                InsertEfficiencyLines(dataSheetName, lineInfo, globalIndex++, scatterChart, true);
            }

            foreach (var lineInfo in efficiencyLine)
            {
                InsertEfficiencyLines(dataSheetName, lineInfo, globalIndex++, scatterChart, false);
            }

            foreach (var line in pressureLines)
            {
                InsertPressureLines(dataSheetName, line, globalIndex++, scatterChart);
            }
            
            // This is the last use of globalIndex, so it is passed without incrementing.
            InsertDutyPoint(dataSheetName, scatterChart, globalIndex);

            ConfigureDataLabels(scatterChart);

            // The scatter chart links to its axes only through these ids, so the axes added below
            // must declare the same two values.
            scatterChart.Append(new AxisId { Val = 308827664 });
            scatterChart.Append(new AxisId { Val = 308828056 });

            InsertHorizontalAxis(plotArea);
            InsertVerticalAxis(plotArea);
            ConfigurePlotAreaShape(plotArea);

            // These three elements follow the plot area in the schema's sequence, so they are
            // appended after it is complete.
            chart.Append(new PlotVisibleOnly { Val = true });
            chart.Append(new DisplayBlanksAs { Val = DisplayBlanksAsValues.Gap });
            chart.Append(new ShowDataLabelsOverMaximum { Val = false });

            // The shape, font and print settings are appended after the chart in that order,
            // matching the chart space sequence.
            ConfigureChartShape(chartPart.ChartSpace);

            ConfigureFont(chartPart.ChartSpace);

            ConfigurePrintSettings(chartPart.ChartSpace);

            chartPart.ChartSpace.Save();
        }

        /// <summary>
        /// Places the inner plot rectangle by fractions of the chart area rather than leaving it to
        /// automatic layout. Its right edge lands at 0.1194 + 0.8434 ≈ 0.963 and its bottom at
        /// 0.0857 + 0.7916 ≈ 0.877, which leaves space on the left and bottom for axis labels.
        /// </summary>
        private void ConfigurePlotAreaLayout(PlotArea plotArea)
        {
            var manualLayout = new ManualLayout();
            manualLayout.Append(new LayoutTarget { Val = LayoutTargetValues.Inner });
            manualLayout.Append(new LeftMode { Val = LayoutModeValues.Edge });
            manualLayout.Append(new TopMode { Val = LayoutModeValues.Edge });
            manualLayout.Append(new Left { Val = 0.1193770049577136300 });
            manualLayout.Append(new Top { Val = 0.085696443117024173 });
            manualLayout.Append(new Width { Val = 0.8434239209682125200 });
            manualLayout.Append(new Height { Val = 0.7916067587042336000 });
            
            var layout = new Layout();
            layout.Append(manualLayout);

            plotArea.Append(layout);
        }
        /// <summary>
        /// Adds a rich-text title whose only run is the name of the fan template for the current
        /// vent mode. Overlay false keeps the title outside the plot area instead of drawing it on
        /// top.
        /// </summary>
        private void InsertChartTitle(Chart chart)
        {
            var title = new Title();

            var chartText = new ChartText();
            var richText = new RichText();

            var bodyProperties = new BodyProperties();
            var listStyle = new ListStyle();

            var paragraph = new Paragraph();
            var paragraphProperties = new ParagraphProperties();
            var defaultRunProperties = new DefaultRunProperties();

            paragraphProperties.Append(defaultRunProperties);

            var run = new Run();
            var runProperties = new RunProperties();
            var text = new Text
            {
                Text = FanProperties.FanTemplate(Fan, _currentVentModeId).Name
            };

            run.Append(runProperties);
            run.Append(text);

            paragraph.Append(paragraphProperties);
            paragraph.Append(run);

            richText.Append(bodyProperties);
            richText.Append(listStyle);
            richText.Append(paragraph);

            chartText.Append(richText);

            title.Append(chartText);
            title.Append(new Layout());
            title.Append(new Overlay { Val = false });

            chart.Append(title);
        }
        /// <summary>
        /// Page margins are in inches, giving 0.7 on the sides and 0.75 at the top and bottom, with
        /// 0.3 for the header and footer. The header, footer and page setup are left empty.
        /// </summary>
        private void ConfigurePrintSettings(ChartSpace chartSpace)
        {
            var printSettings = new PrintSettings();

            var headerFooter = new HeaderFooter();

            var pageMargins = new PageMargins
            {
                Left = 0.7,
                Right = 0.7,
                Top = 0.75,
                Bottom = 0.75,
                Header = 0.3,
                Footer = 0.3
            };

            var pageSetup = new PageSetup();

            printSettings.Append(headerFooter);
            printSettings.Append(pageMargins);
            printSettings.Append(pageSetup);

            chartSpace.Append(printSettings);
        }

        /// <summary>
        /// Sets chart-wide text properties with empty default run properties, so chart text keeps
        /// the application's default font settings.
        /// </summary>
        private static void ConfigureFont(ChartSpace chartSpace)
        {
            var textProperties = new TextProperties();

            var bodyProperties = new BodyProperties();
            var listStyle = new ListStyle();

            var paragraph = new Paragraph();
            var paragraphProperties = new ParagraphProperties();
            var defaultRunProperties = new DefaultRunProperties();

            paragraphProperties.Append(defaultRunProperties);

            var endParagraphRunProperties = new EndParagraphRunProperties();

            paragraph.Append(paragraphProperties);
            paragraph.Append(endParagraphRunProperties);

            textProperties.Append(bodyProperties);
            textProperties.Append(listStyle);
            textProperties.Append(paragraph);

            chartSpace.Append(textProperties);
        }

        /// <summary>
        /// Fills the chart background with the theme's Light1 colour. The outline is 9525 EMU (0.75
        /// pt at 12700 EMU per point) but has no fill, so no border is drawn.
        /// </summary>
        private static void ConfigureChartShape(ChartSpace chartSpace)
        {
            var shapeProperties = new ShapeProperties();

            var solidFill = new SolidFill();
            var schemeColor = new SchemeColor
            {
                Val = SchemeColorValues.Light1
            };

            solidFill.Append(schemeColor);

            var outline = new Outline
            {
                Width = 9525,
                CapType = LineCapValues.Flat,
                CompoundLineType = CompoundLineValues.Single,
                Alignment = PenAlignmentValues.Center
            };

            var noFill = new NoFill();
            var round = new Round();

            outline.Append(noFill);
            outline.Append(round);

            var effectList = new EffectList();

            shapeProperties.Append(solidFill);
            shapeProperties.Append(outline);
            shapeProperties.Append(effectList);

            chartSpace.Append(shapeProperties);
        }

        /// <summary>
        /// Adds one pressure curve as a smoothed scatter series whose name and X/Y values are sheet
        /// formulas. Its children are appended in schema order: index, order, text, shape, marker,
        /// labels, X, Y, smooth.
        /// </summary>
        private void InsertPressureLines(string dataSheetName, FanPressureLineInfo line, int globalIndex, ScatterChart scatterChart)
        {
            var scatterChartSeries = new ScatterChartSeries();

            var index = new Index
            {
                Val = (uint)globalIndex
            };

            var order = new Order
            {
                Val = (uint)globalIndex
            };

            var seriesText = new SeriesText();
            var stringReference = new StringReference();

            // The series name is taken from row 2 of the line's column. For a sheet named "Data"
            // and column C, this gives 'Data'!$C$2, and the quotes allow sheet names that contain
            // spaces.
            var formula = new Formula
            {
                Text = $"'{dataSheetName}'!${line.QColumn}$2"
            };

            stringReference.Append(formula);
            seriesText.Append(stringReference);

            var chartShapeProperties = new ChartShapeProperties();
            // 22225 EMU equals 1.75 pt, which draws the pressure curves thicker than the chart
            // border.
            var outline = new Outline
            {
                Width = 22225,
                CapType = LineCapValues.Round,
            };

            var solidFill = new SolidFill();
            // The curve whose id matches the fan's curve for the current vent mode is drawn in a
            // blue tone and every other curve in grey. The same flag also controls the data labels
            // created below.
            var isSelected = FanProperties.FanCurveId(Fan, _currentVentModeId) == line.Curve.Id;

            var rgbColorModelHex = new RgbColorModelHex
            {
                Val = isSelected ? "4B7DAF" : "646464"
            };

            solidFill.Append(rgbColorModelHex);
            var round = new Round();

            outline.Append(solidFill);
            outline.Append(round);

            var effectList = new EffectList();

            chartShapeProperties.Append(outline);
            chartShapeProperties.Append(effectList);

            var marker = new Marker();
            var symbol = new Symbol
            {
                Val = MarkerStyleValues.Picture
            };

            marker.Append(symbol);

            var pressureDataLabels = InsertPressureDataLabels(isSelected);

            var xValues = InsertPressureXValues(dataSheetName, line);
            var yValues = InsertPressureYValues(dataSheetName, line);

            var smooth = new Smooth
            {
                Val = true
            };

            scatterChartSeries.Append(index);
            scatterChartSeries.Append(order);
            scatterChartSeries.Append(seriesText);
            scatterChartSeries.Append(chartShapeProperties);
            scatterChartSeries.Append(marker);
            scatterChartSeries.Append(pressureDataLabels);
            scatterChartSeries.Append(xValues);
            scatterChartSeries.Append(yValues);
            scatterChartSeries.Append(smooth);

            scatterChart.Append(scatterChartSeries);
        }
    }
}
