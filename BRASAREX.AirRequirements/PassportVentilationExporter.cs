/*
 * Writes one face-passport model into an Excel workbook built from a template and saves it under a
 * new path. The constructor calls GetTemplateFile, and ExportToExcel then reads the template from
 * the base class's MemStreaem. ExportToExcel clears the output path and opens the template as a
 * package. It then finds the sheet by its exact name, has FillPassportSheet copy each model value
 * into its fixed cell, saves, and ends by closing the template stream.
 */
using OfficeOpenXml;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using System.IO;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Writes the values of a single face-passport model into fixed cells of the Паспорт забоя
    /// template sheet.
    /// </summary>
    public class PassportVentilationExporter : BaseExporter
    {
        /// <summary>
        /// Stored here and also passed to the base constructor, which receives the same directory.
        /// </summary>
        private readonly string _templateDir;
        private readonly string _newFileName;
        private readonly PassportVentilationModel InputData;
        readonly ExcelFileManager _excelManager = new ExcelFileManager();
        public PassportVentilationExporter(string templateDir, string newFileName, PassportVentilationModel inputData) : base(templateDir)
        {
            _templateDir = templateDir;
            // Runs after the base constructor has received the template directory and before any
            // export, so MemStreaem is set up by the time ExportToExcel reads it.
            GetTemplateFile();
            _newFileName = newFileName;
            InputData = inputData;
        }

        public void ExportToExcel()
        {
            // The stream is rewound so that ExcelPackage reads the template from its start.
            MemStreaem.Seek(0, SeekOrigin.Begin);
            // The output path is taken as given; a relative name resolves against the process's
            // current directory.
            FileInfo newFile = new FileInfo(_newFileName);
            // Any file already at the output path is deleted before the package is saved there.
            if (newFile.Exists)
            {
                newFile.Delete();
            }
            // The package is built from the template stream, and all cell writes happen on this
            // in-memory copy until SaveAs writes it out to the new file.
            using (var package = new ExcelPackage(MemStreaem))
            {
                var worksheets = package.Workbook.Worksheets;
                // The sheet name must match exactly, case included. If no sheet has that name,
                // FirstOrDefault returns null and the first cell write in FillPassportSheet throws
                // a NullReferenceException.
                var sheet = worksheets.FirstOrDefault(w => w.Name.ToString().Equals("Паспорт забоя"));
                FillPassportSheet(sheet);
                package.SaveAs(newFile);
                // The stream is rewound and then closed inside the using block, so the template
                // stream is finished with once a single export has run.
                MemStreaem.Seek(0, SeekOrigin.Begin);
                MemStreaem.Close();
            }
        }

        /// <summary>
        /// Cell addresses are fixed to the template layout, and model property names do not always
        /// match the column. For example, C158 goes to J158 and C182 goes to F182. Moving a cell in
        /// the template means changing the address here.
        /// </summary>
        private void FillPassportSheet(ExcelWorksheet sheet)
        {
            // currentCell holds only the address being written; each value is set independently,
            // so the order of these assignments does not change the result.
            string currentCell = "C29";
            sheet.Cells[currentCell].Value = InputData.C29;
            currentCell = "C605";
            sheet.Cells[currentCell].Value = InputData.C605;
            currentCell = "J158";
            sheet.Cells[currentCell].Value = InputData.C158;
            currentCell = "J159";
            sheet.Cells[currentCell].Value = InputData.C159;
            currentCell = "J160";
            sheet.Cells[currentCell].Value = InputData.C160;
            currentCell = "J161";
            sheet.Cells[currentCell].Value = InputData.C161;
            currentCell = "J162";
            sheet.Cells[currentCell].Value = InputData.C162;
            currentCell = "J163";
            sheet.Cells[currentCell].Value = InputData.C163;
            currentCell = "J164";
            sheet.Cells[currentCell].Value = InputData.C164;
            currentCell = "J172";
            sheet.Cells[currentCell].Value = InputData.C172;
            currentCell = "J175";
            sheet.Cells[currentCell].Value = InputData.C175;
            currentCell = "F182";
            sheet.Cells[currentCell].Value = InputData.C182;
            currentCell = "J187";
            sheet.Cells[currentCell].Value = InputData.C187;
            // Not every value lands in column J: row 213 uses G, row 322 uses H and row 182 uses
            // F.
            currentCell = "G213";
            sheet.Cells[currentCell].Value = InputData.C213;
            currentCell = "J223";
            sheet.Cells[currentCell].Value = InputData.C223;
            currentCell = "J225";
            sheet.Cells[currentCell].Value = InputData.C225;
            currentCell = "J239";
            sheet.Cells[currentCell].Value = InputData.C239;
            currentCell = "J241";
            sheet.Cells[currentCell].Value = InputData.C241;
            currentCell = "J256";
            sheet.Cells[currentCell].Value = InputData.C256;
            currentCell = "J285";
            sheet.Cells[currentCell].Value = InputData.C285;
            currentCell = "J286";
            sheet.Cells[currentCell].Value = InputData.C286;
            currentCell = "J287";
            sheet.Cells[currentCell].Value = InputData.C287;
            currentCell = "J288";
            sheet.Cells[currentCell].Value = InputData.C288;
            currentCell = "J289";
            sheet.Cells[currentCell].Value = InputData.C289;
            currentCell = "H322";
            sheet.Cells[currentCell].Value = InputData.C322;
            currentCell = "J329";
            sheet.Cells[currentCell].Value = InputData.C329;
            currentCell = "J330";
            sheet.Cells[currentCell].Value = InputData.C330;
            currentCell = "J331";
            sheet.Cells[currentCell].Value = InputData.C331;
            currentCell = "J332";
            sheet.Cells[currentCell].Value = InputData.C332;
            currentCell = "J343";
            sheet.Cells[currentCell].Value = InputData.C343;
            currentCell = "J351";
            sheet.Cells[currentCell].Value = InputData.C351;
            // Unlike the other model properties, the row 372 values each carry the target column
            // as a suffix.
            currentCell = "F372";
            // Row 372 gets three values, in columns F, H and D.
            sheet.Cells[currentCell].Value = InputData.C372F;
            currentCell = "H372";
            sheet.Cells[currentCell].Value = InputData.C372H;
            currentCell = "D372";
            sheet.Cells[currentCell].Value = InputData.C372D;
        }
    }
}
