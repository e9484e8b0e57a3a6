/*
 * Builds one extra series for an existing scatter chart that plots a single duty point taken from
 * a data sheet. InsertDutyPoint wires every part of the series to cell formulas keyed off the
 * shared field _dutyPointRowIndex. The series name comes from column A two rows above that row,
 * and X and Y come from columns A and B of that row, so the field must point at the duty point's
 * row before the call. ConfigureDutyPointLabels supplies the series' data labels, built from
 * CreateDutyPointLabel and ConfigureDutyPointText.
 */
using System;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace BRASAREX.AirflowCalculation
{
    internal partial class FanExportTask
    {
        /// <summary>
        /// globalIndex becomes both the series index and its plot order, so the caller should pass
        /// a value not used by another series in the same chart.
        /// </summary>
        private void InsertDutyPoint(string dataSheetName, DocumentFormat.OpenXml.Drawing.Charts.ScatterChart scatterChart, int globalIndex)
        {
            var series = new DocumentFormat.OpenXml.Drawing.Charts.ScatterChartSeries();

            var index = new DocumentFormat.OpenXml.Drawing.Charts.Index{Val = (uint) globalIndex};
            var order = new DocumentFormat.OpenXml.Drawing.Charts.Order{Val = (uint) globalIndex};

            var seriesText = new DocumentFormat.OpenXml.Drawing.Charts.SeriesText();
            var stringReference = new DocumentFormat.OpenXml.Drawing.Charts.StringReference();
            // Quoting the sheet name keeps the reference valid when the name contains spaces. For
            // example, sheet "Data" with _dutyPointRowIndex 10 gives 'Data'!$A$8.
            var text = new DocumentFormat.OpenXml.Drawing.Charts.Formula
                {Text = string.Format("'{0}'!$A${1}", dataSheetName, _dutyPointRowIndex - 2)};

            stringReference.Append(text);
            seriesText.Append(stringReference);

            var chartShapeProperties = new DocumentFormat.OpenXml.Drawing.Charts.ChartShapeProperties();

            // Widths are in EMUs (12700 per point), so 22225 is a 1.75 pt line with rounded caps
            // and joins.
            var outline = new DocumentFormat.OpenXml.Drawing.Outline
            {
                Width = 22225,
                CapType = LineCapValues.Round
            };
            var solidFill = new SolidFill();

            var rgbColorModelHex = new RgbColorModelHex {Val = "4B7DAF"};
            solidFill.Append(rgbColorModelHex);
            var round = new Round();

            outline.Append(solidFill);
            outline.Append(round);
            var effectList = new EffectList();

            chartShapeProperties.Append(outline);
            chartShapeProperties.Append(effectList);

            var marker = new DocumentFormat.OpenXml.Drawing.Charts.Marker();
            // The marker is a size-10 dash filled with the theme background colour and outlined in
            // Accent1 at 15875 EMUs (1.25 pt).
            var symbol = new DocumentFormat.OpenXml.Drawing.Charts.Symbol {Val = DocumentFormat.OpenXml.Drawing.Charts.MarkerStyleValues.Dash};
            var size = new DocumentFormat.OpenXml.Drawing.Charts.Size {Val = 10};

            var chartShapeProperties1 = new DocumentFormat.OpenXml.Drawing.Charts.ChartShapeProperties();

            var solidFill1 = new SolidFill();
            var schemeColor = new SchemeColor {Val = SchemeColorValues.Background1};

            solidFill1.Append(schemeColor);

            var outline1 = new DocumentFormat.OpenXml.Drawing.Outline {Width = 15875};

            var solidFill2 = new SolidFill();
            var schemeColor1 = new SchemeColor {Val = SchemeColorValues.Accent1};

            solidFill2.Append(schemeColor1);
            var round1 = new Round();

            outline1.Append(solidFill2);
            outline1.Append(round1);
            var effectList1 = new EffectList();

            chartShapeProperties1.Append(solidFill1);
            chartShapeProperties1.Append(outline1);
            chartShapeProperties1.Append(effectList1);

            marker.Append(symbol);
            marker.Append(size);
            marker.Append(chartShapeProperties1);

            // The returned DataLabels is placed into the series between the marker and the X
            // values.
            var points = ConfigureDutyPointLabels();

            var xValues = new DocumentFormat.OpenXml.Drawing.Charts.XValues();
            var xRef = new DocumentFormat.OpenXml.Drawing.Charts.NumberReference();
            // X reads column A of the duty point row. For example, sheet "Data" and row 10 give
            // 'Data'!$A$10.
            var xFormula = new DocumentFormat.OpenXml.Drawing.Charts.Formula
                {Text = string.Format("'{0}'!$A${1}", dataSheetName, _dutyPointRowIndex)};

            xRef.Append(xFormula);
            // The cache declares exactly one point, matching the single-cell reference, with
            // "General" number formatting.
            var xCache = new DocumentFormat.OpenXml.Drawing.Charts.NumberingCache
            {
                FormatCode = new DocumentFormat.OpenXml.Drawing.Charts.FormatCode("General"),
                PointCount = new DocumentFormat.OpenXml.Drawing.Charts.PointCount {Val = 1U}
            };
                     

            xRef.Append(xCache);
            xValues.Append(xRef);

            var yValues = new DocumentFormat.OpenXml.Drawing.Charts.YValues();
            var yRef = new DocumentFormat.OpenXml.Drawing.Charts.NumberReference();
            // Y reads column B of the same row as X, so the two cells form one (x, y) pair.
            var yFormula = new DocumentFormat.OpenXml.Drawing.Charts.Formula
                {Text = string.Format("'{0}'!$B${1}", dataSheetName, _dutyPointRowIndex)};

            yRef.Append(yFormula);
            var yCache = new DocumentFormat.OpenXml.Drawing.Charts.NumberingCache
            {
                FormatCode = new DocumentFormat.OpenXml.Drawing.Charts.FormatCode("General"),
                PointCount = new DocumentFormat.OpenXml.Drawing.Charts.PointCount {Val = 1U}
            };
                        

            yRef.Append(yCache);
            yValues.Append(yRef);

            var smooth = new DocumentFormat.OpenXml.Drawing.Charts.Smooth {Val = true};

            // The schema fixes the child order of a scatter series: index, order, text, shape
            // properties, marker, labels, X values, Y values, then smooth. Appending in any other
            // order produces a chart part that Excel can reject.
            series.Append(index);
            series.Append(order);
            series.Append(seriesText);
            series.Append(chartShapeProperties);
            series.Append(marker);
            series.Append(points);
            series.Append(xValues);
            series.Append(yValues);
            series.Append(smooth);

            scatterChart.Append(series);
        }

        /// <summary>
        /// Builds labels that sit above the point, show the category name and the value, and have a
        /// background-coloured box with no border. In a scatter chart the category name is the X
        /// value and the value is Y.
        /// </summary>
        private DocumentFormat.OpenXml.Drawing.Charts.DataLabels ConfigureDutyPointLabels()
        {
            var dataLabel = CreateDutyPointLabel();

            var chartShapeProperties = new DocumentFormat.OpenXml.Drawing.Charts.ChartShapeProperties();

            var solidFill = new SolidFill();
            var schemeColor = new SchemeColor {Val = SchemeColorValues.Background1};

            solidFill.Append(schemeColor);

            // An outline holding NoFill removes the label box border while keeping the solid
            // background fill.
            var outline = new DocumentFormat.OpenXml.Drawing.Outline();
            var noFill = new NoFill();

            outline.Append(noFill);

            var effectList = new EffectList();

            chartShapeProperties.Append(solidFill);
            chartShapeProperties.Append(outline);
            chartShapeProperties.Append(effectList);

            var textProperties = ConfigureDutyPointText();

            var dataLabels = new DocumentFormat.OpenXml.Drawing.Charts.DataLabels();
            var dataLabelPosition = new DocumentFormat.OpenXml.Drawing.Charts.DataLabelPosition
                {Val = DocumentFormat.OpenXml.Drawing.Charts.DataLabelPositionValues.Top};
            var showLegendKey = new DocumentFormat.OpenXml.Drawing.Charts.ShowLegendKey {Val = false};
            var showValue = new DocumentFormat.OpenXml.Drawing.Charts.ShowValue {Val = true};
            var showCategoryName = new DocumentFormat.OpenXml.Drawing.Charts.ShowCategoryName {Val = true};
            var showSeriesName = new DocumentFormat.OpenXml.Drawing.Charts.ShowSeriesName {Val = false};
            var showPercent = new DocumentFormat.OpenXml.Drawing.Charts.ShowPercent {Val = false};
            var showBubbleSize = new DocumentFormat.OpenXml.Drawing.Charts.ShowBubbleSize {Val = false};
            // The newline separator puts the X and Y parts of the label on separate lines instead
            // of one comma-joined line.
            var separator = new DocumentFormat.OpenXml.Drawing.Charts.Separator {Text = "\n"};
            var showLeaderLines = new DocumentFormat.OpenXml.Drawing.Charts.ShowLeaderLines {Val = false};

            // The schema fixes this order too: the individual label comes first, then shape and
            // text properties, position, the show flags, the separator and leader lines.
            dataLabels.Append(dataLabel);
            dataLabels.Append(chartShapeProperties);
            dataLabels.Append(textProperties);
            dataLabels.Append(dataLabelPosition);
            dataLabels.Append(showLegendKey);
            dataLabels.Append(showValue);
            dataLabels.Append(showCategoryName);
            dataLabels.Append(showSeriesName);
            dataLabels.Append(showPercent);
            dataLabels.Append(showBubbleSize);
            dataLabels.Append(separator);
            dataLabels.Append(showLeaderLines);
            return dataLabels;
        }
    }
}
