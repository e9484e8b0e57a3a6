/*
 * Builds Word table cells and paragraphs with the Open XML SDK from settings objects. The first
 * CreateTableCell turns a TableCellSettings into TableCellProperties: borders, a copy of the
 * shared CellMargins template, alignment, width, optional margin resets and vertical merge marks.
 * It then passes those properties and a reduced settings copy to the second overload, which makes
 * the text paragraph and assembles the cell. CreateParagraph builds a standalone formatted
 * paragraph with its own run properties. Shared templates are cloned on each use, so no two cells
 * hold the same element instance.
 */
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace BRASAREX.EmergencyPlan.UI.Accidents.Extensions
{
    /// <summary>
    /// Расширенные методы для работы с элементами документа Word форматов Open XML для экстренных планов
    /// </summary>
    public class OpenXmlWordDocExtension
    {
        /// <summary>
        /// Отступы ячеек таблицы
        /// </summary>
        public static TableCellMargin CellMargins { get; } = new TableCellMargin(
            new TableCellLeftMargin { Width = 10 },
                new BottomMargin { Width = "100" },
                    new TopMargin { Width = "100" },
                        new LeftMargin { Width = "100" },
                            new RightMargin { Width = "100" });
        /// <summary>
        /// Рамки ячеек таблицы
        /// </summary>
        public static TableCellBorders CellBorders { get; } = new TableCellBorders(
            new TableCellWidth { Type = TableWidthUnitValues.Dxa, Width = "6000" },
                new LeftBorder { Val = BorderValues.Single },
                    new BottomBorder { Val = BorderValues.Single },
                        new TopBorder { Val = BorderValues.Single },
                            new RightBorder { Val = BorderValues.Single },
                                new ContextualSpacing { Val = false });
        /// <summary>
        /// Создает и возвращает ячейку таблицы
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public static TableCell CreateTableCell(
            TableCellSettings settings, 
            IList<OpenXmlElement> elements = null)
        {
            // Borders and margins are cloned because an Open XML element can belong to only one
            // parent. When CellBorders is unset its getter returns a fresh default, but a value
            // that was set is the same object for every cell made from these settings.
            TableCellProperties cellProperties = new TableCellProperties(
                ((TableCellBorders)settings.CellBorders.Clone()),
                    ((TableCellMargin)CellMargins.Clone()),
                        new TableCellVerticalAlignment { Val = settings.VerticalAlign },
                            new TableCellWidth { Type = settings.WidthType, Width = settings.Width });
            // A reset changes the cloned default TableCellMargin, so the cell properties keep
            // a single margin element.
            if (settings.IsResetMarginTopBottom || settings.IsResetMarginLeftRight)
            {
                // This is the clone added above, so edits here touch only this cell and never the
                // static CellMargins. With untouched settings, IsResetMarginTopBottom is true, so
                // top and bottom become 0 while left and right stay at 100 dxa (5 pt).
                TableCellMargin margin = cellProperties.TableCellMargin;
                // Only the sides whose flag is set are zeroed; the other sides keep their
                // default values.
                if (settings.IsResetMarginTopBottom)
                {
                    margin.TopMargin = new TopMargin { Width = "0", Type = TableWidthUnitValues.Dxa };
                    margin.BottomMargin = new BottomMargin { Width = "0", Type = TableWidthUnitValues.Dxa };
                }

                if (settings.IsResetMarginLeftRight)
                {
                    margin.LeftMargin = new LeftMargin { Width = "0", Type = TableWidthUnitValues.Dxa };
                    margin.RightMargin = new RightMargin { Width = "0", Type = TableWidthUnitValues.Dxa };
                }
            }
            // A VerticalMerge with Restart opens a vertically merged range in this cell.
            if (settings.IsMergedCellValuesRestart)
            {
                var verticalMerge = new VerticalMerge { Val = MergedCellValues.Restart };
                cellProperties.Append(verticalMerge);
            }
            // A VerticalMerge with no Val marks the cell as continuing the merged range from the
            // cell above.
            if (settings.IsVerticalMerge)
            {
                cellProperties.VerticalMerge = new VerticalMerge();
            }
            // Only text and paragraph formatting are carried over, since width, borders, margins
            // and merge marks are already in cellProperties.
            TableCellSettings cellSettings = new TableCellSettings {
                Text = settings.Text,
                FontSize = settings.FontSize,
                FontName = settings.FontName,
                Justification = settings.Justification,
                SpaceMode = settings.SpaceMode,
                Spacing = settings.Spacing
            };
            return CreateTableCell(cellSettings, cellProperties, elements);
        }

        /// <summary>
        /// Создает и возвращает ячейку таблицы с готовым форматом ее свойств
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="cellProperties">Свойства ячейки</param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public static TableCell CreateTableCell(TableCellSettings settings, 
            TableCellProperties cellProperties, 
            IList<OpenXmlElement> elements = null)
        {
            // A null list gives false here, the same as an empty one.
            bool isElements = elements?.Count > 0;
            List<OpenXmlElement> items = new List<OpenXmlElement>();
            // The paragraph is made when there is text or nothing else, so items is never empty
            // and First() below cannot throw. A cell with empty text and no elements still gets an
            // empty paragraph as its content.
            if (!string.IsNullOrEmpty(settings.Text) || !isElements)
            {
                Paragraph p = new Paragraph(
                    new ParagraphProperties(
                        new Justification { Val = settings.Justification }
                    )
                );
                if (settings.Spacing != null)
                {
                    // A copy of the Spacing instance from settings is appended, so the same
                    // settings object can be used for many paragraphs.
                    p.ParagraphProperties.Append(settings.Spacing.CloneNode(true));
                }
                // FontSize is written as-is into the size element, which Word reads in
                // half-points, so a value of 24 gives 12 pt text.
                p.Append(new Run(
                            new RunProperties(
                                    new RunFonts { Ascii = settings.FontName, HighAnsi = settings.FontName },
                                    new FontSize { Val = settings.FontSize.ToString() }
                                )
                            {

                            },
                        new Text(settings.Text)
                    )
                );
                items.Add(p);
            }
            if (isElements)
                items.AddRange(elements);
            // The properties are cloned, so the passed instance stays detached and reusable. For
            // text "A" with elements e1 and e2, items is [p, e1, e2]: the cell gets properties and
            // p here, then e1 and e2 below.
            TableCell tableCell = new TableCell(((TableCellProperties)cellProperties.Clone()), items.First());
            items.RemoveAt(0);
            // The caller's elements are attached themselves, not copies, so they must not already
            // have a parent.
            tableCell.Append(items);

            return tableCell;
        }

        /// <summary>
        /// Создает и возвращает текстовый блок
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public static Paragraph CreateParagraph(ParagraphSettings settings)
        {
            var paragraph = new Paragraph();
            // Justification goes first. Optional page break and spacing are appended after it.
            var paragraphProperties = new ParagraphProperties(new Justification { Val = settings.Justification });
            
            if (settings.IsNewPage)
            {
                // PageBreakBefore makes Word start this paragraph on a new page.
                paragraphProperties.Append(new PageBreakBefore());
            }

            if (settings.Spacing != null)
            {
                // A copy of settings.Spacing is attached, so the same settings object can be
                // used for many paragraphs.
                paragraphProperties.Append(settings.Spacing.CloneNode(true));
            }
            
            var run = new Run();
            var runProperties = new RunProperties(
                new RunFonts
                {
                    Ascii = settings.FontName,
                    HighAnsi = settings.FontName
                },
                new FontSize { Val = settings.FontSize.ToString() },
                new Bold { Val = settings.IsBold },
                new Italic { Val = settings.IsItalic },
                new Color { Val = settings.FontColor }
            );
            
            if (settings.IsUnderline)
            {
                // The underline is single and takes its own color, separate from the text color
                // set above.
                runProperties.Append(new Underline {Val = UnderlineValues.Single, Color = settings.UnderlineColor});
            }

            run.Append(runProperties);
            // SpaceMode controls whitespace handling. With Preserve, leading and trailing spaces
            // of the text are kept.
            run.Append(new Text(settings.Text) { Space = settings.SpaceMode });
            
            if (settings.IsNewLine)
            {
                // The Break sits after the text in the same run, giving a line break inside this
                // paragraph rather than a new paragraph.
                run.Append(new Break());
            }
            
            // Properties are appended before the run, because paragraph properties must be the
            // first child of a paragraph.
            paragraph.Append(paragraphProperties);
            paragraph.Append(run);

            return paragraph;

        }
    }
}
