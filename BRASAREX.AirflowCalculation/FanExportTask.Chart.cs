/*
 * Builds Open XML chart elements for the fan duty-point scatter chart. These are a rich-text data
 * label for a single point, default text formatting for that label, a series-level data-label
 * block with every flag off, and a transparent plot-area shape. The methods share no state: each
 * creates new elements and either returns them or appends them to the chart element it is given.
 * Child elements are appended in the order the chart schema requires, so callers must attach the
 * results in schema order too.
 */
using ClosedXML.Excel;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Drawing.Charts;
using Index = DocumentFormat.OpenXml.Drawing.Charts.Index;
using ShapeProperties = DocumentFormat.OpenXml.Drawing.Charts.ShapeProperties;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Linq;

namespace BRASAREX.AirflowCalculation
{
    internal partial class FanExportTask
    {
        #region Настройки графика "Рабочая точка вентилятора"

        /// <summary>
        /// Builds a label whose text is the point's X value with the airflow unit, a line break,
        /// then the Y value with the pressure unit. For X = 1200 and Y = 350 it renders "1200
        /// &lt;flow unit&gt;" on one line and "350 &lt;pressure unit&gt;" below it.
        /// </summary>
        private DataLabel CreateDutyPointLabel()
        {
            // Создаем метку данных
            DataLabel dutyPointLabel = new DataLabel();
            // Val 0 ties this label to the first point of the series only, so other points keep
            // the series-level label settings.
            var index = new Index() { Val = 0 };

            Layout layout = new Layout();
            ChartText chartText = new ChartText();

            RichText richText = new RichText();
            BodyProperties dutyPointLabelBodyProperties = new BodyProperties();
            ListStyle listStyle = new ListStyle();
            Paragraph paragraph = new Paragraph();
            // The XVALUE field type makes the chart renderer substitute the point's X value, and
            // the bracketed text is the field's placeholder content.
            Field field = new Field() { Id = "{14836365-1198-4B6A-9B0E-9A79004F9613}", Type = "XVALUE" };

            RunProperties runP = new RunProperties();
            ParagraphProperties paragraphP = new ParagraphProperties();
            Text text = new Text();
            text.Text = "[ЗНАЧЕНИЕ X]";
            field.Append(runP);
            field.Append(paragraphP);
            field.Append(text);

            Run run = new Run();
            RunProperties runProperties = new RunProperties();
            Text textX = new Text();
            // The leading space separates the number from the unit, and the trailing "\n" moves
            // the Y part onto a second line.
            textX.Text = $" {IoC.UnitStr(FanQQuantity.IdValue)}\n";
            run.Append(runProperties);
            run.Append(textX);

            // A YVALUE field works like the X field but substitutes the point's Y value.
            Field fieldY = new Field() { Id = "{84BF8BB5-2383-463B-9307-05931815F991}", Type = "YVALUE" };
            RunProperties runPY = new RunProperties();
            ParagraphProperties paragraphPy = new ParagraphProperties();
            Text textY = new Text();
            textY.Text = "[ЗНАЧЕНИЕ Y]";

            fieldY.Append(runPY);
            fieldY.Append(paragraphPy);
            fieldY.Append(textY);

            Run runY = new Run();
            RunProperties runPropertiesY = new RunProperties();
            Text textYes = new Text();
            textYes.Text = $" {IoC.UnitStr(FanPressureQuantity.IdValue)}";

            runY.Append(runPropertiesY);
            runY.Append(textYes);

            paragraph.Append(field);
            paragraph.Append(run);
            paragraph.Append(fieldY);
            paragraph.Append(runY);

            richText.Append(dutyPointLabelBodyProperties);
            richText.Append(listStyle);
            richText.Append(paragraph);

            chartText.Append(richText);

            // Top places the label above the marker so it does not cover the point.
            DataLabelPosition dataLabelPosition = new DataLabelPosition()
            {
                Val = new EnumValue<DataLabelPositionValues>(DataLabelPositionValues.Top)
            };

            ShowLegendKey showLegendKey = new ShowLegendKey() { Val = false };
            // In a scatter chart the value is Y and the category is X, so these two flags enable
            // both coordinates, matching the fields in the rich text.
            ShowValue showValue = new ShowValue() { Val = true };
            ShowCategoryName showCategoryName = new ShowCategoryName() { Val = true };
            ShowSeriesName showSeriesName = new ShowSeriesName() { Val = false };
            ShowPercent showPercent = new ShowPercent() { Val = false };
            ShowBubbleSize showBubbleSize = new ShowBubbleSize() { Val = false };
            // A newline separator keeps any automatically joined parts on separate lines, like the
            // custom text.
            Separator separator = new Separator("\n");

            // Добавляем элементы в настройки метки
            dutyPointLabel.Append(index);
            // Children follow the schema sequence: index, layout, text, position, show flags,
            // separator. Reordering them can make Excel reject the chart part.
            dutyPointLabel.Append(layout);
            dutyPointLabel.Append(chartText);
            dutyPointLabel.Append(dataLabelPosition);
            dutyPointLabel.Append(showLegendKey);
            dutyPointLabel.Append(showValue);
            dutyPointLabel.Append(showCategoryName);
            dutyPointLabel.Append(showSeriesName);
            dutyPointLabel.Append(showPercent);
            dutyPointLabel.Append(showBubbleSize);
            dutyPointLabel.Append(separator);

            return dutyPointLabel;
        }

        /// <summary>
        /// Builds the text formatting for the duty-point label: 10 pt, centred, auto-fitting, in a
        /// fixed blue-grey colour and the theme's minor fonts.
        /// </summary>
        private TextProperties ConfigureDutyPointText()
        {
            TextProperties textProperties = new TextProperties();

            // Insets are in EMUs at 12700 per point, so 38100 gives 3 pt left and right and 19050
            // gives 1.5 pt top and bottom.
            BodyProperties bodyProperties = new BodyProperties
            {
                Rotation = 0,
                UseParagraphSpacing = true,
                VerticalOverflow = TextVerticalOverflowValues.Ellipsis,
                Vertical = TextVerticalValues.Horizontal,
                Wrap = TextWrappingValues.Square,
                LeftInset = 38100,
                TopInset = 19050,
                RightInset = 38100,
                BottomInset = 19050,
                Anchor = TextAnchoringTypeValues.Center,
                AnchorCenter = true
            };

            ShapeAutoFit shapeAutoFit = new ShapeAutoFit();
            bodyProperties.Append(shapeAutoFit);

            ListStyle listStyle = new ListStyle();

            Paragraph paragraph = new Paragraph();

            ParagraphProperties paragraphProperties = new ParagraphProperties();

            // FontSize is in hundredths of a point, so 1000 gives 10 pt. Kerning 1200 turns on
            // kerning for text of 12 pt and larger.
            DefaultRunProperties defaultRunProperties = new DefaultRunProperties
            {
                FontSize = 1000,
                Bold = false,
                Italic = false,
                Underline = TextUnderlineValues.None,
                Strike = TextStrikeValues.NoStrike,
                Kerning = 1200,
                Baseline = 0
            };

            SolidFill solidFill = new SolidFill();
            // A fixed RGB hex colour is used here rather than a theme colour, so it does not
            // change with the workbook theme.
            RgbColorModelHex colorModelHex = new RgbColorModelHex { Val = new HexBinaryValue() { Value = "4B7DAF" } };
            solidFill.Append(colorModelHex);

            // The "+mn-" typefaces refer to the theme's minor font for Latin, East Asian and
            // complex scripts.
            LatinFont latinFont = new LatinFont { Typeface = "+mn-lt" };
            EastAsianFont eastAsianFont = new EastAsianFont { Typeface = "+mn-ea" };
            ComplexScriptFont complexScriptFont = new ComplexScriptFont { Typeface = "+mn-cs" };

            defaultRunProperties.Append(solidFill);
            defaultRunProperties.Append(latinFont);
            defaultRunProperties.Append(eastAsianFont);
            defaultRunProperties.Append(complexScriptFont);

            paragraphProperties.Append(defaultRunProperties);

            EndParagraphRunProperties endParagraphRunProperties = new EndParagraphRunProperties();

            paragraph.Append(paragraphProperties);
            paragraph.Append(endParagraphRunProperties);

            textProperties.Append(bodyProperties);
            textProperties.Append(listStyle);
            textProperties.Append(paragraph);

            return textProperties;
        }

        /// <summary>
        /// Sets group-level labels with every flag false, so points without their own label show no
        /// text. The schema puts these after the series and before the axis ids, so call this after
        /// adding the series.
        /// </summary>
        private void ConfigureDataLabels(ScatterChart scatterChart)
        {
            DataLabels dataLabels = new DataLabels();
            ShowLegendKey showLegendKey = new ShowLegendKey { Val = false };
            ShowValue showValue = new ShowValue { Val = false };
            ShowCategoryName showCategoryName = new ShowCategoryName { Val = false };
            ShowSeriesName showSeriesName = new ShowSeriesName { Val = false };
            ShowPercent showPercent = new ShowPercent { Val = false };
            ShowBubbleSize showBubbleSize = new ShowBubbleSize { Val = false };

            dataLabels.Append(showLegendKey);
            dataLabels.Append(showValue);
            dataLabels.Append(showCategoryName);
            dataLabels.Append(showSeriesName);
            dataLabels.Append(showPercent);
            dataLabels.Append(showBubbleSize);

            scatterChart.Append(dataLabels);
        }

        /// <summary>
        /// Makes the plot area transparent with no fill, no outline and no effects. The element is
        /// appended last, and the schema places it after the axes, so call this once the axes are
        /// in the plot area.
        /// </summary>
        private static void ConfigurePlotAreaShape(PlotArea plotArea)
        {
            ShapeProperties shapeProperties = new ShapeProperties();
            NoFill noFill = new NoFill();
            Outline outline = new Outline();
            NoFill outlineNoFill = new NoFill();
            outline.Append(outlineNoFill);
            EffectList effectList = new EffectList();

            shapeProperties.Append(noFill);
            shapeProperties.Append(outline);
            shapeProperties.Append(effectList);

            plotArea.Append(shapeProperties);
        }

        #endregion Настройки графика "Рабочая точка вентилятора"
    }
}
