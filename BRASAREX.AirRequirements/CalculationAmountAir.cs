/*
 * Writes calculation results for a list of section models, plus engine data from EngineService,
 * into an Excel template and saves it as a new file. The constructor passes the template directory
 * to the base exporter and calls GetTemplateFile. ExportToExcel then opens the base MemStreaem as
 * an ExcelPackage, fills four named worksheets in a fixed order and saves the workbook. All fill
 * methods share the InputData models: FillFactorsSectionsName sets CellHeaderName on them, and
 * FillCalculateSheet writes only models where it is set, so the factors sheet must be filled
 * first. Cell addresses are built by joining NumberToLetters output for a column number with a row
 * number.
 */
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using System.IO;

namespace BRASAREX.AirRequirements
{
    public class CalculationAmountAir : BaseExporter
    {
        private readonly string _templateDir;
        private readonly string _newFileName;
        /// <summary>
        /// The same model instances are read by every fill method, and FillFactorsSectionsName
        /// writes CellHeaderName into them, so the caller's objects change during export.
        /// </summary>
        private readonly List<AmountAirSectionModel> InputData;
        /// <summary>
        /// Returns the base exporter's stream, which ExportToExcel rewinds and closes when it
        /// finishes.
        /// </summary>
        public  MemoryStream ResultStreaem => MemStreaem;
        /// <summary>
        /// Converts a column number into the column part of a cell address, which is then joined
        /// with a row number, as in the column for 12 plus "37".
        /// </summary>
        readonly ExcelFileManager _excelManager = new ExcelFileManager();
        public CalculationAmountAir(string templateDir, string newFileName, List<AmountAirSectionModel> inputData) : base(templateDir)
        {
            _templateDir = templateDir;
            GetTemplateFile();
            _newFileName = newFileName;
            InputData = inputData;
        }


        /// <summary>
        /// Fills the template and saves it to _newFileName. It can run only once per instance,
        /// because it closes MemStreaem at the end and a second call would fail at the first Seek.
        /// </summary>
        public void ExportToExcel()
        {
            // The package must read the template from its first byte, so the stream is rewound
            // before it is opened.
            MemStreaem.Seek(0, SeekOrigin.Begin);
            FileInfo newFile = new FileInfo(_newFileName);
            // Any existing file at the target path is removed first, so SaveAs writes a fresh
            // file.
            if (newFile.Exists)
            {
                newFile.Delete();
            }
            using (var package = new ExcelPackage(MemStreaem))
            {
                var worksheets = package.Workbook.Worksheets;
                // With an empty list, no sheet is touched and the template is saved unchanged.
                // This also keeps FillFactorsSectionsName from calling Max on an empty sequence.
                if (InputData.Count > 0)
                {
                    // Sheets are matched by exact name. The factors sheet goes first because it
                    // sets the CellHeaderName values that FillCalculateSheet filters on.
                    var sheet = worksheets.FirstOrDefault(w => w.Name.ToString().Equals("Факторы"));
                    FillFactorsSheet(sheet);

                    sheet = worksheets.FirstOrDefault(w => w.Name.ToString().Equals("Расчет"));
                    FillCalculateSheet(sheet);

                    sheet = worksheets.FirstOrDefault(w => w.Name.ToString().Equals("Техника"));
                    FillTechSheet(sheet);

                    sheet = worksheets.FirstOrDefault(w => w.Name.ToString().Equals("Результаты расчета"));
                    FillResultCalcSheet(sheet);
                }

                // If saving fails, the stream is rewound and the error is passed on to the caller.
                try
                {
                    package.SaveAs(newFile);
                }
                catch (Exception)
                {
                    MemStreaem.Seek(0, SeekOrigin.Begin);
                    throw;
                }
                // After a successful save, the stream is rewound and then closed, so ResultStreaem
                // is no longer usable as an open stream.
                MemStreaem.Seek(0, SeekOrigin.Begin);
                MemStreaem.Close();
            }
        }

        /// <summary>
        /// Writes one row per engine from row 2 down, leaving row 1 as the template has it. Columns
        /// 1 to 5 hold the name, rotation speed, scaled power, scaled cylinder volume and fuel
        /// consumption.
        /// </summary>
        private void FillTechSheet(ExcelWorksheet sheet)
        {
            int rowNumber = 2;
            var engines = EngineService.Default.Engines.ToList();
            foreach (var engine in engines)
            {
                // The column counter restarts for each engine, so every row uses the same five
                // columns.
                int columnNumber = 1;
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber++)) + rowNumber;
                sheet.Cells[currentCell].Value = engine.DisplayName;
                currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber++)) + rowNumber;
                sheet.Cells[currentCell].Value = engine.RotationSpeed;
                currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber++)) + rowNumber;
                // Power is multiplied by 1.3596 before it is written, so a power of 100 is stored
                // as 135.96.
                sheet.Cells[currentCell].Value = engine.Power * 1.3596;
                currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber++)) + rowNumber;
                // Cylinder volume is multiplied by 1000, so 2.5 is stored as 2500.
                sheet.Cells[currentCell].Value = engine.VolumeOfCylinders * 1000;
                currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber)) + rowNumber;
                sheet.Cells[currentCell].Value = engine.FuelConsumption;
                rowNumber++;
            }

        }

        /// <summary>
        /// Lists every model from row 1 down, one row each. The section name goes in column
        /// ColumnNum + 1, and Qmin goes in a single shared column placed after the name columns and
        /// indented with spaces.
        /// </summary>
        private void FillResultCalcSheet(ExcelWorksheet sheet)
        {
            int rowNumber = 1; 
            var distinctColumnsNumbers = InputData.Select(s => s.ColumnNum).Distinct().ToList();
            // maxNum is the count of distinct ColumnNum values, not the largest one. For ColumnNum
            // values 0, 1 and 2 it is 3, so Qmin goes in column 4, right after the deepest name
            // column.
            var maxNum = distinctColumnsNumbers.Count;
            foreach (var model in InputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(1 + model.ColumnNum)) + rowNumber;
                sheet.Cells[currentCell].Value = model.Section.DisplayName;
                // The row advances here, after the name and Qmin have both used the current row.
                currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(1 + maxNum)) + rowNumber++;
                // Qmin is joined to a string, so the cell holds text rather than a number.
                sheet.Cells[currentCell].Value = GetSpaces(model.ColumnNum, maxNum) + model.Qmin;
            }
            // The Qmin column (maxNum + 1) is added to the list so that it is auto-fitted along
            // with the name columns.
            distinctColumnsNumbers.Add(maxNum);
            foreach (var columnsNumber in distinctColumnsNumbers)
            {
                sheet.Column(columnsNumber + 1).AutoFit();
            }
        }

        /// <summary>
        /// Returns three spaces for each level between current + 1 and all. With all = 3, current 0
        /// gives six spaces, current 1 gives three and current 2 gives none. A value where current
        /// + 1 is at least all also gives an empty string, because the loop never runs.
        /// </summary>
        private string GetSpaces(int current, int all)
        {
            current++;
            string result = string.Empty;
            if (current == all) return result;
            for (int i = 0; i < all - current; i++)
            {
                result += "   ";
            }
            return result;
        }

        /// <summary>
        /// Writes per-model values into fixed rows, in blocks that each start at column 12. Within
        /// a block, the column advances only for models that pass that block's test, so passing
        /// models are packed left to right with no gaps. A model can therefore land in different
        /// columns in different blocks. Only models given a CellHeaderName by
        /// FillFactorsSectionsName take part.
        /// </summary>
        private void FillCalculateSheet(ExcelWorksheet sheet)
        {
            // k37
            int columnNumber = 12;
            var notEmptyHeaderInputData = InputData.Where(w => !string.IsNullOrEmpty(w.CellHeaderName)).ToList();
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                // The two values are tested as a sum, so a model whose values cancel, such as 2
                // and -2, is skipped. The 1e-9 margin treats tiny floating-point sums as zero.
                if (Math.Abs(model.CalculationData.K37 + model.CalculationData.K40) > 1e-9)
                {
                    sheet.Cells[currentCell + 37].Value = model.CalculationData.K37;
                    sheet.Cells[currentCell + 40].Value = model.CalculationData.K40;
                    columnNumber++;
                }
            }

            //k50
            columnNumber = 12;
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                if (Math.Abs(model.CalculationData.K52) > 1e-9)
                {
                    sheet.Cells[currentCell + 50].Value = model.CalculationData.K50;
                    sheet.Cells[currentCell + 51].Value = model.CalculationData.K51;
                    sheet.Cells[currentCell + 52].Value = model.CalculationData.K52;
                    columnNumber++;
                }
            }

            //k63
            columnNumber = 12;
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                if (Math.Abs(model.CalculationData.K63 + model.CalculationData.K65) > 1e-9)
                {
                    sheet.Cells[currentCell + 63].Value = model.CalculationData.K63;
                    sheet.Cells[currentCell + 65].Value = model.CalculationData.K65;
                    columnNumber++;
                }
            }

            //k75
            columnNumber = 12;
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                if (Math.Abs(model.CalculationData.K75 + model.CalculationData.K76 + model.CalculationData.K77) > 1e-9)
                {
                    sheet.Cells[currentCell + 75].Value = model.CalculationData.K75;
                    sheet.Cells[currentCell + 76].Value = model.CalculationData.K76;
                    sheet.Cells[currentCell + 77].Value = model.CalculationData.K77;
                    columnNumber++;
                }
            }

            //94, 95, 111
            columnNumber = 12;
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                // A non-empty K94 alone earns the model a column. Rows 95–96 and 111–112 are each
                // filled only when their own pair sums to non-zero, so a column can hold just the
                // K94 text.
                if (!string.IsNullOrEmpty(model.CalculationData.K94))
                {
                    sheet.Cells[currentCell + 94].Value = model.CalculationData.K94;
                    if (Math.Abs(model.CalculationData.K95 + model.CalculationData.K96) > 1e-9)
                    {
                        sheet.Cells[currentCell + 95].Value = model.CalculationData.K95;
                        sheet.Cells[currentCell + 96].Value = model.CalculationData.K96;
                    }
                    if (Math.Abs(model.CalculationData.K111 + model.CalculationData.K112) > 1e-9)
                    {
                        sheet.Cells[currentCell + 111].Value = model.CalculationData.K111;
                        sheet.Cells[currentCell + 112].Value = model.CalculationData.K112;
                    }
                    columnNumber++;
                }
            }

            //127
            columnNumber = 12;
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                if (Math.Abs(model.CalculationData.K127) > 1e-9)
                {
                    sheet.Cells[currentCell + 127].Value = model.CalculationData.K127;
                    columnNumber++;
                }
            }

            //147 
            columnNumber = 12;
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                // An exact comparison with zero is used here, unlike the 1e-9 margin of the other
                // numeric blocks.
                if (model.CalculationData.K147 != 0)
                {
                    sheet.Cells[currentCell + 147].Value = model.CalculationData.K147;
                    columnNumber++;
                }
            }

            //158, 160
            columnNumber = 12;
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                // When K158 is non-empty, K160 is written along with it without any test of its
                // own.
                if (!string.IsNullOrEmpty(model.CalculationData.K158))
                {
                    sheet.Cells[currentCell + 158].Value = model.CalculationData.K158;
                    sheet.Cells[currentCell + 160].Value = model.CalculationData.K160;
                    columnNumber++;
                }
            }

            //169
            columnNumber = 12;
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                if (model.CalculationData.K169 != 0)
                {
                    sheet.Cells[currentCell + 169].Value = model.CalculationData.K169;
                    columnNumber++;
                }
            }

            //188-192
            columnNumber = 12;
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                // The test is an OR: either a non-empty K188 or a non-zero sum of K189 to K192 is
                // enough, and all five rows are then written.
                if (!string.IsNullOrEmpty(model.CalculationData.K188) 
                    || !(Math.Abs(model.CalculationData.K189 + model.CalculationData.K190 + model.CalculationData.K191 + model.CalculationData.K192) <
                    1e-9))
                {
                    sheet.Cells[currentCell + 188].Value = model.CalculationData.K188;
                    sheet.Cells[currentCell + 189].Value = model.CalculationData.K189;
                    sheet.Cells[currentCell + 190].Value = model.CalculationData.K190;
                    sheet.Cells[currentCell + 191].Value = model.CalculationData.K191;
                    sheet.Cells[currentCell + 192].Value = model.CalculationData.K192;
                    columnNumber++;
                }
            }

            //202
            columnNumber = 12;
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                if (Math.Abs(model.CalculationData.K202) > 1e-9)
                {
                    sheet.Cells[currentCell + 202].Value = model.CalculationData.K202;
                    columnNumber++;
                }
            }

            //221-227
            columnNumber = 12;
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                // Both conditions must hold. Row 222 is not written.
                if (!string.IsNullOrEmpty(model.CalculationData.K221) && Math.Abs(model.CalculationData.K223) > 1e-9)
                {
                    sheet.Cells[currentCell + 221].Value = model.CalculationData.K221;
                    sheet.Cells[currentCell + 223].Value = model.CalculationData.K223;
                    columnNumber++;
                }
            }

            //233
            columnNumber = 12;
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                if (Math.Abs(model.CalculationData.K233) > 1e-9)
                {
                    sheet.Cells[currentCell + 233].Value = model.CalculationData.K233;
                    columnNumber++;
                }
            }

            //241-245
            columnNumber = 12;
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                // K242 and K243 are converted to decimal so they can be added to K241. A value
                // outside decimal's range would make Convert.ToDecimal throw.
                if (
                    model.CalculationData.K241 + Convert.ToDecimal(model.CalculationData.K242) +
                    Convert.ToDecimal(model.CalculationData.K243) != 0
                    && Math.Abs(model.CalculationData.K244 + model.CalculationData.K245) > 1e-9)
                {
                    sheet.Cells[currentCell + 241].Value = model.CalculationData.K241;
                    sheet.Cells[currentCell + 242].Value = model.CalculationData.K242;
                    sheet.Cells[currentCell + 243].Value = model.CalculationData.K243;
                    sheet.Cells[currentCell + 244].Value = model.CalculationData.K244;
                    sheet.Cells[currentCell + 245].Value = model.CalculationData.K245;
                    columnNumber++;
                }
            }

            //254-256
            columnNumber = 12;
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                // Both conditions must hold. Row 255 is not written.
                if (!string.IsNullOrEmpty(model.CalculationData.K254) && Math.Abs(model.CalculationData.K256) > 1e-9)
                {
                    sheet.Cells[currentCell + 254].Value = model.CalculationData.K254;
                    sheet.Cells[currentCell + 256].Value = model.CalculationData.K256;
                    columnNumber++;
                }
            }

            //264
            columnNumber = 12;
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                if (model.CalculationData.K264 != 0)
                {
                    sheet.Cells[currentCell + 264].Value = model.CalculationData.K264;
                    columnNumber++;
                }
            }
            //275, 285, 286
            columnNumber = 12;
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                if (Math.Abs(model.CalculationData.K275) > 1e-9)
                {
                    // The value is stored as text with two decimals using the current culture, so
                    // 3.14159 becomes "3.14", or "3,14" under a culture that uses a comma.
                    sheet.Cells[currentCell + 275].Value = model.CalculationData.K275.ToString("0.00");
                    columnNumber++;
                }
            }

            columnNumber = 12;
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                if (Math.Abs(model.CalculationData.K285) > 1e-9)
                {
                    sheet.Cells[currentCell + 285].Value = model.CalculationData.K285.ToString("0.00");
                    columnNumber++;
                }
            }

            columnNumber = 12;
            foreach (var model in notEmptyHeaderInputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNumber));
                if (Math.Abs(model.CalculationData.K286) > 1e-9)
                {
                    sheet.Cells[currentCell + 286].Value = model.CalculationData.K286.ToString("0.00");
                    columnNumber++;
                }
            }
        }
        /// <summary>
        /// Filling the factors sheet consists only of writing the section names, type and flag
        /// marks.
        /// </summary>
        private void FillFactorsSheet(ExcelWorksheet sheet)
        {
            FillFactorsSectionsName(sheet);
        }

        /// <summary>
        /// Writes one row per model from row 2. Each section name goes in column ColumnNum + 2. The
        /// type and flag marks go in fixed columns placed after the section columns. Every model
        /// that has a type or any flag set gets CellHeaderName set to the address of its name cell.
        /// Models with none of these keep whatever CellHeaderName they already had.
        /// </summary>
        private void FillFactorsSectionsName(ExcelWorksheet sheet)
        {
            int rowNumber = 2;
            // The sequence is lazy and is enumerated twice, once by Max and once by the final
            // AutoFit loop.
            var distinctCrossides = InputData.Select(s => s.ColumnNum).Distinct();
            // Example: with ColumnNum values 0 to 3, maxCrossid is 4, so two columns are inserted
            // at column 3 and the type column becomes 2 + 4 = 6.
            var maxCrossid = distinctCrossides.Max() + 1;
            // Inserting maxCrossid - 2 columns shifts the template's columns from 3 onward to the
            // right. This makes room for extra section columns when the largest ColumnNum is 2 or
            // more.
            if (maxCrossid - 2 > 0) sheet.InsertColumn(3, maxCrossid - 2);
            foreach (var model in InputData)
            {
                var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(2 + model.ColumnNum)) + rowNumber;
                var cellName = currentCell;
                sheet.Cells[currentCell].Value = model.Section.DisplayName;
                if (!string.IsNullOrEmpty(model.Type))
                {
                    model.CellHeaderName = cellName;
                    currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(2 + maxCrossid)) + rowNumber;
                    sheet.Cells[currentCell].Value = model.Type;
                }

                // Flag columns are offsets from the type column: Vmp is at +1, then Min through
                // Accumulators at +3 to +10, and +2 is left unwritten. With maxCrossid 4, Vmp goes
                // in column 7 and Accumulators in column 16.
                if (model.Vmp)
                {
                    model.CellHeaderName = cellName;
                    FillCheckCellFactorsSheet(sheet, 2 + maxCrossid + 1, rowNumber);
                }
                if (model.Min)
                {
                    model.CellHeaderName = cellName;
                    FillCheckCellFactorsSheet(sheet, 2 + maxCrossid + 3, rowNumber);
                }

                if (model.Methane)
                {
                    model.CellHeaderName = cellName;
                    FillCheckCellFactorsSheet(sheet, 2 + maxCrossid + 4, rowNumber);
                }
                if (model.People)
                {
                    model.CellHeaderName = cellName;
                    FillCheckCellFactorsSheet(sheet, 2 + maxCrossid + 5, rowNumber);
                }

                if (model.Vv)
                {
                    model.CellHeaderName = cellName;
                    FillCheckCellFactorsSheet(sheet, 2 + maxCrossid + 6, rowNumber);
                }

                if (model.Ice)
                {
                    model.CellHeaderName = cellName;
                    FillCheckCellFactorsSheet(sheet, 2 + maxCrossid + 7, rowNumber);
                }
                if (model.Exchange)
                {
                    model.CellHeaderName = cellName;
                    FillCheckCellFactorsSheet(sheet, 2 + maxCrossid + 8, rowNumber);
                }
                if (model.Welding)
                {
                    model.CellHeaderName = cellName;
                    FillCheckCellFactorsSheet(sheet, 2 + maxCrossid + 9, rowNumber);
                }
                if (model.Accumulators)
                {
                    model.CellHeaderName = cellName;
                    FillCheckCellFactorsSheet(sheet, 2 + maxCrossid + 10, rowNumber);
                }
                rowNumber++;
            }

            // Only the columns that hold section names are auto-fitted.
            foreach (var columnNumber in distinctCrossides)
            {
                sheet.Column(columnNumber + 2).AutoFit();
            }
        }

        /// <summary>
        /// Marks a set flag by writing "+" into the given cell.
        /// </summary>
        private void FillCheckCellFactorsSheet(ExcelWorksheet sheet, int columnNum, int rowNum)
        {
            var currentCell = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum)) + rowNum;
            sheet.Cells[currentCell].Value = "+";
        }
    }
}
