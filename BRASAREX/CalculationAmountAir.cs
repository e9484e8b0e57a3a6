/*
 * Fills a copy of an Excel template with air-calculation data for a list of sections and saves it
 * to a new file. ExportToExcel opens the template stream held by BaseExporter as an EPPlus
 * package. It fills four worksheets found by name, then saves and closes the stream. The factors
 * sheet must be filled first, because it sets CellHeaderName on the entries it marks and the
 * calculation sheet keeps only entries with that name set. The engine sheet takes its rows from
 * ExcelEngineService, not from the input list.
 */
using BRASAREX.WelmeRen.Common;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BRASAREX
{
    public class CalculationAmountAir : BaseExporter
    {
        private readonly string _templateDir;
        private readonly string _newFileName;
        /// <summary>
        /// Section entries shared by every fill method; FillFactorsSectionsName writes
        /// CellHeaderName back into them, so an export changes the objects in this list.
        /// </summary>
        private readonly List<AmountAirSectionModel> InputData;
        public MemoryStream ResultStreaem => MemStreaem;
        /// <summary>
        /// Only NumberToLetters is used from this instance, to turn a column number into the
        /// letters of a cell address.
        /// </summary>
        private readonly ExcelFileManager _excelManager = new ExcelFileManager();
        /// <summary>
        /// GetTemplateFile runs before _newFileName and InputData are assigned, so at that point
        /// both are still null.
        /// </summary>
        public CalculationAmountAir(string templateDir, string newFileName, List<AmountAirSectionModel> inputData) : base(templateDir)
        {
            _templateDir = templateDir;
            this.GetTemplateFile();
            _newFileName = newFileName;
            InputData = inputData;
        }

        public void ExportToExcel()
        {
            // Rewind so the package reads the template from its start rather than from wherever
            // the stream was last left.
            this.MemStreaem.Seek(0, SeekOrigin.Begin);
            // Any existing file at the target path is removed before the package is saved there.
            var file = new FileInfo(_newFileName);
            if (file.Exists)
                file.Delete();
            using (var pck = new ExcelPackage(this.MemStreaem))
            {
                var sheets = pck.Workbook.Worksheets;
                // With an empty list no sheet is touched and the template is saved unchanged; this
                // guard also keeps the Max call in FillFactorsSectionsName from running on an
                // empty sequence, which would throw.
                if (InputData.Count > 0)
                {
                    // Sheets are matched by exact name. The call order matters: FillFactorsSheet
                    // sets the CellHeaderName that FillCalculateSheet filters on.
                    var factorsSheet = sheets.FirstOrDefault(w => w.Name.ToString().Equals("Факторы"));
                    FillFactorsSheet(factorsSheet);

                    var calculateSheet = sheets.FirstOrDefault(w => w.Name.ToString().Equals("Расчет"));
                    FillCalculateSheet(calculateSheet);

                    var techSheet = sheets.FirstOrDefault(w => w.Name.ToString().Equals("Техника"));
                    FillTechSheet(techSheet);

                    var resultCalcSheet = sheets.FirstOrDefault(w => w.Name.ToString().Equals("Результаты расчета"));
                    FillResultCalcSheet(resultCalcSheet);
                }
                // A failed save is passed on to the caller. On both paths the
                // stream is rewound and closed.
                try
                {
                    pck.SaveAs(file);
                }
                catch (Exception)
                {
                    this.MemStreaem.Seek(0, SeekOrigin.Begin);
                    this.MemStreaem.Close();
                    throw;
                }
                this.MemStreaem.Seek(0, SeekOrigin.Begin);
                this.MemStreaem.Close();
            }
                
        }

        /// <summary>
        /// Writes one row per engine from row 2 down, in columns 1 to 5: name, rotation speed,
        /// power times 1.3596, cylinder volume times 1000 and fuel consumption. For example, the
        /// first engine, with power 186 and volume 0.0089, gets 252.8856 and 8.9. colNum restarts
        /// at 1 for each engine and advances after every cell but the last.
        /// </summary>
        private void FillTechSheet(ExcelWorksheet sheet)
        {
            var rowNum = 2;
            var techs = ExcelEngineService.Default.Engines.ToList();
            foreach (var engine in techs)
            {
                var colNum = 1;
                var cellName = _excelManager.NumberToLetters(Convert.ToUInt32(colNum++)) + rowNum;
                sheet.Cells[cellName].Value = engine.DisplayName;
                cellName = _excelManager.NumberToLetters(Convert.ToUInt32(colNum++)) + rowNum;
                sheet.Cells[cellName].Value = engine.RotationSpeed;
                cellName = _excelManager.NumberToLetters(Convert.ToUInt32(colNum++)) + rowNum;
                sheet.Cells[cellName].Value = engine.Power * 1.3596;
                cellName = _excelManager.NumberToLetters(Convert.ToUInt32(colNum++)) + rowNum;
                sheet.Cells[cellName].Value = engine.VolumeOfCylinders * 1000;
                cellName = _excelManager.NumberToLetters(Convert.ToUInt32(colNum)) + rowNum;
                sheet.Cells[cellName].Value = engine.FuelConsumption;
                rowNum++;
            }
        }

        /// <summary>
        /// Lists every entry one per row from row 1. The name goes in column 1 + ColumnNum, so
        /// entries with different ColumnNum values are shifted across. Qmin goes in a shared column
        /// 1 + count, where count is the number of distinct ColumnNum values. Qmin is prefixed with
        /// spaces from GetSpaces, so it is written as text.
        /// </summary>
        private void FillResultCalcSheet(ExcelWorksheet sheet)
        {
            var rowNum = 1;

            var maxNum = InputData.Select(s => s.ColumnNum).Distinct().ToList();
            var count = maxNum.Count;
            foreach (var sectionItem in InputData)
            {
                var cellName = _excelManager.NumberToLetters(Convert.ToUInt32(1 + sectionItem.ColumnNum)) + rowNum;
                sheet.Cells[cellName].Value = sectionItem.Section.DisplayName;
                // rowNum advances only here, after both cells of the entry have been placed on the
                // same row.
                cellName = _excelManager.NumberToLetters(Convert.ToUInt32(1 + count)) + rowNum++;
                sheet.Cells[cellName].Value = GetSpaces(sectionItem.ColumnNum, count) + sectionItem.Qmin;
            }

            // Adding count brings the Qmin column into the autofit pass; sheet.Column takes a
            // 1-based index, hence num + 1.
            maxNum.Add(count);
            foreach (var num in maxNum)
            {
                sheet.Column(num + 1).AutoFit();
            }
        }

        /// <summary>
        /// Returns three spaces for each step between current + 1 and all, so lower ColumnNum
        /// values get more padding. With all = 3, current 0 gives 6 spaces, current 1 gives 3 and
        /// current 2 gives none. Any current at or above all - 1 yields an empty string, because
        /// the loop then runs zero times.
        /// </summary>
        private string GetSpaces(int current, int all)
        {
            current++;
            var space = string.Empty;
            if (current == all) return space;
            for (int k = 0; k < all - current; k++)
            {
                space += "   ";
            }
            return space;
        }

        /// <summary>
        /// Writes the values of entries that have a CellHeaderName into fixed row groups, one
        /// column per entry from column 12. Each group restarts at 12 and advances only for entries
        /// that pass its own non-zero test, so an entry's column can differ between groups. For
        /// example, with three entries where only the second has K37 + K40 equal to zero, rows 37
        /// and 40 get the first entry in column 12 and the third in column 13. A group that all
        /// three pass uses columns 12 to 14.
        /// </summary>
        private void FillCalculateSheet(ExcelWorksheet sheet)
        {          
            var columnNum = 12;
            var inputDataList = InputData.Where(w => !string.IsNullOrEmpty(w.CellHeaderName)).ToList();
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                // The test uses a tolerance of 1e-9 on the absolute value of the sum, so values
                // that cancel out, such as 5 and -5, count as empty and the entry is skipped.
                if ((Math.Abs(model.CalculationData.K37 + model.CalculationData.K40) > 0.000000001))
                {
                    sheet.Cells[cellColumn + 37].Value = model.CalculationData.K37;
                    sheet.Cells[cellColumn + 40].Value = model.CalculationData.K40;
                    columnNum++;
                }
            }

            columnNum = 12;
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                if ((Math.Abs(model.CalculationData.K52) > 0.000000001))
                {
                    sheet.Cells[cellColumn + 50].Value = model.CalculationData.K50;
                    sheet.Cells[cellColumn + 51].Value = model.CalculationData.K51;
                    sheet.Cells[cellColumn + 52].Value = model.CalculationData.K52;
                    columnNum++;
                }
            }

            columnNum = 12;
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                if ((Math.Abs(model.CalculationData.K63 + model.CalculationData.K65) > 0.000000001))
                {
                    sheet.Cells[cellColumn + 63].Value = model.CalculationData.K63;
                    sheet.Cells[cellColumn + 65].Value = model.CalculationData.K65;
                    columnNum++;
                }
            }

            columnNum = 12;
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                if ((Math.Abs(model.CalculationData.K75 + model.CalculationData.K76 + model.CalculationData.K77) > 0.000000001))
                {
                    sheet.Cells[cellColumn + 75].Value = model.CalculationData.K75;
                    sheet.Cells[cellColumn + 76].Value = model.CalculationData.K76;
                    sheet.Cells[cellColumn + 77].Value = model.CalculationData.K77;
                    columnNum++;
                }
            }

            columnNum = 12;
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                // Here a non-empty K94 alone claims the column. Rows 95-96 and 111-112 are filled
                // only when their own sums are non-zero, so they can stay blank in a used column.
                if (!string.IsNullOrEmpty(model.CalculationData.K94))
                {
                    sheet.Cells[cellColumn + 94].Value = model.CalculationData.K94;
                    if ((Math.Abs(model.CalculationData.K95 + model.CalculationData.K96) > 0.000000001))
                    {
                        sheet.Cells[cellColumn + 95].Value = model.CalculationData.K95;
                        sheet.Cells[cellColumn + 96].Value = model.CalculationData.K96;
                    }
                    if ((Math.Abs(model.CalculationData.K111 + model.CalculationData.K112) > 0.000000001))
                    {
                        sheet.Cells[cellColumn + 111].Value = model.CalculationData.K111;
                        sheet.Cells[cellColumn + 112].Value = model.CalculationData.K112;            
                    }
                    columnNum++;
                }
            }

            columnNum = 12;
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                if (Math.Abs(model.CalculationData.K127) > 0.000000001)
                {
                    sheet.Cells[cellColumn + 127].Value = model.CalculationData.K127;
                    columnNum++;
                }
            }

            columnNum = 12;
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                // K147, like K169 and K264 below, is compared with zero exactly rather than
                // against the tolerance.
                if (model.CalculationData.K147!=0)
                {
                    sheet.Cells[cellColumn + 147].Value = model.CalculationData.K147;
                    columnNum++;
                }
            }

            columnNum = 12;
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                if (!string.IsNullOrEmpty(model.CalculationData.K158))
                {                        
                    sheet.Cells[cellColumn + 158].Value = model.CalculationData.K158;
                    // K160 is written whenever K158 is present, without a test of its own.
                    sheet.Cells[cellColumn + 160].Value = model.CalculationData.K160;
                    columnNum++;
                }
            }

            columnNum = 12;
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                if (model.CalculationData.K169!=0)
                {
                    sheet.Cells[cellColumn + 169].Value = model.CalculationData.K169;
                    columnNum++;
                }
            }

            columnNum = 12;
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                // Unlike the earlier groups, this one is entered when either the text K188 is
                // present or the four-value sum is not below the tolerance.
                if (!string.IsNullOrEmpty(model.CalculationData.K188) || !(Math.Abs(model.CalculationData.K189 + model.CalculationData.K190 + model.CalculationData.K191 + model.CalculationData.K192) < 0.000000001))
                {               
                    sheet.Cells[cellColumn + 188].Value = model.CalculationData.K188;
                    sheet.Cells[cellColumn + 189].Value = model.CalculationData.K189;
                    sheet.Cells[cellColumn + 190].Value = model.CalculationData.K190;
                    sheet.Cells[cellColumn + 191].Value = model.CalculationData.K191;
                    sheet.Cells[cellColumn + 192].Value = model.CalculationData.K192;
                    columnNum++;
                }
            }

            columnNum = 12;
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                if ((Math.Abs(model.CalculationData.K202) > 0.000000001))
                {
                    sheet.Cells[cellColumn + 202].Value = model.CalculationData.K202;
                    columnNum++;
                }
            }

            columnNum = 12;
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                if ((!string.IsNullOrEmpty(model.CalculationData.K221) && (Math.Abs(model.CalculationData.K223) > 0.000000001)))
                {              
                    sheet.Cells[cellColumn + 221].Value = model.CalculationData.K221;
                    sheet.Cells[cellColumn + 223].Value = model.CalculationData.K223;
                    columnNum++;
                }
            }

            columnNum = 12;
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                if ((Math.Abs(model.CalculationData.K233) > 0.000000001))
                {
                    sheet.Cells[cellColumn + 233].Value = model.CalculationData.K233;
                    columnNum++;
                }
            }

            columnNum = 12;
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                // K241 is a decimal, so K242 and K243 are cast to decimal for the first test. Both
                // that sum and K244 + K245 must be non-zero.
                if (((model.CalculationData.K241 + (decimal)(model.CalculationData.K242) + (decimal)(model.CalculationData.K243)) != decimal.Zero) && (Math.Abs(model.CalculationData.K244 + model.CalculationData.K245) > 0.000000001))
                {                
                    sheet.Cells[cellColumn + 241].Value = model.CalculationData.K241;
                    sheet.Cells[cellColumn + 242].Value = model.CalculationData.K242;
                    sheet.Cells[cellColumn + 243].Value = model.CalculationData.K243;
                    sheet.Cells[cellColumn + 244].Value = model.CalculationData.K244;
                    sheet.Cells[cellColumn + 245].Value = model.CalculationData.K245;
                    columnNum++;
                }
            }

            columnNum = 12;
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                if (!string.IsNullOrEmpty(model.CalculationData.K254) && (Math.Abs(model.CalculationData.K256) > 0.000000001))
                {
                    sheet.Cells[cellColumn + 254].Value = model.CalculationData.K254;
                    sheet.Cells[cellColumn + 256].Value = model.CalculationData.K256;
                    columnNum++;
                }
            }

            columnNum = 12;
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                if (model.CalculationData.K264!=0)
                {
                    sheet.Cells[cellColumn + 264].Value = model.CalculationData.K264;
                    columnNum++;
                }
            }

            columnNum = 12;
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                if ((Math.Abs(model.CalculationData.K275) > 0.000000001))
                {
                    // This row and the last two receive text with two decimals in the current
                    // culture's format, for example 3.456 becomes 3.46, rather than a number.
                    sheet.Cells[cellColumn + 275].Value = model.CalculationData.K275.ToString("0.00");
                    columnNum++;
                }
            }

            columnNum = 12;
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                if ((Math.Abs(model.CalculationData.K285) > 0.000000001))
                {
                    sheet.Cells[cellColumn + 285].Value = model.CalculationData.K285.ToString("0.00");
                    columnNum++;
                }
            }

            columnNum = 12;
            foreach (var model in inputDataList)
            {
                var cellColumn = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum));
                if ((Math.Abs(model.CalculationData.K286) > 0.000000001))
                {
                    sheet.Cells[cellColumn + 286].Value = model.CalculationData.K286.ToString("0.00");
                    columnNum++;
                }
            }
        }

        private void FillFactorsSheet(ExcelWorksheet sheet)
        {
            FillFactorsSectionsName(sheet);
        }

        /// <summary>
        /// Builds the factor table from row 2, one row per entry. The name goes in column 2 +
        /// ColumnNum, the Type in column 2 + columnNumHeader, and each true flag puts a plus sign
        /// at a fixed offset past that column. Every entry with a Type or any flag gets the address
        /// of its name cell as CellHeaderName, which later decides whether FillCalculateSheet uses
        /// it.
        /// </summary>
        private void FillFactorsSectionsName(ExcelWorksheet sheet)
        {
            var rowNum = 2;
            var maxNum = InputData.Select(s => s.ColumnNum).Distinct();
            var columnNumHeader = 0;
            // columnNumHeader is the highest ColumnNum plus one; Max throws on an empty sequence,
            // which the Count check in ExportToExcel prevents.
            columnNumHeader = maxNum.Max() + 1;
            // Inserting at column 3 moves the template's columns from there rightwards to make
            // room for the name columns. For example, a highest ColumnNum of 3 gives
            // columnNumHeader 4 and inserts 2 columns.
            if (columnNumHeader - 2 > 0) sheet.InsertColumn(3, columnNumHeader-2);
            foreach (var sectionItem in InputData)
            {
                var cellName = _excelManager.NumberToLetters(Convert.ToUInt32(2 + sectionItem.ColumnNum)) + rowNum;
                // cellmodel keeps the name cell address, because cellName is reused for the Type
                // cell.
                var cellmodel = cellName;
                sheet.Cells[cellName].Value = sectionItem.Section.DisplayName;
                if (!string.IsNullOrEmpty(sectionItem.Type))
                {
                    sectionItem.CellHeaderName = cellmodel;
                    cellName = _excelManager.NumberToLetters(Convert.ToUInt32(2 + columnNumHeader)) + rowNum;
                    sheet.Cells[cellName].Value = sectionItem.Type;
                }
                // Flag offsets from the Type column are 1 for Vmp and 3 through 10 for the later
                // flags in order; offset 2 is not written by this method.
                if (sectionItem.Vmp)
                {
                    sectionItem.CellHeaderName = cellmodel;
                    FillCheckCellFactorsSheet(sheet, 2 + columnNumHeader + 1, rowNum);
                }
                    
                if (sectionItem.Min)
                {
                    sectionItem.CellHeaderName = cellmodel;
                    FillCheckCellFactorsSheet(sheet, 2 + columnNumHeader + 3, rowNum);
                }

                if (sectionItem.Methane)
                {
                    sectionItem.CellHeaderName = cellmodel;
                    FillCheckCellFactorsSheet(sheet, 2 + columnNumHeader + 4, rowNum);
                }

                if (sectionItem.People)
                {
                    sectionItem.CellHeaderName = cellmodel;
                    FillCheckCellFactorsSheet(sheet, 2 + columnNumHeader + 5, rowNum);
                }

                if (sectionItem.Vv)
                {
                    sectionItem.CellHeaderName = cellmodel;
                    FillCheckCellFactorsSheet(sheet, 2 + columnNumHeader + 6, rowNum);
                }

                if (sectionItem.Ice)
                {
                    sectionItem.CellHeaderName = cellmodel;
                    FillCheckCellFactorsSheet(sheet, 2 + columnNumHeader + 7, rowNum);
                }

                if (sectionItem.Exchange)
                {
                    sectionItem.CellHeaderName = cellmodel;
                    FillCheckCellFactorsSheet(sheet, 2 + columnNumHeader + 8, rowNum);
                }

                if (sectionItem.Welding)
                {
                    sectionItem.CellHeaderName = cellmodel;
                    FillCheckCellFactorsSheet(sheet, 2 + columnNumHeader + 9, rowNum);
                }

                if (sectionItem.Accumulators)
                {
                    sectionItem.CellHeaderName = cellmodel;
                    FillCheckCellFactorsSheet(sheet, 2 + columnNumHeader + 10, rowNum);
                }


                rowNum++;
            }
            // maxNum is a deferred query, so it is evaluated again here; columns num + 2 are
            // autofit to match where the names were written.
            foreach (var num in maxNum)
            {
                sheet.Column(num + 2).AutoFit();
            }
        }

        /// <summary>
        /// Marks a flag by writing a plus sign into the cell at the given column number and row.
        /// </summary>
        private void FillCheckCellFactorsSheet(ExcelWorksheet sheet, int columnNum, int rowNum)
        {
            var cellName = _excelManager.NumberToLetters(Convert.ToUInt32(columnNum)) + rowNum;
            sheet.Cells[cellName].Value = "+";
        }
    }
}
