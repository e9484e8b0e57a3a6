/*
 * Builds a Word document with the Open XML SDK for one position: its name and description, a
 * two-column table of measures and their executors, the exit-path text, and two route sections
 * with blank lines and signature blocks. PopulateReport drives the whole flow and stores the
 * position in a static field that GenerateVgsvSection reads. PrepareTableData turns the position's
 * precautions into rows of strings, and GenerateTable and GenerateRow turn those into table
 * elements, splitting each cell's text on newlines into separate paragraphs. Everything is
 * appended to one body that ends with its section properties, and any exception is shown as an
 * error message prefixed with the position name.
 */
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using BRASAREX.EmergencyPlan.UI.Accidents.Extensions;
using BRASAREX.WelmeRen.Common;
using JustificationValues = DocumentFormat.OpenXml.Wordprocessing.JustificationValues;

namespace BRASAREX.EmergencyPlan.UI.Accidents.Services.Reports
{
    using Table = DocumentFormat.OpenXml.Wordprocessing.Table;
    using Document = DocumentFormat.OpenXml.Wordprocessing.Document;

    /// <summary>
    /// Static report builder: all members are static, so the class is used without creating an
    /// instance.
    /// </summary>
    public class ReportNewFormat : Report
    {
        private const string RescuePathsTitle = "ПУТИ И ВРЕМЯ ВЫХОДА ЛЮДЕЙ ИЗ АВАРИЙНОГО И УГРОЖАЕМЫХ УЧАСТКОВ";
        private const string Vgsv1PathsTitle = "МАРШРУТЫ ДВИЖЕНИЯ ГОРНОСПАСАТЕЛЬНЫХ ОТДЕЛЕНИЙ И ИХ ДЕЙСТВИЯ";
        private const string Line = "_____________________________________________________________________________________";

        /// <summary>
        /// Shared by the helpers below that read it instead of taking a parameter.
        /// PopulateReport must set it before they run, and two reports must not be built at the
        /// same time, or one would read the other's position.
        /// </summary>
        private static INode _position;

        /// <summary>
        /// Writes the report to fileName. The position is stored in _position before anything else,
        /// so the catch block can still name it if building fails part-way.
        /// </summary>
        public static void PopulateReport(string fileName, INode position = null)
        {
            try
            {
                _position = position;

                using (WordprocessingDocument wordDocument =
                    WordprocessingDocument.Create(fileName,
                        WordprocessingDocumentType.Document))
                {
                    var mainPart = wordDocument.AddMainDocumentPart();
                    mainPart.Document = new Document();
                    var docBody = new Body();
                    var sectionProp = new SectionProperties();
                    // Margin values are in twentieths of a point, so 1008 gives 0.7 inch on each
                    // side and 720 gives a 0.5 inch header and footer distance.
                    var pageMar = new PageMargin()
                    {
                        Top = 1008,
                        Right = 1008,
                        Bottom = 1008,
                        Left = 1008,
                        Header = 720,
                        Footer = 720,
                        Gutter = 0
                    };
                    sectionProp.Append(pageMar);

                    // Номер позиции, описание позиции
                    var text = $"Позиция № {PositionProperties.Name(_position)},";
                    docBody.Append(OpenXmlWordDocExtension.CreateParagraph(new ParagraphSettings { Text = text }));
                    // Newlines are removed so the description becomes a single paragraph; a
                    // carriage return, if present, is not removed.
                    text = PositionProperties.Description(_position).Replace("\n", "");
                    docBody.Append(OpenXmlWordDocExtension.CreateParagraph(new ParagraphSettings { Text = text }));

                    // Таблица с мероприятиями
                    var tableData = new List<List<string>>
                    {
                        new List<string>
                        {
                            "Мероприятия по спасению людей и ликвидации аварии",
                            "Ответственный исполнитель за выполнение мероприятий"
                        }
                    };
                    // The data rows follow the header row, because GenerateTable centers only the
                    // row at index 0.
                    tableData.AddRange(PrepareTableData(_position));
                    docBody.Append(GenerateTable(tableData));

                    // Список с путями выхода людей
                    docBody.Append(OpenXmlWordDocExtension.CreateParagraph(new ParagraphSettings
                    {
                        Text = RescuePathsTitle,
                        IsNewLine = false,
                        IsNewPage = true
                    }));
                    if (!string.IsNullOrEmpty(PositionProperties.AccidentPaths(_position)))
                    {
                        // Each line of the path text becomes its own paragraph, since a single
                        // Word paragraph would not break on the newline character.
                        foreach (var row in PositionProperties.AccidentPaths(_position).Split('\n'))
                        {
                            docBody.Append(OpenXmlWordDocExtension.CreateParagraph(new ParagraphSettings
                            {
                                Text = row,
                                IsNewLine = false
                            }));
                        }
                    }

                    // 1-я команда ВГСВ
                    GenerateVgsvSection(docBody);

                    // 2-я команда ВГСВ
                    GenerateVgsvSection(docBody);

                    // The section properties close the body, as the schema requires.
                    docBody.Append(sectionProp);
                    mainPart.Document.Append(docBody);
                    // The document is saved explicitly before the package is closed and disposed
                    // by the using block.
                    mainPart.Document.Save();
                    wordDocument.Close();
                }
            }
            catch (System.Exception exception)
            {
                // The message starts with the position name so the user can tell which position
                // failed, followed by the exception text.
                string text = $"Позиция № {PositionProperties.Name(_position)}\n";
                text += exception.Message;
                IoC.MessageBox.ShowError(text);
            }
        }

        /// <summary>
        /// Builds one two-cell row per precaution: a numbered comment with an optional phone, and
        /// the executors joined by ";\n" so GenerateRow puts each one in its own paragraph. For
        /// example, measure 2 with comment "X", contact phone "123" and one executor "Foreman"
        /// whose contacts are "-" and "555" yields "2. X\nтел. 123" and "Foreman, тел. 555".
        /// </summary>
        internal static List<List<string>> PrepareTableData(INode node)
        {
            var data = new List<List<string>>();
            var measures = node.GetPrecautions();
            // With no precautions an empty list is returned, and the table then holds only its
            // header row.
            if (measures.Count <= 0) return data;

            var counter = 1;
            foreach (var measure in measures)
            {
                var content = counter + ". " + measure.PrecautionComment;
                // A phone of "-" is treated the same as a missing one, so no phone line is added.
                if (measure.Contact != null && !string.IsNullOrEmpty(measure.Contact.Phone) && measure.Contact.Phone != "-")
                    content = $"{content}\nтел. {measure.Contact.Phone}";

                var executors = new List<string>();
                foreach (ResponsiblePerson executor in measure.Executors)
                {
                    var position = executor.PersonPosition;
                    var contacts = executor.PersonContacts;
                    // When every contact's phone is "-", contactText is empty and the position
                    // text is left without a phone suffix.
                    if (contacts.Count > 0)
                    {
                        var contactText =
                            string.Join(", ",
                                contacts.Where(c => c.Phone != "-").Select(contact => contact.Phone));
                        position += !string.IsNullOrEmpty(contactText) ? $", тел. {contactText}" : string.Empty;
                    }

                    executors.Add(position);
                }

                var executorsTable = string.Join(";\n", executors);
                data.Add(new List<string>
                {
                    content,
                    executorsTable
                });
                counter++;
            }

            return data;
        }

        /// <summary>
        /// Wraps the rows in a table whose width type is Pct. Pct widths are in fiftieths of a
        /// percent, so 5000 spans the full text width and each 2500 cell takes half of it.
        /// </summary>
        private static Table GenerateTable(List<List<string>> tableData)
        {
            var table = new Table();
            var properties = new TableProperties();
            var tableWidth = new TableWidth
            {
                Width = "5000",
                Type = TableWidthUnitValues.Pct
            };
            properties.Append(tableWidth);
            table.AppendChild(properties);

            int rowIndex = 0;
            foreach (var row in tableData)
            {
                // Only the header row (index 0) is centered; every data row is left-aligned.
                JustificationValues alignment = rowIndex <= 0 ? JustificationValues.Center : JustificationValues.Left;
                
                table.Append(GenerateRow(row, alignment, "2500", TableWidthUnitValues.Pct));
                rowIndex++;
            }

            return table;
        }

        /// <summary>
        /// Creates one cell per string, each with the given width and shared borders. Each
        /// newline-separated line becomes a left- or center-aligned paragraph, and a null or empty
        /// string passes an empty element list to CreateTableCell.
        /// </summary>
        internal static TableRow GenerateRow(List<string> cellsData, JustificationValues justification, string width, TableWidthUnitValues widthType)
        {
            var row = new TableRow();
            foreach (var cellData in cellsData)
            {
                var elements = new List<OpenXmlElement>();
                if (!string.IsNullOrEmpty(cellData))
                {
                    foreach (var text in cellData.Split('\n'))
                    {
                        elements.Add(OpenXmlWordDocExtension.CreateParagraph(new ParagraphSettings
                        {
                            Text = text,
                            Justification = justification,
                            IsNewLine = false
                        }));
                    }
                }

                row.Append(OpenXmlWordDocExtension.CreateTableCell(
                    new TableCellSettings
                    {
                        Width = width,
                        WidthType = widthType,
                        CellBorders = OpenXmlWordDocExtension.CellBorders,
                        IsResetMarginTopBottom = false
                    }, 
                    elements));
            }

            return row;
        }

        /// <summary>
        /// Appends a titled section with one block per route from the position in _position:
        /// department name, five blank rule lines, the route text and two signature lines with
        /// captions, followed by a time line.
        /// </summary>
        private static void GenerateVgsvSection(OpenXmlElement docBody)
        {
            // Маршрут ВГСВ
            docBody.Append(OpenXmlWordDocExtension.CreateParagraph(new ParagraphSettings
            {
                Text = Vgsv1PathsTitle,
                IsNewLine = false,
                IsNewPage = true
            }));
            var routes = _position.GetRoutes();
            // Without routes only the section title is written.
            if (routes == null) return;

            for (var i = 0; i < routes.Count; i++)
            {
                RouteSettings route = routes[i];
                // The first route follows the title directly; each later route has the new-page
                // flag set so that it starts on its own page.
                bool newPageFlag = i > 0;

                // Номер отделения
                docBody.Append(OpenXmlWordDocExtension.CreateParagraph(new ParagraphSettings
                {
                    Text = GetDepartmentName(route),
                    IsNewLine = false, 
                    IsNewPage = newPageFlag
                }));

                // Заготовка под вставку
                for (int lineIndex = 0; lineIndex < 5; lineIndex++)
                {
                    // Five underscore lines leave room for writing by hand.
                    docBody.Append(OpenXmlWordDocExtension.CreateParagraph(new ParagraphSettings
                    {
                        Text = Line, 
                        IsNewLine = false
                    }));
                }

                // Текст маршрута
                foreach (var row in route.Route.Split('\n'))
                {
                    // Like the path text, the route text is split into one paragraph per line.
                    docBody.Append(OpenXmlWordDocExtension.CreateParagraph(new ParagraphSettings
                    {
                        Text = row,
                        IsNewLine = false
                    }));
                }

                // Подписи
                docBody.Append(OpenXmlWordDocExtension.CreateParagraph(new ParagraphSettings
                {
                    Text = ""
                }));
                // Spacing before and after is set to zero so that the small caption below sits
                // close to the signature line.
                docBody.Append(OpenXmlWordDocExtension.CreateParagraph(new ParagraphSettings
                {
                    Text = "Задание выдал: ___________________________",
                    IsNewLine = false,
                    Spacing = new SpacingBetweenLines() { LineRule = LineSpacingRuleValues.Auto, Before = "0", After = "0" }
                }));
                // The caption is shifted right with spaces, and Preserve keeps those leading
                // spaces.
                docBody.Append(OpenXmlWordDocExtension.CreateParagraph(new ParagraphSettings
                {
                    Text = "                                                      подпись, расшифровка подписи",
                    FontSize = 16, 
                    SpaceMode = SpaceProcessingModeValues.Preserve
                }));
                docBody.Append(OpenXmlWordDocExtension.CreateParagraph(new ParagraphSettings
                {
                    Text = "Задание получил: ___________________________",
                    IsNewLine = false,
                    Spacing = new SpacingBetweenLines() { LineRule = LineSpacingRuleValues.Auto, Before = "0", After = "0" }
                }));
                docBody.Append(OpenXmlWordDocExtension.CreateParagraph(new ParagraphSettings
                {
                    Text = "                                                      подпись, расшифровка подписи",
                    FontSize = 16, 
                    SpaceMode = SpaceProcessingModeValues.Preserve
                }));
                // Blank fields for the hour and minute, filled in by hand.
                docBody.Append(OpenXmlWordDocExtension.CreateParagraph(new ParagraphSettings
                {
                    Text = "______ час. ______  мин."
                }));
            }
        }
    }
}
