/*
 * Builds pieces of a DrawingML scatter chart for a fan export: a data-label set for a pressure
 * line, X and Y number references to rows 4 to 13 of a data sheet, and complete dashed
 * efficiency-line series. The pressure helpers return detached elements that a caller assembles
 * into a series. InsertEfficiencyLines instead appends a finished series straight into the scatter
 * chart it is given. Elements are appended in the child order the chart schema prescribes, so
 * reordering the appends yields markup that does not validate. Cell references quote the sheet
 * name and use absolute column and row markers.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Drawing.Charts;
using Index = DocumentFormat.OpenXml.Drawing.Charts.Index;
using ShapeProperties = DocumentFormat.OpenXml.Drawing.Charts.ShapeProperties;
using System;
using A = DocumentFormat.OpenXml.Drawing;

namespace BRASAREX.AirflowCalculation
{
    internal partial class FanExportTask
    {
        /// <summary>
        /// Returns a label set that names the series beside only one point. The single per-point
        /// label at index 9 shows the series name below that point, and the group-level flags after
        /// it switch every other label off. With ten points in rows 4 to 13, index 9 is the last
        /// one. isCurrentCurve only chooses the label text colour: 4B7DAF when true, 646464
        /// otherwise.
        /// </summary>
        private DataLabels InsertPressureDataLabels(bool isCurrentCurve)
        {
            #region Свойства и внешний вид подписи значений X и Y для линии давления
            //   <c:dLbls>
            DataLabels pressureDataLabels = new DataLabels();
            // Per-point label whose children must be added as idx, layout, txPr, position and then
            // the show flags, which is the order of the appends below.
            DataLabel dataLabel = new DataLabel();

            //    <c:idx val="9" />
            Index index = new Index() { Val = 9U };

            //    <c:layout />
            Layout layout = new Layout();

            //    <c:dLblPos val="b" />
            DataLabelPosition dataLabelPosition = new DataLabelPosition() { Val = DataLabelPositionValues.Bottom };

            //    <c:showLegendKey val="0" />
            ShowLegendKey showLegendKey = new ShowLegendKey() { Val = false };

            //    <c:showVal val="0" />
            ShowValue showValue = new ShowValue() { Val = false };

            //    <c:showCatName val="0" />
            ShowCategoryName showCategoryName = new ShowCategoryName() { Val = false };

            //    <c:showSerName val="1" />
            ShowSeriesName showSeriesName = new ShowSeriesName() { Val = true };

            //    <c:showPercent val="0" />
            ShowPercent showPercent = new ShowPercent() { Val = false };

            //    <c:showBubbleSize val="0" />
            ShowBubbleSize showBubbleSize = new ShowBubbleSize() { Val = false };

            dataLabel.Append(index);
            dataLabel.Append(layout);

            // Text properties must hold bodyPr, lstStyle and the paragraph in that order. Insets
            // are in EMU at 12700 per point, so 38100 gives 3 pt left and right and 19050 gives
            // 1.5 pt top and bottom.
            TextProperties dataLabelTextProperties = new TextProperties();

            //          <a:bodyPr wrap="square" lIns="38100" tIns="19050" rIns="38100" bIns="19050" anchor="ctr">
            A.BodyProperties bodyPropertiesDataLabel = new A.BodyProperties()
            {
                Wrap = TextWrappingValues.Square,
                LeftInset = 38100,
                TopInset = 19050,
                RightInset = 38100,
                BottomInset = 19050,
                Anchor = TextAnchoringTypeValues.Center
            };

            //            <a:spAutoFit />
            bodyPropertiesDataLabel.Append(new A.ShapeAutoFit());

            //          <a:p>
            A.Paragraph dataLabelParagraph = new A.Paragraph();

            //            <a:pPr>
            A.ParagraphProperties dataLabelParagraphProperties = new A.ParagraphProperties();

            //              <a:defRPr>
            A.DefaultRunProperties dataLabelDefaultRunProperties = new A.DefaultRunProperties();

            //                <a:solidFill>
            A.SolidFill dataLabelValueSolidFill = new A.SolidFill();

            //                  <a:srgbClr val="4B7DAF" />
            A.RgbColorModelHex labelSolidFillRgbColorModelHex = new A.RgbColorModelHex() { Val = isCurrentCurve ? "4B7DAF" : "646464" };

            dataLabelValueSolidFill.Append(labelSolidFillRgbColorModelHex);

            //                </a:solidFill>
            dataLabelDefaultRunProperties.Append(dataLabelValueSolidFill);

            //              </a:defRPr>
            dataLabelParagraphProperties.Append(dataLabelDefaultRunProperties);

            //            </a:pPr>
            dataLabelParagraph.Append(dataLabelParagraphProperties);

            //          </a:p>
            dataLabelTextProperties.Append(bodyPropertiesDataLabel);

            //          <a:lstStyle />
            dataLabelTextProperties.Append(new A.ListStyle());

            dataLabelTextProperties.Append(dataLabelParagraph);

            dataLabel.Append(dataLabelTextProperties);

            // Position and show flags must follow txPr; for this point only the series name is
            // switched on.
            dataLabel.Append(dataLabelPosition);
            dataLabel.Append(showLegendKey);
            dataLabel.Append(showValue);
            dataLabel.Append(showCategoryName);
            dataLabel.Append(showSeriesName);
            dataLabel.Append(showPercent);
            dataLabel.Append(showBubbleSize);

            // Group shape properties give the labels no background and no border. They are
            // appended after the dLbl element because the schema puts per-point labels first.
            ChartShapeProperties dataLabelChartShapeProperties = new ChartShapeProperties();

            NoFill labelNoFill = new NoFill();

            //            <a:ln>
            Outline dataLabelOutline = new Outline();

            //              <a:noFill />
            NoFill labelOutlineNoFill = new NoFill();

            dataLabelOutline.Append(labelOutlineNoFill);

            //            </a:ln>
            EffectList dataLabelEffectList = new EffectList();

            dataLabelChartShapeProperties.Append(labelNoFill);
            dataLabelChartShapeProperties.Append(dataLabelOutline);
            dataLabelChartShapeProperties.Append(dataLabelEffectList);

            // These group-level flags are all false, so every point other than index 9 shows no
            // label.
            ShowLegendKey showDataLabelLegendKey1 = new ShowLegendKey() { Val = false };
            ShowValue showDataLabelValue1 = new ShowValue() { Val = false };
            ShowCategoryName showDataLabelCategoryName1 = new ShowCategoryName() { Val = false };
            ShowSeriesName showDataLabelSeriesName1 = new ShowSeriesName() { Val = false };
            ShowPercent showDataLabelPercent1 = new ShowPercent() { Val = false };
            ShowBubbleSize showDataLabelBubbleSize1 = new ShowBubbleSize() { Val = false };

            pressureDataLabels.Append(dataLabel);
            pressureDataLabels.Append(dataLabelChartShapeProperties);
            pressureDataLabels.Append(showDataLabelLegendKey1);
            pressureDataLabels.Append(showDataLabelValue1);
            pressureDataLabels.Append(showDataLabelCategoryName1);
            pressureDataLabels.Append(showDataLabelSeriesName1);
            pressureDataLabels.Append(showDataLabelPercent1);
            pressureDataLabels.Append(showDataLabelBubbleSize1);
            #endregion

            // The returned element is not attached to any series; the caller places it.
            return pressureDataLabels;
        }

        /// <summary>
        /// Builds the Y values of a pressure line as a reference to line.HColumn, rows 4 through 13
        /// of the named sheet. InsertPressureXValues reads line.QColumn over the same rows, so the
        /// two ranges pair up row by row.
        /// </summary>
        private YValues InsertPressureYValues(string dataSheetName, FanPressureLineInfo line)
        {
            #region Данные для подписей значений X и Y для линии давления
            //         <c:yVal>

            YValues pressureYValues = new YValues();
            // For HColumn "G" and sheet name Sheet1 the formula reads 'Sheet1'!$G$4:$G$13. The end
            // row 13 is fixed, so the range always spans ten rows.
            NumberReference numberReference = new NumberReference();
            //        <c:f>'Нагнетание и всасывание'!$G$4:$G$13</c:f>
            //           <c:f>'Нагнетание и всасывание'!$C$4:$C$13</c:f>
            Formula formula = new Formula() { Text = $"'{dataSheetName}'!${line.HColumn}" + string.Format("$4:${0}${1}", line.HColumn, 13) };
            numberReference.Append(formula);

            //        <c:numCache>
            NumberingCache numberingCache1 = new NumberingCache();

            //          <c:formatCode>General</c:formatCode>
            numberingCache1.FormatCode = new FormatCode("General");

            //          <c:ptCount val="10" />
            PointCount pointCount1 = new PointCount() { Val = 10U };
            // The cache states only format General and a count of 10 and carries no point values.
            // The count matches the ten referenced rows and the label index 9.
            numberingCache1.PointCount = pointCount1;

            //        </c:numCache>
            numberReference.Append(numberingCache1);

            //      </c:yVal>
            pressureYValues.Append(numberReference);

            return pressureYValues;
        }

        /// <summary>
        /// Same structure as the Y builder but takes the X range from line.QColumn. For example,
        /// QColumn "H" gives 'Sheet1'!$H$4:$H$13.
        /// </summary>
        private XValues InsertPressureXValues(string dataSheetName, FanPressureLineInfo line)
        {
            //      <c:xVal>

            XValues pressureXValues = new XValues();
            NumberReference numberReference = new NumberReference();

            //        <c:f>'Нагнетание и всасывание'!$H$4:$H$13</c:f>
            //        <c:f>'Нагнетание и всасывание'!$C$4:$C$13</c:f>
            Formula formula = new Formula() { Text = $"'{dataSheetName}'!${line.QColumn}" + string.Format("$4:${0}${1}", line.QColumn, 13) };
            numberReference.Append(formula);

            //        <c:numCache>
            NumberingCache numberingCache1 = new NumberingCache();

            //          <c:formatCode>General</c:formatCode>
            numberingCache1.FormatCode = new FormatCode("General");

            //          <c:ptCount val="10" />
            PointCount pointCount1 = new PointCount() { Val = 10U };
            // The count stays at 10 so it agrees with the Y cache, since X and Y values pair by
            // position.
            numberingCache1.PointCount = pointCount1;

            //        </c:numCache>
            numberReference.Append(numberingCache1);

            //      </c:xVal>
            pressureXValues.Append(numberReference);
            #endregion
            return pressureXValues;
        }

        /// <summary>
        /// Appends one smoothed, dashed, grey series for either the ascending or the descending
        /// part of an efficiency line, chosen by insertAscendingPoints. Calling it once per flag
        /// value draws both parts. globalIndex becomes both the series index and its plot order.
        /// </summary>
        private void InsertEfficiencyLines(string dataSheetName, FanEfficiencyLineInfo line, int globalIndex, ScatterChart scatterChart,
            bool insertAscendingPoints)
        {
            #region Линии КПД (восходящие + нисходящие)

            int pointsCount;

            // The flag picks which point count governs the early exit. The helpers below receive
            // the same flag.
            if (!insertAscendingPoints)
            {
                pointsCount = line.DescendingPointsCount;
            }
            else
            {
                pointsCount = line.AscendingPointsCount;
            }

            // A part with zero or one point cannot form a line, so nothing is appended to the
            // chart.
            if (pointsCount < 2)
            {
                return;
            }

            ScatterChartSeries scatterChartSeries = new ScatterChartSeries();

            Index index = new Index() { Val = (UInt32)globalIndex };
            Order order = new Order() { Val = (UInt32)globalIndex };

            SeriesText seriesText = new SeriesText();

            StringReference stringReference = new StringReference();
            // The series name is read from the cell in line.QColumn two rows above
            // _efficiencyPointsRowIndex. With that field at 20 and QColumn "K", the formula is
            // 'Sheet1'!$K$18.
            Formula formula = new Formula() { Text = "'" + dataSheetName + "'!$" + line.QColumn + $"${_efficiencyPointsRowIndex - 2}"};

            stringReference.Append(formula);
            seriesText.Append(stringReference);

            ChartShapeProperties chartShapeProperties = new ChartShapeProperties();

            // Width is in EMU, so 12700 is a 1 pt line with round caps. The fill, dash and round
            // join below must be appended inside the outline in this order.
            A.Outline outline = new A.Outline() { Width = 12700, CapType = LineCapValues.Round };

            //      <a:solidFill>
            A.SolidFill solidFill = new A.SolidFill();

            //        <a:srgbClr val="646464" />
            A.RgbColorModelHex rgbColorModelHex1 = new A.RgbColorModelHex() { Val = "646464" };

            solidFill.Append(rgbColorModelHex1);

            //      </a:solidFill>
            outline.Append(solidFill);

            //      <a:prstDash val="dash" />
            outline.Append(new A.PresetDash() { Val = A.PresetLineDashValues.Dash });
            outline.Append(new A.Round());

            A.EffectList effectList = new A.EffectList();

            chartShapeProperties.Append(outline);
            chartShapeProperties.Append(effectList);

            // The marker carries only the symbol value Picture; no size or fill is set for it.
            Marker marker = new Marker();
            Symbol symbol = new Symbol() { Val = MarkerStyleValues.Picture };

            marker.Append(symbol);

            // Labels and both value ranges come from helpers given the same line and flag as the
            // point-count check above.
            DataLabels dataLabels = InsertEfficiencyLineLabels(line, insertAscendingPoints);
            XValues xValues = InsertEfficiencyXValues(dataSheetName, line, insertAscendingPoints);
            YValues yValues = InsertEfficiencyYValues(dataSheetName, line, insertAscendingPoints);

            Smooth smooth = new Smooth() { Val = true };

            // Child order follows the scatter series schema: idx, order, tx, spPr, marker, dLbls,
            // xVal, yVal, smooth. Moving any of them breaks validity.
            scatterChartSeries.Append(index);
            scatterChartSeries.Append(order);
            scatterChartSeries.Append(seriesText);
            scatterChartSeries.Append(chartShapeProperties);
            scatterChartSeries.Append(marker);
            scatterChartSeries.Append(dataLabels);
            scatterChartSeries.Append(xValues);
            scatterChartSeries.Append(yValues);
            scatterChartSeries.Append(smooth);

            // The series is added after any children already in scatterChart, so call order
            // decides where it lands among them.
            scatterChart.Append(scatterChartSeries);

            #endregion
        }
    }
}
