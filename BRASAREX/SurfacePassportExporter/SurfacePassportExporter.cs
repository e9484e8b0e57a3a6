/*
 * Fills an Excel template with surface passport values and saves it under a new file name using
 * EPPlus (OfficeOpenXml). The constructor passes the template directory to BaseExporter and calls
 * GetTemplateFile. ExportToExcel then opens the base class's MemStreaem as a package, so that
 * stream must hold the template workbook by then. It writes InputData into fixed cells of one
 * sheet and saves the workbook to the target path. The stream is closed at the end of an export,
 * so each instance supports a single export.
 */
using System.IO;
using System.Linq;

namespace BRASAREX.SurfacePassportExporter
{
    public class SurfacePassportExporter : BaseExporter
    {

        private readonly string _templateDir;
        private string _newFileName;
        private readonly ExcelFileManager _excelManager = new ExcelFileManager();

        private readonly SurfacePassportModel InputData;

        /// <summary>
        /// Exposes the base class's stream, which is closed once ExportToExcel has run.
        /// </summary>
        public MemoryStream ResultStreaem => MemStreaem;


        public SurfacePassportExporter(string templateDir, string newFileName, SurfacePassportModel inputData) : base(templateDir)
        {
            _templateDir = templateDir;
            GetTemplateFile();
            _newFileName = newFileName;
            InputData = inputData;
        }

        public void ExportToExcel()
        {
            // Rewinds the stream so that EPPlus reads the workbook from its start.
            MemStreaem.Seek(0, SeekOrigin.Begin);
            var newFileInfo = new FileInfo(_newFileName);
            // Any existing file at the target path is deleted before the new one is saved.
            if (newFileInfo.Exists)
            {
                newFileInfo.Delete();
            }
            using (var package = new OfficeOpenXml.ExcelPackage(MemStreaem))
            {
                // The sheet name must match exactly, because string.Equals here compares ordinally
                // and is case-sensitive.
                var passportSheet = package.Workbook.Worksheets.FirstOrDefault(w => w.Name.ToString().Equals("Паспорт забоя"));
                FillPassportSheet(passportSheet);

                package.SaveAs(newFileInfo);
                MemStreaem.Seek(0, SeekOrigin.Begin);
                // After Close, any further Seek or read on this stream, including through
                // ResultStreaem, throws ObjectDisposedException.
                MemStreaem.Close();
            }


        }
        private void FillPassportSheet(OfficeOpenXml.ExcelWorksheet sheet)
        {
            // The digits in each property name give the target row, but the column varies: C163
            // goes to J163 and C187 to F187. The three C370 values differ only by their suffix
            // letter, which is the column.
            var cellNum = "C29";
            sheet.Cells[cellNum].Value = InputData.C29;

            cellNum = "C150";
            sheet.Cells[cellNum].Value = InputData.C150;

            cellNum = "J163";
            sheet.Cells[cellNum].Value = InputData.C163;

            cellNum = "J164";
            sheet.Cells[cellNum].Value = InputData.C164;

            cellNum = "J165";
            sheet.Cells[cellNum].Value = InputData.C165;

            cellNum = "J166";
            sheet.Cells[cellNum].Value = InputData.C166;

            cellNum = "J167";
            sheet.Cells[cellNum].Value = InputData.C167;

            cellNum = "J168";
            sheet.Cells[cellNum].Value = InputData.C168;

            cellNum = "J169";
            sheet.Cells[cellNum].Value = InputData.C169;

            cellNum = "J177";
            sheet.Cells[cellNum].Value = InputData.C177;

            cellNum = "J180";
            sheet.Cells[cellNum].Value = InputData.C180;

            cellNum = "F187";
            sheet.Cells[cellNum].Value = InputData.C187;

            cellNum = "J192";
            sheet.Cells[cellNum].Value = InputData.C192;

            cellNum = "G219";
            sheet.Cells[cellNum].Value = InputData.C219;

            cellNum = "J229";
            sheet.Cells[cellNum].Value = InputData.C229;

            cellNum = "J231";
            sheet.Cells[cellNum].Value = InputData.C231;

            cellNum = "J246";
            sheet.Cells[cellNum].Value = InputData.C246;

            cellNum = "J248";
            sheet.Cells[cellNum].Value = InputData.C248;

            cellNum = "J263";
            sheet.Cells[cellNum].Value = InputData.C263;

            cellNum = "H318";
            sheet.Cells[cellNum].Value = InputData.C318;

            cellNum = "J325";
            sheet.Cells[cellNum].Value = InputData.C325;

            cellNum = "J326";
            sheet.Cells[cellNum].Value = InputData.C326;

            cellNum = "J327";
            sheet.Cells[cellNum].Value = InputData.C327;

            cellNum = "J328";
            sheet.Cells[cellNum].Value = InputData.C328;

            cellNum = "J339";
            sheet.Cells[cellNum].Value = InputData.C339;

            cellNum = "J347";
            sheet.Cells[cellNum].Value = InputData.C347;

            cellNum = "F370";
            sheet.Cells[cellNum].Value = InputData.C370F;

            cellNum = "H370";
            sheet.Cells[cellNum].Value = InputData.C370H;

            cellNum = "D370";
            sheet.Cells[cellNum].Value = InputData.C370D;
        }
    }
}
