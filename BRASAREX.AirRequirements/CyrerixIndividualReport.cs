/*
 * Produces the Word report for one mine section and every section below it. Generate stores the
 * section in Section and hands off to the base Generate. PopulateReport reads Section, so it
 * relies on Generate having set it first. For each section type present, PopulateReport fills
 * tables through CyrerixMonthlyReport, then clears the bookmarked part of any group left empty.
 */
using System;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class CyrerixIndividualReport : CyrerixReportBase, IMineSectionReport
    {
        public override string ReportTemplateResourceName => "BRASAREX.AirRequirements.bk_individual_report.docx";

        public override string ReportFileName => "Индивидуальный расчет.docx";

        /// <summary>
        /// The two halves are split on the bar: the left is the label shown and the right is the
        /// file pattern.
        /// </summary>
        public string FileFilter => IoC.LanguageIsEnglish ? "Word files|*.docx" : "Файлы Word|*.docx";

        public string DisplayName =>
            IoC.LanguageIsEnglish
                ? "Ventilation report for a mine section"
                : "Индивидуальный расчет расхода воздуха для участка";

        public double OrderIndex => 21;

        /// <summary>
        /// The report is offered only when the active air-demand method is the Cyrerix one and a
        /// section is selected.
        /// </summary>
        public bool IsApplicable(MineSection section)
        { return AirService.Default.MethodId == CyrerixMethod.IdValue && section != null; }

        public bool Generate(string fileName, MineSection section)
        {
            // This check runs before Section is assigned, so a failed call keeps the previous
            // Section.
            if (fileName == null) throw new ArgumentNullException(nameof(fileName));

            // A null section is accepted here, even though IsApplicable would reject it.
            Section = section;

            return base.Generate(fileName);
        }

        public MineSection Section { get; private set; }

        public bool CanBeConfigured => false;
        public void Configure() { }
        /// <summary>
        /// No sub-window exists for this report, so the caller always gets null.
        /// </summary>
        public object ShowSubWindow()
        {
            return null;
        }

        protected override bool PopulateReport(string fileName)
        {
            using (var wordDoc = WordprocessingDocument.Open(fileName, true))
            {
                var document = wordDoc.MainDocumentPart.Document;
                // With a null or empty name the bookmark is left as the template has it.
                if (!string.IsNullOrEmpty(Section.DisplayName))
                    document.SetBookmarkText("SectionName", Section.DisplayName.ToUpper());
                var allSections = Section.AllChildSections().ToList();
                // The selected section is added so its own type counts along with its
                // descendants'.
                allSections.Add(Section);
                // Each group has a flag that is set only when no section of its type exists. The
                // matching bookmarks are cleared together once every fill call has run.
                var deleteWorkAreas = false;
                if (allSections.Any(s => MineSectionProps.MineSectionType(s) == MineSectionTypes.WorkArea))
                    new CyrerixMonthlyReport().PopulateWorkAreaTable(document, 0, true, allSections);
                else
                    deleteWorkAreas = true;
                var deleteBlocks = false;
                if (allSections.Any(s => MineSectionProps.MineSectionType(s) == MineSectionTypes.Block))
                    new CyrerixMonthlyReport().PopulateBlockTable(document, 1, allSections);
                else
                    deleteBlocks = true;
                var deletePanels = false;
                if (allSections.Any(s => MineSectionProps.MineSectionType(s) == MineSectionTypes.Panel))
                {
                    // Each fill call gets its own fixed number, from 0 through 8, in the order the
                    // groups appear.
                    new CyrerixMonthlyReport().PopulatePanelLeakageTable(document, 2, allSections);
                    new CyrerixMonthlyReport().PopulatePanelTable(document, 3, allSections);
                }
                else deletePanels = true;
                var deleteWings = false;
                var deleteWingRecirculation = false;
                if (allSections.Any(s => MineSectionProps.MineSectionType(s) == MineSectionTypes.Wing))
                {
                    // The recirculation part is cleared when its fill returns false, even though
                    // wings exist. For example, a wing without recirculation data keeps its wing
                    // table but loses that part.
                    deleteWingRecirculation = !new CyrerixMonthlyReport().PopulateWingRecirculationTable(document, 4, allSections);
                    new CyrerixMonthlyReport().PopulateWingTable(document, 5, allSections);
                }
                else deleteWings = true;
                var deleteCameras = false;
                if (allSections.Any(s => MineSectionProps.MineSectionType(s) == MineSectionTypes.Camera))
                    new CyrerixMonthlyReport().PopulateCameraTable(document, 6, allSections);
                else
                    deleteCameras = true;
                var deleteLevels = false;
                if (allSections.Any(s => MineSectionProps.MineSectionType(s) == MineSectionTypes.Level))
                {
                    new CyrerixMonthlyReport().PopulateLevelTable(document, 7, allSections);
                    new CyrerixMonthlyReport().PopulateLevelConnectionsTable(document, 8, allSections);
                }
                else
                    deleteLevels = true;

                if (deleteWorkAreas) document.DeleteBookmarkContent("WorkAreas");
                if (deleteBlocks) document.DeleteBookmarkContent("Blocks");
                if (deletePanels) document.DeleteBookmarkContent("Panels");
                if (deleteWings) document.DeleteBookmarkContent("Wings");
                if (deleteWingRecirculation) document.DeleteBookmarkContent("WingRecirculation");
                if (deleteCameras) document.DeleteBookmarkContent("Cameras");
                if (deleteLevels) document.DeleteBookmarkContent("Levels");
                // The changes are saved before the using block disposes the package. The method
                // returns true whenever no exception is thrown.
                document.Save();
                return true;
            }
        }
    }
}
