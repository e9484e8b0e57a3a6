/*
 * Fills a Word report template with the monthly air-requirement tables for the whole mine.
 * PopulateReport opens the given .docx for editing and fills ten tables, found by their position 0
 * to 9 in document order, then saves. Each Populate method first writes the current air-quantity
 * unit into its numbered bookmarks and then builds rows. The work-area to camera tables hand a
 * per-section row-building callback to CreateTableGroupedByLevels, while the level,
 * level-connection and fan tables append rows to the end of the table themselves. Every row
 * creates a new MineSectionCalculation and calls Calculate on it before reading leakage,
 * recirculation or consumption values from that object, so no calculation state is shared between
 * rows. The optional allSections list lets a caller pass its own sections instead of
 * IoC.MineSections.Sections.
 */
using System;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using BRASAREX.WelmeRen.Common;
using TableRow = DocumentFormat.OpenXml.Wordprocessing.TableRow;
using TableCell = DocumentFormat.OpenXml.Wordprocessing.TableCell;

namespace BRASAREX.AirRequirements
{
    using Table = DocumentFormat.OpenXml.Wordprocessing.Table;
    using Document = DocumentFormat.OpenXml.Wordprocessing.Document;

    /// <summary>
    /// Ежемесячный расчёт расхода воздуха
    /// (Белорусский алгоритм) 
    /// </summary>
    class CyrerixMonthlyReport : CyrerixReportBase, IMineSectionReport
    {
        /// <summary>
        /// Resource name of the .docx template this report is filled from, passed up to the base
        /// report class.
        /// </summary>
        public override string ReportTemplateResourceName
        {
            get { return "BRASAREX.AirRequirements.bk_monthly_report.docx"; }
        }

        /// <summary>
        /// Default name offered for the generated file.
        /// </summary>
        public override string ReportFileName
        {
            get { return "Ежемесячный расчет.docx"; }
        }

        /// <summary>
        /// Uses the description|pattern form of Windows file-dialog filters, with the description
        /// in English or Russian depending on the interface language.
        /// </summary>
        public string FileFilter
        {
            get { return IoC.LanguageIsEnglish ? "Word files|*.docx": "Файлы Word|*.docx"; }
        }

        /// <summary>
        /// Report title as shown to the user, chosen by the interface language just like the file
        /// filter.
        /// </summary>
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Monthly ventilation report" : "Ежемесячный расчет расхода воздуха"; }
        }

        public double OrderIndex
        {
            get { return 20; }
        }
        /// <summary>
        /// The section argument is not looked at: the report is offered for any section whenever
        /// the active air calculation method is this Belarusian method.
        /// </summary>
        public bool IsApplicable(MineSection section)
        {
            return AirService.Default.MethodId == CyrerixMethod.IdValue;
        }

        /// <summary>
        /// Only fileName is checked and used; the section is ignored because the report always
        /// covers every section in the mine, and the work is passed on to the base
        /// Generate(string).
        /// </summary>
        public bool Generate(string fileName, MineSection section)
        {
            if (fileName == null) throw new ArgumentNullException("fileName");
            return Generate(fileName);
        }

        /// <summary>
        /// This report has no settings, so Configure does nothing and ShowSubWindow returns no
        /// window.
        /// </summary>
        public bool CanBeConfigured
        {
            get { return false; }
        }

        public void Configure()
        {
        }

        public object ShowSubWindow()
        {
            return null;
        }

        /// <summary>
        /// Opens the file for read-write, fills every table and saves it before the using block
        /// disposes the package; always returns true, so failures show up as exceptions and not as
        /// a false result.
        /// </summary>
        protected override bool PopulateReport(string fileName)
        {
            using (WordprocessingDocument reportDoc = WordprocessingDocument.Open(fileName, true))
            {
                // The table indices below must match the order of tables in the template: 0 work
                // areas, 1 blocks, 2 panel leakage, 3 panels, 4 wing recirculation, 5 wings, 6
                // cameras, 7 levels, 8 level connections, 9 main fans.
                Document document = reportDoc.MainDocumentPart.Document;

                PopulateWorkAreaTable(document, 0, true);
                PopulateBlockTable(document, 1);
                PopulatePanelLeakageTable(document, 2);
                PopulatePanelTable(document, 3);
                // The result is kept because it decides below whether the recirculation part of
                // the template stays in the report.
                bool thereAreSomeWingRecirculationTableRows = PopulateWingRecirculationTable(document, 4);
                PopulateWingTable(document, 5);
                PopulateCameraTable(document, 6);
                PopulateLevelTable(document, 7);
                PopulateLevelConnectionsTable(document, 8);
                PopulateMainFanTable(document, 9);
                
                // Deleting the bookmarked content happens only after all tables are filled, so
                // that if the deleted content holds a table the later tables were still found at
                // their expected indices.
                if (!thereAreSomeWingRecirculationTableRows)
                    document.DeleteBookmarkContent("WingRecirculation");
                    
                document.Save();
            }

            return true;
        }

        /// <summary>
        /// Also used with a different table index and an explicit section list, since it is
        /// internal and takes allSections; addResultQ adds a tenth column with the work area's
        /// final air quantity.
        /// </summary>
        internal void PopulateWorkAreaTable(Document document, int tableIndex, bool addResultQ, System.Collections.Generic.IList<MineSection> allSections = null)
        {
            // Puts the unit text, from the air-quantity unit setting, into the column header
            // bookmark.
            document.SetBookmarkText("AirQuantity1", IoC.UnitStr(AirQQuantity.IdValue));

            // Nine columns are block, work area, six factor columns and their maximum; the result
            // column makes ten.
            int columnCount = addResultQ ? 10 : 9;
            CreateTableGroupedByLevels(document, tableIndex, columnCount, MineSectionTypes.WorkArea, workArea =>
            {
                // The second argument false is passed to Calculate in every table of this report.
                AirConsumption consumption = (new MineSectionCalculation()).Calculate(workArea, false);

                TableRow tableRow = new TableRow();

                // A work area with no parent gets an empty block cell instead of failing on null.
                TableCell cellBlock = (workArea.Parent()?.DisplayName ?? "").CreateTableCell(CellBorders);
                tableRow.Append(cellBlock);

                TableCell cellWorkArea = workArea.DisplayName.CreateTableCell(CellBorders);
                tableRow.Append(cellWorkArea);

                // Each factor column shows the air quantity required by one criterion, read from
                // the calculated consumption by that factor's id.
                double ch4N2Factor = consumption.FactorQ(CH4Factor.IdValue);
                TableCell cellChN2Factor = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, ch4N2Factor, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellChN2Factor);

                double vMinFactor = consumption.FactorQ(VMinFactor.IdValue);
                TableCell cellVminFactor = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, vMinFactor, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellVminFactor);

                double heatFactor = consumption.FactorQ(HeatFactor.IdValue);
                TableCell cellHeatFactor = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, heatFactor, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellHeatFactor);

                double dustFactor = consumption.FactorQ(DustFactor.IdValue);
                TableCell cellDustFactor = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, dustFactor, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellDustFactor);

                double o2Factor = consumption.FactorQ(O2Factor.IdValue);
                TableCell cellO2Factor = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, o2Factor, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellO2Factor);

                double coFactor = consumption.FactorQ(COFactor.IdValue);
                TableCell cellCoFactor = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, coFactor, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellCoFactor);
            
                // The maximum of the six factors, for example factors 2.1, 3.4, 0, 1.0, 0.5 and
                // 0.2 give 3.4; this column is taken from the factor values and not from
                // consumption.MaxQ.
                double maxFactor = (new double[] { ch4N2Factor, vMinFactor, heatFactor, dustFactor, o2Factor, coFactor }).Max();

                TableCell cellMaxFactorQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, maxFactor, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellMaxFactorQ);

                // The final air quantity column is written only when the caller asked for the
                // ten-column layout.
                if (addResultQ)
                {
                    TableCell cellWorkAreaQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, consumption.MaxQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                    tableRow.Append(cellWorkAreaQ);
                }

                return tableRow;
            }, allSections);
        }

        /// <summary>
        /// Fills the five-column block table: block name, sum of child minimum quantities, leakage,
        /// leakage coefficient and the block's final air quantity.
        /// </summary>
        internal void PopulateBlockTable(Document document, int tableIndex, System.Collections.Generic.IList<MineSection> allSections = null)
        {
            if (document.Descendants<Table>().ElementAt(tableIndex) == null)
                return;

            // Three unit bookmarks belong to the headers of this table's quantity columns.
            document.SetBookmarkText("AirQuantity2", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity3", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity4", IoC.UnitStr(AirQQuantity.IdValue));

            CreateTableGroupedByLevels(document, tableIndex, 5, MineSectionTypes.Block, block =>
            {
                // The calculation object is kept in a variable because LeakageQ and
                // LeakageCoefficient are read from it after Calculate.
                MineSectionCalculation calculation = new MineSectionCalculation();
                AirConsumption consumption = calculation.Calculate(block, false);

                TableRow tableRow = new TableRow();

                TableCell cellBlock = block.DisplayName.CreateTableCell(CellBorders);
                tableRow.Append(cellBlock);

                // Adds the MinQ of each direct child section; a block without children shows 0.
                double qMin = block.ChildSections.Select(s => s.MinQ()).DefaultIfEmpty(0).Sum();
                TableCell cellQMin = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, qMin, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellQMin);

                double leakageQ = calculation.LeakageQ;
                TableCell cellLeakageQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, leakageQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellLeakageQ);

                // Rounded to two decimals with Math.Round's default to-even rule, so 1.2345 shows
                // as 1.23; ToString uses the current culture's decimal separator.
                double leakageCoefficient = System.Math.Round(calculation.LeakageCoefficient, 2);
                TableCell cellLeakageCoefficient = leakageCoefficient.ToString().CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellLeakageCoefficient);

                TableCell cellQBlock = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, consumption.MaxQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellQBlock);

                return tableRow;
            }, allSections);
        }

        /// <summary>
        /// Fills the nine-column panel leakage table: panel name, count and leakage for stoppings,
        /// doors and airlocks, then total panel leakage and leakage coefficient.
        /// </summary>
        internal void PopulatePanelLeakageTable(Document document, int tableIndex, System.Collections.Generic.IList<MineSection> allSections = null)
        {
            document.SetBookmarkText("AirQuantity5", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity6", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity7", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity8", IoC.UnitStr(AirQQuantity.IdValue));

            CreateTableGroupedByLevels(document, tableIndex, 9, MineSectionTypes.Panel, panel =>
            {
                MineSectionCalculation calculation = new MineSectionCalculation();
                // Run for its side effect only; SealLeakage, LeakageQ and LeakageCoefficient are
                // then read from this same calculation object.
                calculation.Calculate(panel, false);

                TableRow tableRow = new TableRow();

                TableCell cellPanel = panel.DisplayName.CreateTableCell(CellBorders);
                tableRow.Append(cellPanel);

                // When the panel's leakage was entered by the user, the six seal columns are shown
                // as dashes so the column count stays at nine.
                if (panel.LeakageIsUserDefined())
                {
                    for (int i = 0; i < 6; i++)
                    {
                        TableCell cell = "-".CreateTableCell(CellBorders, JustificationValues.Center);
                        tableRow.Append(cell);
                    }
                }
                else
                {
                    // Seals are the panel's components whose type id is Seal; each is sorted into
                    // at most one of the three groups below.
                    var seals = panel.Components().Where(c => c.TypeId == Seal.IdValue).ToList();

                    // A stopping is a seal with exactly one wall whose type is Stopping.
                    var stoppings = seals.Where(s => s.SealWalls().Count() == 1 && s.SealWalls().First().WallType == SealWallTypes.Stopping).ToList();
                    int stoppingsCount = stoppings.Count;
                    TableCell cellStoppingsCount = stoppingsCount.ToString().CreateTableCell(CellBorders, JustificationValues.Center);
                    tableRow.Append(cellStoppingsCount);
                    // Sum over nullable values skips null entries; with no stoppings the leakage
                    // is written as 0.
                    double? stoppingsLeakage = stoppingsCount > 0 ? stoppings.Sum(s => calculation.SealLeakage(s.Id)) : 0;
                    TableCell cellStoppingsLeakage = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, stoppingsLeakage, true).CreateTableCell(CellBorders, JustificationValues.Center);
                    tableRow.Append(cellStoppingsLeakage);

                    // A door is a seal with exactly one wall that is a single-leaf or double-leaf
                    // door.
                    var doors = seals.Where(s => s.SealWalls().Count() == 1 && (s.SealWalls().First().WallType == SealWallTypes.SingleLeafDoor || s.SealWalls().First().WallType == SealWallTypes.DoubleLeafDoor)).ToList();
                    int doorsCount = doors.Count;
                    TableCell cellDoorsCount = doorsCount.ToString().CreateTableCell(CellBorders, JustificationValues.Center);
                    tableRow.Append(cellDoorsCount);
                    double? doorsLeakage = doorsCount > 0 ? doors.Sum(s => calculation.SealLeakage(s.Id)) : 0;
                    TableCell cellDoorsLeakage = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, doorsLeakage, true).CreateTableCell(CellBorders, JustificationValues.Center);
                    tableRow.Append(cellDoorsLeakage);

                    // An airlock needs more than one wall and the Airlock seal type; seals
                    // matching none of the three rules are not counted in any column.
                    var airlocks = seals.Where(s => s.SealWalls().Count() > 1 && s.SealType() == SealTypes.Airlock).ToList();
                    int airlocksCount = airlocks.Count;
                    TableCell cellAirlocksCount = airlocksCount.ToString().CreateTableCell(CellBorders, JustificationValues.Center);
                    tableRow.Append(cellAirlocksCount);
                    double? airlocksLeakage = airlocksCount > 0 ? airlocks.Sum(s => calculation.SealLeakage(s.Id)) : 0;
                    TableCell cellAirlocksLeakage = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, airlocksLeakage, true).CreateTableCell(CellBorders, JustificationValues.Center);
                    tableRow.Append(cellAirlocksLeakage);
                }
                // The total leakage and coefficient columns are written for both user-defined and
                // calculated leakage.
                double panelLeakageQ = calculation.LeakageQ;
                TableCell cellPanelLeakageQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, panelLeakageQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellPanelLeakageQ);

                double leakageCoefficient = System.Math.Round(calculation.LeakageCoefficient, 2);
                TableCell cellLeakageCoefficient = leakageCoefficient.ToString().CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellLeakageCoefficient);
                
                return tableRow;
            }, allSections);
        }

        /// <summary>
        /// Fills the seven-column panel table: name, child sections' quantity, leakage, leakage
        /// coefficient, their sum, engines' quantity and the panel's final air quantity.
        /// </summary>
        internal void PopulatePanelTable(Document document, int tableIndex, System.Collections.Generic.IList<MineSection> allSections = null)
        {
            document.SetBookmarkText("AirQuantity9", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity10", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity11", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity12", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity13", IoC.UnitStr(AirQQuantity.IdValue));

            CreateTableGroupedByLevels(document, tableIndex, 7, MineSectionTypes.Panel, panel =>
            {
                MineSectionCalculation calculation = new MineSectionCalculation();
                AirConsumption consumption = calculation.Calculate(panel, false);

                TableRow tableRow = new TableRow();

                TableCell cellPanel = panel.DisplayName.CreateTableCell(CellBorders);
                tableRow.Append(cellPanel);

                // Engines are found among the panel's components by type id.
                var engines = panel.Components().Where(c => c.TypeId == Engine.IdValue).ToList();
                // Each engine gets its own CyrerixEngineCalculation, run in the context of this
                // panel, and their MaxQ values are added; a panel without engines gives 0.
                double enginesQ = engines.Count > 0 ? engines.Select(e => new CyrerixEngineCalculation().Calculate(e, panel).MaxQ).Sum() : 0;
                double leakageQ = calculation.LeakageQ;
                // Child sections' quantity comes from the calculation's own child-consumption
                // method, unlike the wing and level tables, which add up child MinQ values.
                double childSectionsQ = calculation.ChildSectionsConsumption(panel, false).MaxQ;

                TableCell cellChildSectionsQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, childSectionsQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellChildSectionsQ);

                TableCell cellLeakageQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, leakageQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellLeakageQ);

                double leakageCoefficient = System.Math.Round(calculation.LeakageCoefficient, 2);
                TableCell cellLeakageCoefficient = leakageCoefficient.ToString().CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellLeakageCoefficient);

                // Sum column is child quantity plus leakage, for example 40 + 5 = 45 in the chosen
                // units.
                TableCell cellQSum = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, childSectionsQ + leakageQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellQSum);

                TableCell cellEnginesQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, enginesQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellEnginesQ);

                TableCell cellPanelQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, consumption.MaxQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellPanelQ);

                return tableRow;
            }, allSections);
        }

        /// <summary>
        /// Builds the six-column wing recirculation table and returns true only when at least one
        /// wing got a row, which tells PopulateReport whether to keep this part of the report.
        /// </summary>
        internal bool PopulateWingRecirculationTable(Document document, int tableIndex, System.Collections.Generic.IList<MineSection> allSections = null)
        {
            document.SetBookmarkText("AirQuantity14", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity15", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity16", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity17", IoC.UnitStr(AirQQuantity.IdValue));

            // Captured by the callback below and set from inside it for each wing that is kept.
            bool thereAreSomeRows = false;
            CreateTableGroupedByLevels(document, tableIndex, 6, MineSectionTypes.Wing, wing =>
            {
                MineSectionCalculation calculation = new MineSectionCalculation();
                // The consumption result is used only for the last column, written when the wing
                // is kept.
                AirConsumption consumption = calculation.Calculate(wing, false);

                TableRow tableRow = new TableRow();

                TableCell cellWing = wing.DisplayName.CreateTableCell(CellBorders);
                tableRow.Append(cellWing);

                double leakageQ = calculation.LeakageQ;
                TableCell cellLeakageQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, leakageQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellLeakageQ);

                double leakageCoefficient = System.Math.Round(calculation.LeakageCoefficient, 2);
                TableCell cellLeakageCoefficient = leakageCoefficient.ToString().CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellLeakageCoefficient);

                // Adds the MinQ of each direct child section of the wing, or 0 when it has none.
                double childSectionsQ = wing.ChildSections.Any() ? wing.ChildSections.Sum(s => s.MinQ()) : 0;

                TableCell cellChildSectionsQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, childSectionsQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellChildSectionsQ);

                double recirculationQ = calculation.RecirculationQ;
                TableCell cellRecircilationQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, recirculationQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellRecircilationQ);

                // Wings whose recirculation quantity is under 0.1, for example 0.05, return null
                // instead of a row, even though their cells were already built.
                if (recirculationQ < 0.1)
                    return null;
                
                double wingQ = consumption.MaxQ;
                TableCell cellWingQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, wingQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellWingQ);

                // Only reached for wings with at least 0.1 of recirculation, so the flag means
                // that some wing recirculates air.
                thereAreSomeRows = true;

                return tableRow;
            }, allSections);

            return thereAreSomeRows;
        }

        /// <summary>
        /// Fills the five-column wing table and builds footnote text for wings that have incoming
        /// air connections.
        /// </summary>
        internal void PopulateWingTable(Document document, int tableIndex, System.Collections.Generic.IList<MineSection> allSections = null)
        {
            document.SetBookmarkText("AirQuantity18", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity19", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity20", IoC.UnitStr(AirQQuantity.IdValue));

            // Both strings are captured by the callback and carry over from one wing to the next,
            // so the star marks and notes add up over the whole table.
            string starStr = " *";
            // Stays empty when no wing has an incoming connection, and the WingNotes bookmark is
            // then left as it is.
            string notesStr = "";

            CreateTableGroupedByLevels(document, tableIndex, 5, MineSectionTypes.Wing, wing =>
            {
                MineSectionCalculation calculation = new MineSectionCalculation();
                AirConsumption consumption = calculation.Calculate(wing, false);

                TableRow tableRow = new TableRow();

                TableCell cellWingName = wing.DisplayName.CreateTableCell(CellBorders);
                tableRow.Append(cellWingName);

                double leakageQ = calculation.LeakageQ;
                TableCell cellLeakageQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, leakageQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellLeakageQ);

                double leakageCoefficient = System.Math.Round(calculation.LeakageCoefficient, 2);
                TableCell cellLeakageCoefficient = leakageCoefficient.ToString().CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellLeakageCoefficient);

                // Adds the MinQ of each direct child section, or 0 when there are none.
                double childSectionsQ = wing.ChildSections.Any() ? wing.ChildSections.Sum(s => s.MinQ()) : 0;

                TableCell cellChildSectionsQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, childSectionsQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellChildSectionsQ);

                double wingQ = consumption.MaxQ;
                string wingQStr = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, wingQ, true);
                // For a connected wing the cell shows the wing's own section consumption and its
                // total, separated by a slash, followed by the current star mark.
                if (wing.InAirConnections().Any())
                {
                    double sectionConsumption = calculation.SectionConsumption(wing, false).MaxQ;
                    wingQStr = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, sectionConsumption, true) + "/" + wingQStr;
                    wingQStr += starStr;

                    // Each connected wing opens a note with its star mark without the leading
                    // space, for example the first connected wing is marked " *" and its note
                    // begins with "*".
                    notesStr += starStr.Trim() + " Связь по воздуху с участком ";
                    // True until the first connected section is written, so a comma goes before
                    // every name except the first.
                    bool f = true;
                    // The star mark grows by one star per incoming connection, so after a first
                    // wing with two connections the next connected wing is marked " ***".
                    foreach (AirConnection inConection in wing.InAirConnections())
                    {
                        MineSection connectedSection = null;
                        // The connected section is whichever end of the connection is not this
                        // wing.
                        if (inConection.SourceSectionId == wing.Id)
                        {
                            connectedSection = IoC.MineSections.Section(inConection.TargetSectionId);
                        }
                        else
                        {
                            connectedSection = IoC.MineSections.Section(inConection.SourceSectionId);
                        }
                        // Connections whose other section cannot be found add no name to the note.
                        if (connectedSection != null)
                        {
                            // The share of air for the connected section is the wing's section
                            // consumption times the connection's QShare, for example 120 × 0.25 =
                            // 30.
                            double connectedUnitConsumption = sectionConsumption * inConection.QShare;
                            string connectedUnitConsumptionStr = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, connectedUnitConsumption, true);
                            if (!f)
                                notesStr += ", ";

                            notesStr += $"'{connectedSection.DisplayName}' ({connectedUnitConsumptionStr} {IoC.UnitStr(AirQQuantity.IdValue)})";
                            f = false;
                        }
                        notesStr += "; ";
                        starStr += "*";
                    }
                }
                TableCell cellWingQ = wingQStr.CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellWingQ);
                return tableRow;
            }, allSections);

            // Written once after all wings are processed, so the notes of every connected wing go
            // into one bookmark.
            if (!string.IsNullOrEmpty(notesStr))
                document.SetBookmarkText("WingNotes", notesStr);
        }

        /// <summary>
        /// Fills the two-column camera table: camera name and its final air quantity.
        /// </summary>
        internal void PopulateCameraTable(Document document, int tableIndex, System.Collections.Generic.IList<MineSection> allSections = null)
        {
            document.SetBookmarkText("AirQuantity21", IoC.UnitStr(AirQQuantity.IdValue));

            CreateTableGroupedByLevels(document, tableIndex, 2, MineSectionTypes.Camera, camera =>
            {
                MineSectionCalculation calculation = new MineSectionCalculation();
                AirConsumption consumption = calculation.Calculate(camera, false);

                TableRow tableRow = new TableRow();

                string nameStr = camera.DisplayName;
                // A star marks a camera that receives air by an incoming connection which targets
                // it and has a share above zero; no note text for the cameras is written here.
                if (camera.InAirConnections().Any(c => c.TargetSectionId == camera.Id && c.QShare > 0))
                    nameStr += " *";
                TableCell cellCamera = nameStr.CreateTableCell(CellBorders);
                tableRow.Append(cellCamera);

                double cameraQ = consumption.MaxQ;
                TableCell cellCameraQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, cameraQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellCameraQ);

                return tableRow;
            }, allSections);
        }

        /// <summary>
        /// Fills the six-column level table by appending one row per level after the rows already
        /// in the template table, without grouping.
        /// </summary>
        internal void PopulateLevelTable(Document document, int tableIndex, System.Collections.Generic.IList<MineSection> allSections = null)
        {
            Table table = null;
            table = document.Descendants<Table>().ElementAt(tableIndex);
            if (table == null)
                return;

            document.SetBookmarkText("AirQuantity22", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity23", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity24", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity25", IoC.UnitStr(AirQQuantity.IdValue));

            // Levels come from the given list, or from all mine sections when none is given, and
            // are sorted by display name with the default string comparer.
            var levels = (allSections ?? IoC.MineSections.Sections)
                .Where(s => s.MineSectionType() == MineSectionTypes.Level)
                .OrderBy(s => s.DisplayName)
                .ToList();

            for (int i = 0; i < levels.Count; i++)
            {
                MineSection level = levels[i];
                MineSectionCalculation calculation = new MineSectionCalculation();
                // Run for its side effect; leakage values are read from this calculation object
                // afterwards.
                calculation.Calculate(level, false);

                var tableRow = new TableRow();

                TableCell cellNodeName = level.DisplayName.CreateTableCell(CellBorders);
                tableRow.Append(cellNodeName);

                double leakageQ = calculation.LeakageQ;
                TableCell cellLeakageQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, leakageQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellLeakageQ);

                double leakageCoefficient = System.Math.Round(calculation.LeakageCoefficient, 2);
                TableCell cellLeakageCoefficient = leakageCoefficient.ToString().CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellLeakageCoefficient);

                // Adds the MinQ of each direct child section of the level, or 0 when it has none.
                double childSectionsQ = level.ChildSections.Any() ? level.ChildSections.Sum(s => s.MinQ()) : 0;
                TableCell cellChildSectionsQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, childSectionsQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellChildSectionsQ);

                // Adds the recirculation quantity of each direct child wing, each from its own
                // calculation; deeper wings are not included.
                double wingsConsumption = 0;
                foreach (var wing in level.ChildSections.Where(s => s.MineSectionType() == MineSectionTypes.Wing).ToList())
                {
                    MineSectionCalculation wingCalculation = new MineSectionCalculation();
                    wingCalculation.Calculate(wing, false);
                    wingsConsumption += wingCalculation.RecirculationQ;
                }
                TableCell cellWingsConsumption = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, wingsConsumption, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellWingsConsumption);

                // The level's own section consumption, without what its connections contribute.
                double personeConsumption = calculation.SectionConsumption(level, false).MaxQ;
                TableCell cellPersoneConsumption = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, personeConsumption, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellPersoneConsumption);

                table.Append(tableRow);
            }
        }

        /// <summary>
        /// Fills the eight-column level connections table, which repeats the level table's columns
        /// except the leakage coefficient and adds the connections' share and the total.
        /// </summary>
        internal void PopulateLevelConnectionsTable(Document document, int tableIndex, System.Collections.Generic.IList<MineSection> allSections = null)
        {
            Table table = null;
            table = document.Descendants<Table>().ElementAt(tableIndex);
            if (table == null)
                return;

            document.SetBookmarkText("AirQuantity26", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity27", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity28", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity29", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity30", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity31", IoC.UnitStr(AirQQuantity.IdValue));

            // The same level selection and order as in the level table, so both tables list the
            // levels alike.
            var levels = (allSections ?? IoC.MineSections.Sections)
                .Where(s => s.MineSectionType() == MineSectionTypes.Level)
                .OrderBy(s => s.DisplayName)
                .ToList();

            for (int i = 0; i < levels.Count; i++)
            {
                MineSection level = levels[i];
                MineSectionCalculation calculation = new MineSectionCalculation();
                // The consumption is kept here because its MaxQ gives both the connections' share
                // and the total column.
                AirConsumption consumption = calculation.Calculate(level, false);

                var tableRow = new TableRow();

                TableCell cellNodeName = level.DisplayName.CreateTableCell(CellBorders);
                tableRow.Append(cellNodeName);

                double leakageQ = calculation.LeakageQ;
                TableCell cellLeakageQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, leakageQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellLeakageQ);

                double childSectionsQ = level.ChildSections.Any() ? level.ChildSections.Sum(s => s.MinQ()) : 0;
                TableCell cellChildSectionsQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, childSectionsQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellChildSectionsQ);

                double wingsConsumption = 0;
                foreach (var wing in level.ChildSections.Where(s => s.MineSectionType() == MineSectionTypes.Wing).ToList())
                {
                    MineSectionCalculation wingCalculation = new MineSectionCalculation();
                    wingCalculation.Calculate(wing, false);
                    wingsConsumption += wingCalculation.RecirculationQ;
                }
                TableCell cellWingsConsumption = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, wingsConsumption, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellWingsConsumption);

                double personeConsumption = calculation.SectionConsumption(level, false).MaxQ;
                TableCell cellPersoneConsumption = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, personeConsumption, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellPersoneConsumption);

                // The share from air connections is the level total minus its own section
                // consumption, for example 150 - 120 = 30.
                double genConnectionsConsumption = consumption.MaxQ - personeConsumption;
                TableCell cellGenConnectionsConsumption = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, genConnectionsConsumption, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellGenConnectionsConsumption);

                double maxQ = consumption.MaxQ;
                TableCell cellMaxQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, maxQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellMaxQ);

                table.Append(tableRow);
            }
        }

        /// <summary>
        /// Fills the main fan table with one row per section that has a fan template, always from
        /// all mine sections since there is no allSections parameter.
        /// </summary>
        internal void PopulateMainFanTable(Document document, int tableIndex)
        {
            Table table = null;
            table = document.Descendants<Table>().ElementAt(tableIndex);
            if (table == null)
                return;

            document.SetBookmarkText("AirQuantity32", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity33", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity34", IoC.UnitStr(AirQQuantity.IdValue));
            // The pressure column has its own unit, taken from the fan pressure quantity.
            document.SetBookmarkText("FanPressure", IoC.UnitStr(FanPressureQuantity.IdValue));

            // A section counts as a fan when FanTemplateId has a value; rows are sorted by display
            // name.
            var fans = IoC.MineSections.Sections
                .Where(s => s.FanTemplateId().HasValue)
                .OrderBy(s => s.DisplayName)
                .ToList();

            for (int i = 0; i < fans.Count; i++)
            {
                MineSection fanSection = fans[i];
                MineSectionCalculation calculation = new MineSectionCalculation();
                AirConsumption consumption = calculation.Calculate(fanSection, false);

                var tableRow = new TableRow();

                TableCell cellFanName = fanSection.DisplayName.CreateTableCell(CellBorders);
                tableRow.Append(cellFanName);

                double maxQ = consumption.MaxQ;
                TableCell cellMaxQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, maxQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellMaxQ);

                double leakageQ = calculation.LeakageQ;
                TableCell cellLeakageQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, leakageQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellLeakageQ);

                // The leakage factor is written as its raw ToString value, without the rounding
                // used for other coefficients.
                double leakageK = fanSection.FanLeakageK();
                TableCell cellLeakageK = leakageK.ToString().CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellLeakageK);

                // Air the fan must move is the factor times the section's final quantity, for
                // example 1.1 × 200 = 220.
                double outsideQ = fanSection.FanLeakageK() * maxQ;
                TableCell cellOutsideQ = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, outsideQ, true).CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellOutsideQ);

                string pressureStr = "-";
                // Pressure is computed only for sections with a resistance, as resistance × Q²;
                // for example R = 0.002 and Q = 220 give 0.002 × 48400 = 96.8, otherwise the cell
                // shows a dash.
                if (fanSection.HasResistance())
                {
                    pressureStr = IoC.UnitDisplayValueStr(FanPressureQuantity.IdValue, fanSection.Resistance() * outsideQ * outsideQ, true);
                }
                TableCell cellPressure = pressureStr.CreateTableCell(CellBorders, JustificationValues.Center);
                tableRow.Append(cellPressure);

                table.Append(tableRow);
            }
        }
    }
}
