/*
 * Fills the Word file at the given path with the annual air-requirement report: eleven template
 * tables, by index 0 to 10, and two pairs of unit-label bookmarks. Generate passes the path to the
 * base ReportGenerator. The PopulateReport override opens the file for editing, fills tables 0, 2
 * and 3 itself, hands the other tables to fresh CyrerixMonthlyReport instances, and then saves.
 * Each local table is built by CreateTableGroupedByLevels from the base class, with a local
 * function that turns one work area or longwall into a row of cells. The report is offered only
 * while the global air method is the Cyrerix one.
 */
using System;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class CyrerixAnnualReport: CyrerixReportBase, IMineSectionReport
    {
        public override string ReportTemplateResourceName => "BRASAREX.AirRequirements.bk_annual_report.docx";

        public override string ReportFileName => "Годовой расчет.docx";

        public string FileFilter => IoC.LanguageIsEnglish ? "Word files|*.docx" : "Файлы Word|*.docx";

        public string DisplayName => IoC.LanguageIsEnglish ? "Annual ventilation report" : "Годовой расчет расхода воздуха";

        public double OrderIndex => 30;

        /// <summary>
        /// The section argument is ignored, so the answer is the same for every section and depends
        /// only on the global air method id.
        /// </summary>
        public bool IsApplicable(MineSection section) => AirService.Default.MethodId == CyrerixMethod.IdValue;

        public bool Generate(string fileName, MineSection section)
        {
            // The section is not used, and only the path goes on to the base generator.
            if (fileName == null) throw new ArgumentNullException(nameof(fileName));
            return base.Generate(fileName);
        }

        /// <summary>
        /// There is nothing to configure: Configure does nothing and ShowSubWindow returns null.
        /// </summary>
        public bool CanBeConfigured => false;

        public void Configure()
        {
        }

        public object ShowSubWindow() => null;

        protected override bool PopulateReport(string fileName)
        {
            // The file is opened writable, and the using declaration disposes the package when
            // PopulateReport returns.
            using var templateDoc = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Open(fileName, true);
            var document = templateDoc.MainDocumentPart!.Document;

            // Table indices follow the table order in the template. Tables 0, 2 and 3 are built
            // here, and every other index is filled by the monthly report's own table builders.
            PopulateWorkAreaLocationsTable(document);
            new CyrerixMonthlyReport().PopulateWorkAreaTable(document, 1, false);
            PopulateFanQTable(document);
            PopulateLongwallTable(document);
            new CyrerixMonthlyReport().PopulateBlockTable(document, 4);
            new CyrerixMonthlyReport().PopulatePanelLeakageTable(document, 5);
            new CyrerixMonthlyReport().PopulatePanelTable(document, 6);
            new CyrerixMonthlyReport().PopulateWingTable(document, 7);
            new CyrerixMonthlyReport().PopulateCameraTable(document, 8);
            new CyrerixMonthlyReport().PopulateLevelTable(document, 9);
            new CyrerixMonthlyReport().PopulateMainFanTable(document, 10);
            // The changed main part is saved here, before the package is disposed at the end of
            // the method.
            document.Save();

            return true;
        }

        private void PopulateWorkAreaLocationsTable(DocumentFormat.OpenXml.Wordprocessing.Document document)
        {
            // Table 0 has three columns: the work area name, its parent's name (empty when there
            // is no parent), and the miner model.
            CreateTableGroupedByLevels(document, 0, 3, MineSectionTypes.WorkArea, WorkAreaRow);

            DocumentFormat.OpenXml.Wordprocessing.TableRow WorkAreaRow(MineSection workArea)
            {
                MineSectionCalculation calculation = new();
                calculation.Calculate(workArea, false);
                var nr = new DocumentFormat.OpenXml.Wordprocessing.TableRow();

                var cellLabels = workArea.DisplayName.CreateTableCell(CellBorders);
                nr.Append(cellLabels);

                var cellCoordinates = (workArea.Parent()?.DisplayName ?? "").CreateTableCell(CellBorders);
                nr.Append(cellCoordinates);

                // Only the first component of Miner type is used, and "-" is shown when there is
                // no miner or it has no model.
                var miner = workArea.Components().FirstOrDefault(c => c.TypeId == Miner.IdValue);
                var cellMinerType = (miner?.MinerModel()?.DisplayName ?? "-").CreateTableCell(CellBorders);
                nr.Append(cellMinerType);

                return nr;
            }
        }

        private void PopulateFanQTable(DocumentFormat.OpenXml.Wordprocessing.Document document)
        {
            // These bookmarks receive the unit labels for air quantity and fan quantity, so the
            // headers match the units of the values below them.
            document.SetBookmarkText("AirQuantity3t1", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("FanQQuantity1", IoC.UnitStr(FanQQuantity.IdValue));
            // Table 2 has six columns: parent name, work area name, leakage coefficient, required
            // fan Q, duty fan Q and section Q.
            CreateTableGroupedByLevels(document, 2, 6, MineSectionTypes.WorkArea, FanQRow);

            DocumentFormat.OpenXml.Wordprocessing.TableRow FanQRow(MineSection workArea)
            {
                var fan = workArea.Components().FirstOrDefault(c => c.TypeId == AuxiliaryFan.IdValue);
                // A null row is skipped by the base method, so work areas without an auxiliary fan
                // are left out. A level whose work areas all lack fans still gets its header row.
                if (fan == null) return null;

                MineSectionCalculation calculation = new();
                var consumption = calculation.Calculate(workArea, false);

                var nr = new DocumentFormat.OpenXml.Wordprocessing.TableRow();

                var cellLabels = (workArea.Parent()?.DisplayName ?? "").CreateTableCell(CellBorders);
                nr.Append(cellLabels);

                var cellCoordinates = workArea.DisplayName.CreateTableCell(CellBorders);
                nr.Append(cellCoordinates);

                var cyrerixDuctMethod = new CyrerixDuctMethod();
                var method = fan.StopeVentMethod();
                // The coefficient stays 1 when the fan's method is neither Force nor Exhaust.
                // Force asks LeakageFactor with true and Exhaust with false.
                double leakage = 1;
                if (method == StopeVentMethods.Force)
                    leakage = cyrerixDuctMethod.LeakageFactor(fan, true);
                else if (method == StopeVentMethods.Exhaust)
                    leakage = cyrerixDuctMethod.LeakageFactor(fan, false);
                // Rounded to two decimals, for example 1.236 becomes 1.24. The ToString call uses
                // the current culture, so the decimal separator may be a comma.
                leakage = Math.Round(leakage, 2);

                var cellLeakageCoefficient = leakage.ToString().CreateTableCell(CellBorders, DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center);
                nr.Append(cellLeakageCoefficient);

                // Required and duty Q both stay 0 for a fan whose method is neither Force nor
                // Exhaust.
                double fanQRequired = 0;
                if (method == StopeVentMethods.Force)
                    fanQRequired = fan.ForceFanRequiredQ();
                else if (method == StopeVentMethods.Exhaust)
                    fanQRequired = fan.ExhaustFanRequiredQ();
                DocumentFormat.OpenXml.Wordprocessing.TableCell cellFanQRequired =
                    IoC.UnitDisplayValueStr(FanQQuantity.IdValue, fanQRequired, true, false).CreateTableCell(CellBorders, DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center);
                nr.Append(cellFanQRequired);

                double fanQForming = 0;
                if (method == StopeVentMethods.Force)
                    fanQForming = fan.ForceFanDutyQ();
                else if (method == StopeVentMethods.Exhaust)
                    fanQForming = fan.ExhaustFanDutyQ();
                DocumentFormat.OpenXml.Wordprocessing.TableCell cellFanQForming =
                    IoC.UnitDisplayValueStr(FanQQuantity.IdValue, fanQForming, true, false).CreateTableCell(CellBorders, DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center);
                nr.Append(cellFanQForming);

                // Section Q is the MaxQ that the work area's own calculation returned.
                var sectionQ = consumption.MaxQ;
                DocumentFormat.OpenXml.Wordprocessing.TableCell cellSectionQ =
                   IoC.UnitDisplayValueStr(AirQQuantity.IdValue, sectionQ, true, false).CreateTableCell(CellBorders, DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center);
                nr.Append(cellSectionQ);

                return nr;
            }
        }

        private void PopulateLongwallTable(DocumentFormat.OpenXml.Wordprocessing.Document document)
        {
            // Both bookmarks receive the same air quantity unit label.
            document.SetBookmarkText("AirQuantity4t1", IoC.UnitStr(AirQQuantity.IdValue));
            document.SetBookmarkText("AirQuantity4t2", IoC.UnitStr(AirQQuantity.IdValue));
            // Table 3 has four columns: longwall name, summed child Q, leakage coefficient and the
            // longwall's own Q.
            CreateTableGroupedByLevels(document, 3, 4, MineSectionTypes.Longwall, LongwallRow);

            DocumentFormat.OpenXml.Wordprocessing.TableRow LongwallRow(MineSection longwall)
            {
                var nr = new DocumentFormat.OpenXml.Wordprocessing.TableRow();

                MineSectionCalculation calculation = new();
                var consumptionCombine = calculation.Calculate(longwall, false);

                var cellLabels = longwall.DisplayName.CreateTableCell(CellBorders);
                nr.Append(cellLabels);

                // Each direct child is calculated with a new MineSectionCalculation and its MaxQ
                // values are summed. For example, children with 12.5 and 7.5 give 20, and a
                // longwall with no children gives 0.
                double sectionQ = longwall.ChildSections.Any() ? longwall.ChildSections.Sum(s => new MineSectionCalculation().Calculate(s, false).MaxQ) : 0;
                DocumentFormat.OpenXml.Wordprocessing.TableCell cellSectionQ =
                    IoC.UnitDisplayValueStr(AirQQuantity.IdValue, sectionQ, true, false).CreateTableCell(CellBorders, DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center);
                nr.Append(cellSectionQ);

                // The coefficient is read from the same calculation instance that computed the
                // longwall's own consumption above.
                var leakage = Math.Round(calculation.LeakageCoefficient, 2);
                var cellLeakageCoefficient = leakage.ToString().CreateTableCell(CellBorders, DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center);
                nr.Append(cellLeakageCoefficient);

                var combineQ = consumptionCombine.MaxQ;
                DocumentFormat.OpenXml.Wordprocessing.TableCell cellQ =
                    IoC.UnitDisplayValueStr(AirQQuantity.IdValue, combineQ, true, false).CreateTableCell(CellBorders, DocumentFormat.OpenXml.Wordprocessing.JustificationValues.Center);
                nr.Append(cellQ);

                return nr;
            }
        }
    }
}
