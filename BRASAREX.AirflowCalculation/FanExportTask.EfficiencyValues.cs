/*
 * Builds the chart XML for one fan efficiency line, which is drawn as two scatter series: its
 * ascending points and its descending points. The points sit in consecutive worksheet rows
 * starting at _efficiencyPointsRowIndex, ascending first and descending right after. The X and Y
 * builders turn that layout into absolute cell-range formulas, reading X from the line's QColumn
 * and Y from its HColumn. The label builder names the series at both ends of the chosen point set
 * and hides every other label.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Drawing.Charts;
using Index = DocumentFormat.OpenXml.Drawing.Charts.Index;
using ShapeProperties = DocumentFormat.OpenXml.Drawing.Charts.ShapeProperties;
using System;
using System.Linq;

namespace BRASAREX.AirflowCalculation
{
    partial class FanExportTask
    {
        /// <summary>
        /// Labels only the two end points of the chosen point set, each showing the series name.
        /// The ascending and descending series get mirrored positions, so the labels of the two
        /// halves sit on opposite sides of each end.
        /// </summary>
        private DataLabels InsertEfficiencyLineLabels(FanEfficiencyLineInfo line,
            Boolean insertAscendingPoints)
        {
            // Labels are indexed within the series, so only this set's own count matters, not its
            // row offset in the sheet.
            int insertedPointsCount = insertAscendingPoints ?
                line.AscendingPointsCount : line.DescendingPointsCount;

            DataLabels dataLabels = new DataLabels();

            DataLabel dataLabel1 = new DataLabel();
            // This is the last point of the set. For example, 4 ascending points give index 3.
            Index index1 = new Index() { Val = (uint)(insertedPointsCount - 1) };
            Layout layout1 = new Layout();
            // The last point's label goes left for ascending and right for descending. dataLabel2
            // uses the opposite sides for the first point.
            DataLabelPosition dataLabelPosition1 = new DataLabelPosition() { Val = insertAscendingPoints ?
                DataLabelPositionValues.Left : DataLabelPositionValues.Right };
            ShowLegendKey showLegendKey1 = new ShowLegendKey() { Val = false };
            ShowValue showValue1 = new ShowValue() { Val = false };
            ShowCategoryName showCategoryName1 = new ShowCategoryName() { Val = false };
            ShowSeriesName showSeriesName1 = new ShowSeriesName() { Val = true };
            ShowPercent showPercent1 = new ShowPercent() { Val = false };
            ShowBubbleSize showBubbleSize1 = new ShowBubbleSize() { Val = false };

            // The children are appended in the sequence the chart schema requires for a data
            // label: index, layout, position, then the show flags. Reordering them can produce XML
            // that the chart schema rejects.
            dataLabel1.Append(index1);
            dataLabel1.Append(layout1);
            dataLabel1.Append(dataLabelPosition1);
            dataLabel1.Append(showLegendKey1);
            dataLabel1.Append(showValue1);
            dataLabel1.Append(showCategoryName1);
            dataLabel1.Append(showSeriesName1);
            dataLabel1.Append(showPercent1);
            dataLabel1.Append(showBubbleSize1);

            DataLabel dataLabel2 = new DataLabel();
            // Index 0 is the first point of this series, whichever half of the line it belongs to.
            Index index2 = new Index() { Val = 0U };
            Layout layout2 = new Layout();
            DataLabelPosition dataLabelPosition2 = new DataLabelPosition() { Val = insertAscendingPoints ?
                DataLabelPositionValues.Right : DataLabelPositionValues.Left };
            ShowLegendKey showLegendKey2 = new ShowLegendKey() { Val = false };
            ShowValue showValue2 = new ShowValue() { Val = false };
            ShowCategoryName showCategoryName2 = new ShowCategoryName() { Val = false };
            ShowSeriesName showSeriesName2 = new ShowSeriesName() { Val = true };
            ShowPercent showPercent2 = new ShowPercent() { Val = false };
            ShowBubbleSize showBubbleSize2 = new ShowBubbleSize() { Val = false };

            dataLabel2.Append(index2);
            dataLabel2.Append(layout2);
            dataLabel2.Append(dataLabelPosition2);
            dataLabel2.Append(showLegendKey2);
            dataLabel2.Append(showValue2);
            dataLabel2.Append(showCategoryName2);
            dataLabel2.Append(showSeriesName2);
            dataLabel2.Append(showPercent2);
            dataLabel2.Append(showBubbleSize2);

            // These text properties sit on the DataLabels collection, so they style every label in
            // the series, including the two above.
            TextProperties textProperties = new TextProperties();
            // Insets are in EMUs (12700 per point). 38100 is a 3 pt left and right inset, and
            // 19050 is 1.5 pt at the top and bottom.
            DocumentFormat.OpenXml.Drawing.BodyProperties bodyProperties = new DocumentFormat.OpenXml.Drawing.BodyProperties()
            { Rotation = 0, UseParagraphSpacing = true, VerticalOverflow = TextVerticalOverflowValues.Ellipsis, 
                Vertical = TextVerticalValues.Horizontal, Wrap = TextWrappingValues.Square, LeftInset = 38100, TopInset = 19050, 
                RightInset = 38100, BottomInset = 19050, Anchor = TextAnchoringTypeValues.Center, AnchorCenter = true };
            ShapeAutoFit shapeAutoFit = new ShapeAutoFit();

            bodyProperties.Append(shapeAutoFit);

            DocumentFormat.OpenXml.Drawing.Paragraph paragraph = new DocumentFormat.OpenXml.Drawing.Paragraph();

            DocumentFormat.OpenXml.Drawing.ParagraphProperties paragraphProperties = new DocumentFormat.OpenXml.Drawing.ParagraphProperties();

            // DrawingML sizes are in hundredths of a point, so FontSize 1000 is 10 pt and Kerning
            // 1200 starts kerning at 12 pt.
            DefaultRunProperties defaultRunProperties = new DefaultRunProperties() { FontSize = 1000, Bold = false, 
                Italic = false, Underline = TextUnderlineValues.None, Strike = TextStrikeValues.NoStrike, Kerning = 1200, 
                Baseline = 0 };

            SolidFill solidFill1 = new SolidFill();

            SchemeColor schemeColor1 = new SchemeColor() { Val = SchemeColorValues.Text1 };
            // A 50% luminance modulation plus a 50% offset lightens the theme Text1 colour halfway
            // toward white, giving a grey.
            LuminanceModulation luminanceModulation1 = new LuminanceModulation() { Val = 50000 };
            LuminanceOffset luminanceOffset1 = new LuminanceOffset() { Val = 50000 };

            schemeColor1.Append(luminanceModulation1);
            schemeColor1.Append(luminanceOffset1);

            solidFill1.Append(schemeColor1);
            // The "+mn-*" typefaces refer to the theme's minor font for each script, not to a
            // fixed font name.
            LatinFont latinFont1 = new LatinFont() { Typeface = "+mn-lt" };
            EastAsianFont eastAsianFont1 = new EastAsianFont() { Typeface = "+mn-ea" };
            ComplexScriptFont complexScriptFont1 = new ComplexScriptFont() { Typeface = "+mn-cs" };

            defaultRunProperties.Append(solidFill1);
            defaultRunProperties.Append(latinFont1);
            defaultRunProperties.Append(eastAsianFont1);
            defaultRunProperties.Append(complexScriptFont1);

            paragraphProperties.Append(defaultRunProperties);
            DocumentFormat.OpenXml.Drawing.EndParagraphRunProperties endParagraphRunProperties1 = new DocumentFormat.OpenXml.Drawing.EndParagraphRunProperties();

            paragraph.Append(paragraphProperties);
            paragraph.Append(endParagraphRunProperties1);

            textProperties.Append(bodyProperties);
            textProperties.Append(new DocumentFormat.OpenXml.Drawing.ListStyle());
            textProperties.Append(paragraph);

            // These collection-level defaults apply to every point without its own DataLabel
            // entry. Because all the show flags are false, all intermediate points stay
            // unlabelled.
            DataLabelPosition dataLabelPosition3 = new DataLabelPosition() { Val = DataLabelPositionValues.Top };
            ShowLegendKey showLegendKey3 = new ShowLegendKey() { Val = false };
            ShowValue showValue3 = new ShowValue() { Val = false };
            ShowCategoryName showCategoryName3 = new ShowCategoryName() { Val = false };
            ShowSeriesName showSeriesName3 = new ShowSeriesName() { Val = false };
            ShowPercent showPercent3 = new ShowPercent() { Val = false };
            ShowBubbleSize showBubbleSize3 = new ShowBubbleSize() { Val = false };
            ShowLeaderLines showLeaderLines1 = new ShowLeaderLines() { Val = false };

            dataLabels.Append(dataLabel1);
            dataLabels.Append(dataLabel2);
            dataLabels.Append(textProperties);
            dataLabels.Append(dataLabelPosition3);
            dataLabels.Append(showLegendKey3);
            dataLabels.Append(showValue3);
            dataLabels.Append(showCategoryName3);
            dataLabels.Append(showSeriesName3);
            dataLabels.Append(showPercent3);
            dataLabels.Append(showBubbleSize3);
            dataLabels.Append(showLeaderLines1);

            return dataLabels;
        }

        /// <summary>
        /// The method returns a reference to the sheet cells holding this set's X (QColumn) values.
        /// Example: with _efficiencyPointsRowIndex 5, 4 ascending and 3 descending points, the
        /// ascending rows are 5..8. The descending rows start at offset 4, giving 9..11, so with
        /// QColumn "B" the formula is '&lt;sheet&gt;'!$B$9:$B$11.
        /// </summary>
        private XValues InsertEfficiencyXValues(string dataSheetName,
            FanEfficiencyLineInfo line, Boolean insertAscendingPoints)
        {
            int insertedPointsCount = insertAscendingPoints ?
                line.AscendingPointsCount : line.DescendingPointsCount;
            // Descending points are stored after all ascending points of the same line, so their
            // first row is shifted by the ascending count.
            int dataSetOffset = insertAscendingPoints ? 0 : line.AscendingPointsCount;
            int firstPointIndex = _efficiencyPointsRowIndex + dataSetOffset;
            // This is the same count as insertedPointsCount, so the range holds exactly that many
            // rows.
            int lastPointIndex = firstPointIndex + (insertAscendingPoints ?
                line.AscendingPointsCount : line.DescendingPointsCount) - 1;

            XValues xValues = new XValues();

            NumberReference numberReference = new NumberReference();
            Formula formula1 = new Formula();
            // The sheet name is wrapped in single quotes so names with spaces still form a valid
            // reference. The $ signs make the row and column parts absolute.
            formula1.Text = "'" + dataSheetName + "'!" + "$" + line.QColumn + "$" +
                firstPointIndex + ":" + "$" + line.QColumn + "$" + lastPointIndex;

            // The cache carries only the format code and the point count and holds no cached point
            // values. Its count must match the number of rows in the formula range.
            NumberingCache numberingCache1 = new NumberingCache();
            FormatCode formatCode1 = new FormatCode("General");
            PointCount pointCount1 = new PointCount() { Val = (uint)insertedPointsCount };

            numberingCache1.FormatCode = formatCode1;
            numberingCache1.PointCount = pointCount1;

            numberReference.Append(formula1);
            numberReference.Append(numberingCache1);
            xValues.Append(numberReference);

            return xValues;
        }

        /// <summary>
        /// This method mirrors InsertEfficiencyXValues row for row but reads HColumn. The X and Y
        /// ranges must stay the same length and be aligned, or the points pair up wrongly.
        /// </summary>
        private YValues InsertEfficiencyYValues(string dataSheetName,
            FanEfficiencyLineInfo line, Boolean insertAscendingPoints)
        {
            int insertedPointsCount = insertAscendingPoints ?
                line.AscendingPointsCount : line.DescendingPointsCount;
            // The offset must match the one used for X values, so that each Y value shares a row
            // with its X value.
            int dataSetOffset = insertAscendingPoints ? 0 : line.AscendingPointsCount;
            int firstPointIndex = _efficiencyPointsRowIndex + dataSetOffset;
            int lastPointIndex = firstPointIndex + (insertAscendingPoints ?
                line.AscendingPointsCount : line.DescendingPointsCount) - 1;

            YValues yValues = new YValues();

            NumberReference numberReference = new NumberReference();
            Formula formula1 = new Formula();
            // The range has the same quoted-sheet, absolute-address form as the X formula, with
            // only the column changed.
            formula1.Text = "'" + dataSheetName + "'!" + "$" + line.HColumn + "$" +
                firstPointIndex + ":" + "$" + line.HColumn + "$" + lastPointIndex;

            NumberingCache numberingCache1 = new NumberingCache();
            FormatCode formatCode1 = new FormatCode("General");
            // The point count equals the range length, which also matches the X cache count for
            // the same set.
            PointCount pointCount1 = new PointCount() { Val = (uint)insertedPointsCount };

            numberingCache1.FormatCode = formatCode1;
            numberingCache1.PointCount = pointCount1;

            numberReference.Append(formula1);
            numberReference.Append(numberingCache1);
            yValues.Append(numberReference);

            return yValues;
        }
    }
}
