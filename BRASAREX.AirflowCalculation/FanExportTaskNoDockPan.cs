/*
 * Builds the two value axes of an Open XML chart plot area for the fan export: a bottom axis for
 * air quantity and a left axis for pressure. Each axis title is in English or Russian depending on
 * IoC.LanguageIsEnglish, followed by the unit text from IoC.UnitStr. The axes are tied together by
 * id: each axis's CrossingAxis points to the other's AxisId, so the two ids must stay in step.
 * Both methods only append to the given PlotArea, so they belong after the chart-type element,
 * which the plot area schema places before its axes.
 */
using BRASAREX.WelmeRen.Common;
using ClosedXML.Excel;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Drawing.Charts;
using System;
using System.Linq;

namespace BRASAREX.AirflowCalculation
{
    internal partial class FanExportTask
    {
        /// <summary>
        /// Appends the bottom value axis with id 308827664, crossing the left axis 308828056.
        /// Children are appended one at a time in the order the value-axis schema sequence requires
        /// (id, scaling, delete, position, gridlines, title, number format, ticks, shape, text,
        /// crossing). Reordering these Append calls can yield a chart part that spreadsheet
        /// applications reject.
        /// </summary>
        private static void InsertHorizontalAxis(PlotArea plotArea)
        {
            // Any chart-type element plotted against this axis has to list this same AxisId value.
            ValueAxis valueAxis4 = new ValueAxis();
            valueAxis4.Append(new AxisId()
            {
                Val = (uint)308827664U
            });
            // MinMax keeps values increasing left to right.
            valueAxis4.Append(new Scaling()
            {
                Orientation = new Orientation()
                {
                    Val = OrientationValues.MinMax
                }
            });
            // Delete false keeps the axis visible rather than only present in the XML.
            valueAxis4.Append(new Delete()
            {
                Val = false
            });
            valueAxis4.Append(new AxisPosition()
            {
                Val = AxisPositionValues.Bottom
            });
            // Width is in EMUs, 12700 per point, so 9525 gives 0.75 pt gridlines.
            valueAxis4.Append(new MajorGridlines()
            {
                ChartShapeProperties = new ChartShapeProperties(
                    new Outline(
                        new SolidFill(
                            new RgbColorModelHex()
                            {
                                Val = "B4B4B4"
                            }),
                        new Round())
                    {
                        Width = 9525,
                        CapType = LineCapValues.Flat,
                        CompoundLineType = CompoundLineValues.Single,
                        Alignment = PenAlignmentValues.Center
                    },
                    new EffectList())
            });
            // The unit suffix comes from the same quantity id the exported data uses, so the title
            // matches the displayed unit.
            string str = (IoC.LanguageIsEnglish ? "Air quantity, " : "Расход воздуха, ") + IoC.UnitStr(FanQQuantity.IdValue);
            // The title has a manual layout in Edge mode, so Left and Top are fractions of the
            // chart area for the title's top-left corner. About 0.74 across and 0.93 down places
            // it near the lower right, under the axis.
            valueAxis4.Append(new DocumentFormat.OpenXml.Drawing.Charts.Title()
            {
                ChartText = new ChartText()
                {
                    RichText = new RichText(
                        new DocumentFormat.OpenXml.Drawing.BodyProperties(),
                        new DocumentFormat.OpenXml.Drawing.ListStyle(),
                        new DocumentFormat.OpenXml.Drawing.Paragraph(
                            new ParagraphProperties(new DefaultRunProperties()),
                            new DocumentFormat.OpenXml.Drawing.Run()
                            {
                                RunProperties = new RunProperties(
                                    new SolidFill(
                                        new RgbColorModelHex()
                                        {
                                            Val = "000000"
                                        }))
                                {
                                    // Bold false overrides the bold that chart titles get by
                                    // default.
                                    Bold = false
                                },
                                Text = new DocumentFormat.OpenXml.Drawing.Text()
                                {
                                    Text = str
                                }
                            }))
                },
                Layout = new DocumentFormat.OpenXml.Drawing.Charts.Layout()
                {
                    ManualLayout = new ManualLayout()
                    {
                        LeftMode = new LeftMode()
                        {
                            Val = LayoutModeValues.Edge
                        },
                        TopMode = new TopMode()
                        {
                            Val = LayoutModeValues.Edge
                        },
                        Left = new DocumentFormat.OpenXml.Drawing.Charts.Left()
                        {
                            Val = 0.74231572615922996
                        },
                        Top = new DocumentFormat.OpenXml.Drawing.Charts.Top()
                        {
                            Val = 0.93314313164435354
                        }
                    }
                },
                Overlay = new Overlay()
                {
                    Val = false
                }
            });
            // SourceLinked true makes tick labels follow the number format of the source cells,
            // with "General" as the fallback.
            valueAxis4.Append(new NumberingFormat()
            {
                FormatCode = "General",
                SourceLinked = true
            });
            valueAxis4.Append(new MajorTickMark()
            {
                Val = TickMarkValues.Outside
            });
            valueAxis4.Append(new MinorTickMark()
            {
                Val = TickMarkValues.None
            });
            // NextTo puts the labels beside the axis line instead of at the plot edge.
            valueAxis4.Append(new TickLabelPosition()
            {
                Val = TickLabelPositionValues.NextTo
            });
            // The axis line is 12700 EMUs, 1 pt, heavier than the 0.75 pt gridlines, so the axis
            // stands out from the grid.
            valueAxis4.Append(new ChartShapeProperties(
                new NoFill(),
                new Outline(
                    new SolidFill(
                        new RgbColorModelHex()
                        {
                            Val = "646464"
                        }),
                    new Round())
                {
                    Width = 12700,
                    CapType = LineCapValues.Flat,
                    CompoundLineType = CompoundLineValues.Single,
                    Alignment = PenAlignmentValues.Center
                },
                new EffectList()));
            // Text properties for the tick labels. FontSize is in hundredths of a point, so 1000
            // is 10 pt; Kerning 1200 applies kerning from 12 pt; Spacing 120 adds 1.2 pt between
            // characters. Capital All shows labels in capitals. The +mn-* typefaces refer to the
            // theme's minor fonts instead of a fixed font.
            valueAxis4.Append(new TextProperties(
                new DocumentFormat.OpenXml.Drawing.BodyProperties()
                {
                    Rotation = -60000000,
                    UseParagraphSpacing = true,
                    VerticalOverflow = TextVerticalOverflowValues.Ellipsis,
                    Vertical = TextVerticalValues.Horizontal,
                    Wrap = TextWrappingValues.Square,
                    Anchor = TextAnchoringTypeValues.Center,
                    AnchorCenter = true
                },
                new DocumentFormat.OpenXml.Drawing.ListStyle(),
                new DocumentFormat.OpenXml.Drawing.Paragraph(
                    new ParagraphProperties(
                        new DefaultRunProperties(
                            new SolidFill(
                                new RgbColorModelHex()
                                {
                                    Val = "000000"
                                }),
                            new DocumentFormat.OpenXml.Drawing.LatinFont()
                            {
                                Typeface = "+mn-lt"
                            },
                            new DocumentFormat.OpenXml.Drawing.EastAsianFont()
                            {
                                Typeface = "+mn-ea"
                            },
                            new DocumentFormat.OpenXml.Drawing.ComplexScriptFont()
                            {
                                Typeface = "+mn-cs"
                            })
                        {
                            FontSize = 1000,
                            Bold = false,
                            Italic = false,
                            Underline = TextUnderlineValues.None,
                            Strike = TextStrikeValues.NoStrike,
                            Kerning = 1200,
                            Capital = TextCapsValues.All,
                            Spacing = 120,
                            NormalizeHeight = false,
                            Baseline = 0
                        }),
                    new EndParagraphRunProperties())));
            // Must equal the AxisId that InsertVerticalAxis gives the left axis; a mismatch leaves
            // the two axes unlinked.
            valueAxis4.Append(new CrossingAxis()
            {
                Val = 308828056
            });
            // AutoZero makes the left axis cross this one at its zero value, or at the minimum
            // when zero is out of range.
            valueAxis4.Append(new Crosses()
            {
                Val = CrossesValues.AutoZero
            });
            // MidpointCategory sets how the crossing axis sits relative to the data points.
            valueAxis4.Append(new CrossBetween()
            {
                Val = CrossBetweenValues.MidpointCategory
            });
            // Appending to the end of the plot area is why this must run after the chart-type
            // element and before any later plot area children.
            plotArea.Append(valueAxis4);
        }

        /// <summary>
        /// Builds the left value axis (fan pressure) that crosses the bottom axis, in the same child
        /// order as the bottom one.
        /// </summary>
        private static void InsertVerticalAxis(PlotArea plotArea)
        {
            // The pressure unit string is taken from FanPressureQuantity in the same way the
            // bottom axis uses FanQQuantity.
            string str = (IoC.LanguageIsEnglish ? "Pressure, " : "Давление, ") + IoC.UnitStr(FanPressureQuantity.IdValue);
            // Built in one constructor call, but the argument order still follows the value-axis
            // schema sequence, the same order the bottom axis uses. AxisId 308828056 is the
            // CrossingAxis target of the bottom axis, and this axis's CrossingAxis 308827664
            // points back to it. The title body rotation of -5400000 is in 60000ths of a degree,
            // so -90°, and the text reads bottom to top. No TextProperties is added, so tick
            // labels use the chart's default text style, unlike the bottom axis.
            plotArea.Append(new ValueAxis(
                new AxisId() { Val = 308828056U },
                new Scaling(new Orientation() { Val = OrientationValues.MinMax }),
                new Delete() { Val = false },
                new AxisPosition() { Val = AxisPositionValues.Left },
                new MajorGridlines(new ChartShapeProperties(
                    new Outline(new SolidFill(new RgbColorModelHex() { Val = "B4B4B4" }), new Round()) { Width = 9525 },
                    new EffectList())),
                new DocumentFormat.OpenXml.Drawing.Charts.Title(
                    new ChartText(new RichText(
                        new DocumentFormat.OpenXml.Drawing.BodyProperties() { Rotation = -5400000, Vertical = TextVerticalValues.Horizontal },
                        new DocumentFormat.OpenXml.Drawing.ListStyle(),
                        new DocumentFormat.OpenXml.Drawing.Paragraph(
                            new ParagraphProperties(new DefaultRunProperties()),
                            new DocumentFormat.OpenXml.Drawing.Run(new RunProperties() { Bold = false }, new DocumentFormat.OpenXml.Drawing.Text(str))))),
                    new Overlay() { Val = false }),
                new NumberingFormat() { FormatCode = "General", SourceLinked = true },
                new MajorTickMark() { Val = TickMarkValues.Outside },
                new MinorTickMark() { Val = TickMarkValues.None },
                new TickLabelPosition() { Val = TickLabelPositionValues.NextTo },
                new ChartShapeProperties(new NoFill(),
                    new Outline(new SolidFill(new RgbColorModelHex() { Val = "646464" }), new Round()) { Width = 12700 },
                    new EffectList()),
                new CrossingAxis() { Val = 308827664U },
                new Crosses() { Val = CrossesValues.AutoZero },
                new CrossBetween() { Val = CrossBetweenValues.MidpointCategory }));
        }
    }
}
