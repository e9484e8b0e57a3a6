/*
 * Builds a monthly ventilation journal as an Excel workbook with ClosedXML. The workbook has one
 * landscape A4 sheet with a title, a three-row column header, a block of rows for each mine
 * section and a closing footer. Generate runs the writers in a fixed order. Each writer takes the
 * next free row and returns the row after what it wrote, so the row index is the only state passed
 * between them. Section blocks are written depth-first from the root sections, and each block
 * pairs intake and return stations row by row. The cells are filled from the latest measurement in
 * ReportMonth, which starts as the current month and changes only through Configure.
 */
using ClosedXML.Excel;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BRASAREX.VentJournal
{
    /// <summary>
    /// Implements IMineSectionReport. The labels, flags and Configure are exposed to the host.
    /// Generate builds the file in one pass from IoC.MineSections and IoC.Measurements, filtered by
    /// the ReportMonth held here.
    /// </summary>
    class VentJournalReport : IMineSectionReport
    {
        /// <summary>
        /// Point size for table cells that carry text or values. Purely structural bordered cells,
        /// such as blank filler cells and merge parts, mostly use size 11 instead.
        /// </summary>
        public const int StationTableFontSize = 8;

        /// <summary>
        /// Sets the report to day 1 of the current month. Until Configure succeeds, every
        /// measurement query looks at this calendar month.
        /// </summary>
        public VentJournalReport()
        {
            ReportMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        }

        /// <summary>
        /// The measurement queries compare only Month and Year, so the day part does not narrow the
        /// search. The whole value is also written into the date column of each intake row.
        /// </summary>
        public DateTime ReportMonth { get; private set; }

        public string DisplayName
        {
            // The label is chosen by IoC.LanguageIsEnglish. The sheet name, headers and captions
            // written by Generate are fixed Russian literals whatever this setting is.
            get { return IoC.LanguageIsEnglish ? "Ventilation journal" : "Вентиляционный журнал"; }
        }

        public string FileFilter
        {
            get { return IoC.LanguageIsEnglish ? "Excel files|*.xlsx" : "Файлы Excel|*.xlsx"; }
        }

        public double OrderIndex { get { return 3; } }

        /// <summary>
        /// The argument is not inspected, so any section is accepted, null included.
        /// </summary>
        public bool IsApplicable(MineSection section)
        {
            return true;
        }

        public bool UseWaitingForm { get { return true; } }


        /// <summary>
        /// Writes the whole workbook and saves it to fileName. The section argument is not read:
        /// rows come from every section in IoC.MineSections. The steps must run in this order
        /// because each starts at the row the previous one returned: title at row 1, header at rows
        /// 3 to 5, section data from row 6, then the footer. Any exception from building or saving
        /// propagates to the caller; otherwise the result is always true.
        /// </summary>
        public bool Generate(string fileName, MineSection section)
        {
            XLWorkbook workbook = new XLWorkbook();
            // All content goes on this single worksheet, and its name is fixed.
            IXLWorksheet stationsWorksheet = workbook.Worksheets.Add("Выработки");
            SetStationWorksheetProperties(stationsWorksheet);
            // Returns 3, which leaves row 2 empty between the title and the table header.
            int rowIndex = GenerateStationDataHeader(stationsWorksheet);
            // The header takes three rows, so starting at row 3 the next free row is 6.
            rowIndex = GenerateStationTableHeader(stationsWorksheet, rowIndex);
            // After this call rowIndex is the first row below the last section block, and the
            // footer starts there.
            rowIndex = GenerateStationData(stationsWorksheet, rowIndex);
            GenerateStationTableBottom(stationsWorksheet, rowIndex);

            // Writes the .xlsx to fileName. Nothing is written to disk before this point.
            workbook.SaveAs(fileName);
            return true;
        }

        /// <summary>
        /// Walks the root sections, meaning those without a ParentId, in DisplayName order. Each
        /// call writes that section and then, recursively, its children, so the sheet follows a
        /// depth-first walk of the section tree. With no root sections, rowIndex comes back
        /// unchanged and the footer directly follows the header.
        /// </summary>
        private int GenerateStationData(IXLWorksheet worksheet, int rowIndex)
        {
            foreach (MineSection section in IoC.MineSections.Sections.Where(s => !s.ParentId.HasValue).OrderBy(s => s.DisplayName))
            {
                rowIndex = GenerateStationDataForSection(worksheet, section, rowIndex);
            }

            return rowIndex;
        }

        /// <summary>
        /// Returns the latest measurement of the given type on the station within ReportMonth's
        /// calendar month and year, or null when none exists. Example: with ReportMonth in March
        /// and readings of this type on 3 March, 17 March and 2 April, the 17 March reading is
        /// returned. The April reading is excluded by the month filter.
        /// </summary>
        private Measurement MeasurementByType(IRibItem station, Guid typeId)
        {
            return (from m in IoC.Measurements.MeasurementsByObject(station.Id)
                    where m.Date.Month == ReportMonth.Month && m.Date.Year == ReportMonth.Year
                          && m.TypeId == typeId
                    orderby m.Date descending
                    select m).FirstOrDefault();
        }

        /// <summary>
        /// Uses the same month filter and latest-first order as MeasurementByType, but matches on
        /// the quantity a measurement's type produces rather than on the type id. Any measurement
        /// kind that yields that quantity therefore qualifies. Measurements whose Type() is null
        /// are dropped before QuantityId is read, because the null check comes first in the
        /// condition.
        /// </summary>
        private Measurement MeasurementByResultType(IRibItem station, Guid quantityId)
        {            
            return (from m in IoC.Measurements.MeasurementsByObject(station.Id)
                    where m.Date.Month == ReportMonth.Month && m.Date.Year == ReportMonth.Year
                          && m.Type() != null && m.Type().QuantityId == quantityId
                    orderby m.Date descending
                    select m).FirstOrDefault();
        }

        /// <summary>
        /// Fills the area, speed, optional date and air-flow cells for one station and returns the
        /// flow in internal units. A measurement of the QByVAndS type takes precedence and supplies
        /// both the flow and its own cross area. Otherwise the latest reading whose quantity is air
        /// flow supplies the flow, and the area stays at the rib's cross-section. With no reading
        /// at all, the flow is 0.
        /// </summary>
        private double GenerateQCells(IRibItem station, IXLCell speedCell, IXLCell areaCell, IXLCell dateCell, IXLCell qCell)
        {
            Measurement exprMeasurement = MeasurementByType(station, QByVAndSMeasurementType.IdValue);
            double q = 0;
            // The rib's cross-section is the default area. It is replaced only when the preferred
            // measurement type exists.
            double area = station.Rib.CrossSectionArea();
            // The date cell receives ReportMonth itself, not the date of whichever measurement was
            // chosen.
            DateTime date = ReportMonth;
            if (exprMeasurement != null)
            {
                q = exprMeasurement.MeasuredValue();
                // Both the flow and the area come from the same measurement here, so speed uses
                // the area recorded with that reading.
                area = exprMeasurement.CalculateCrossArea();
            }
            else
            {
                Measurement airMeasurement = MeasurementByResultType(station, AirQQuantity.IdValue);
                // When no air-flow reading exists either, q stays 0. Speed then becomes 0 as well,
                // while the area cell still shows the rib's area.
                q = airMeasurement == null ? 0 : airMeasurement.MeasuredValue();                
            }

            // Speed is flow divided by area, taken in internal units before any display
            // conversion. Example: q = 12 and area = 4 give 3. An area of 0 or below gives 0
            // instead of a division.
            double speed = area > 0 ? q / area : 0;
            // Values pass through IoC.UnitDisplayValue so the cells show the configured display
            // unit. The number format uses the quantity's configured decimal count without a unit
            // suffix, because the unit appears in the column header.
            areaCell.Value = IoC.UnitDisplayValue(RibCrossAreaQuantity.IdValue, area, true);
            areaCell.Style.NumberFormat.Format = NumberFormatStr(RibCrossAreaQuantity.IdValue, false);
            speedCell.Value = IoC.UnitDisplayValue(AirVelocityQuantity.IdValue, speed, true);
            speedCell.Style.NumberFormat.Format = NumberFormatStr(AirVelocityQuantity.IdValue, false);
            // Only intake stations pass a date cell. Return stations pass null, so column 1 gets
            // the date from the intake side of the row.
            if (dateCell != null)
            {
                dateCell.SetValue(date);
                dateCell.Style.DateFormat.Format = "dd.MM";
            }

            qCell.Value = IoC.UnitDisplayValue(AirQQuantity.IdValue, q, true);
            qCell.Style.NumberFormat.Format = NumberFormatStr(AirQQuantity.IdValue, false);
            return q;
        }

        /// <summary>
        /// Writes one table row that pairs the intake station and the return station at the same
        /// index. Either side may be absent when the two lists differ in length; its cells are then
        /// left empty but still bordered and formatted. Intake data fill columns 1 to 6 and return
        /// data fill columns 7 to 11. Gas, temperature and humidity, all taken from the return
        /// station, fill columns 16 to 26. Columns 12 to 15 are only bordered here.
        /// </summary>
        private void GenerateStationDataRow(IXLWorksheet worksheet, List<IRibItem> inStations, List<IRibItem> outStations, int stationIndex, int rowIndex)
        {
            // Column 1 is the date column, filled by GenerateQCells for the intake station only.
            IXLCell cellNumber = worksheet.Cell(rowIndex, 1);
            IXLCell cell2InDesc = worksheet.Cell(rowIndex, 2);
            IXLCell cell3In = worksheet.Cell(rowIndex, 3);
            IXLCell cell4InArea = worksheet.Cell(rowIndex, 4);
            IXLCell cell5InSpeed = worksheet.Cell(rowIndex, 5);
            IXLCell cell6InQ = worksheet.Cell(rowIndex, 6);
            IXLCell cell7OutDesc = worksheet.Cell(rowIndex, 7);
            IXLCell cell8OutNumber = worksheet.Cell(rowIndex, 8);
            IXLCell cell9OutArea = worksheet.Cell(rowIndex, 9);
            IXLCell cell10OutSpeed = worksheet.Cell(rowIndex, 10);
            IXLCell cell11OutQ = worksheet.Cell(rowIndex, 11);
            // Cells are filled by measurement type below, not by the order of these variables: 16
            // CH4, 17 CO2, 18 O2, 19 CO, 20 NO, 21 NO2, 22 NOx, 23 H2S, 24 SO2, 25 temperature, 26
            // humidity. This matches the header labels.
            IXLCell cell16CO = worksheet.Cell(rowIndex, 16);
            IXLCell cell17CO2 = worksheet.Cell(rowIndex, 17);
            IXLCell cell18O2 = worksheet.Cell(rowIndex, 18);
            IXLCell cell19CH2 = worksheet.Cell(rowIndex, 19);
            IXLCell cell20NO = worksheet.Cell(rowIndex, 20);
            IXLCell cell21NO2 = worksheet.Cell(rowIndex, 21);
            IXLCell cell22NOx = worksheet.Cell(rowIndex, 22);
            IXLCell cell23H2S = worksheet.Cell(rowIndex, 23);
            IXLCell cell24SO2 = worksheet.Cell(rowIndex, 24);
            IXLCell cell25T = worksheet.Cell(rowIndex, 25);
            IXLCell cell26H = worksheet.Cell(rowIndex, 26);

            // This guard is needed because the caller's loop runs to the length of the longer
            // list, so this index can be past the end of the intake list.
            if (stationIndex < inStations.Count)
            {
                IRibItem inStation = inStations[stationIndex];
                // Uses the station's location text when it has some. Otherwise, when it is null or
                // empty, the name of the rib carrying the station is used.
                string inDesc = RibItemsProps.StationLocation(inStation);
                if (string.IsNullOrEmpty(inDesc))
                {
                    inDesc = inStation.Rib.Name;
                }
                cell2InDesc.SetValue(inDesc);
                // The station number is written as text, because the cell is styled as a text
                // column.
                cell3In.SetValue(RibItemsProps.StationNumber(inStation));
                GenerateQCells(inStation, cell5InSpeed, cell4InArea, cellNumber, cell6InQ);
            }

            if (stationIndex < outStations.Count)
            {
                // The return side mirrors the intake side, with its own guard against an index
                // beyond the return list.
                IRibItem outStation = outStations[stationIndex];
                string outDesc = RibItemsProps.StationLocation(outStation);
                if (string.IsNullOrEmpty(outDesc))
                {
                    outDesc = outStation.Rib.Name;
                }
                cell7OutDesc.SetValue(outDesc);
                cell8OutNumber.SetValue(RibItemsProps.StationNumber(outStation));
                // The date cell is null here, so a row with only a return station has an empty
                // date column.
                GenerateQCells(outStation, cell10OutSpeed, cell9OutArea, null, cell11OutQ);

                // Each reading below is the latest of its type in ReportMonth. A missing reading
                // leaves the cell empty rather than writing 0.
                Measurement measurement = MeasurementByType(outStation, AirTMeasurementType.IdValue);
                if (measurement != null)
                {
                    cell25T.Value = IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue, measurement.MeasuredValue(), true);
                }

                measurement = MeasurementByType(outStation, HumidityMeasurementType.IdValue);
                if (measurement != null)
                {
                    cell26H.Value = IoC.UnitDisplayValue(AirRelativeHumidityQuantity.IdValue, measurement.MeasuredValue(), true);
                }

                measurement = MeasurementByType(outStation, CH4MeasurementType.IdValue);
                if (measurement != null)
                {
                    cell16CO.Value = IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, measurement.MeasuredValue(), true);
                }
                measurement = MeasurementByType(outStation, CO2MeasurementType.IdValue);
                if (measurement != null)
                {
                    cell17CO2.Value = IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, measurement.MeasuredValue(), true);
                }
                measurement = MeasurementByType(outStation, O2MeasurementType.IdValue);
                if (measurement != null)
                {
                    cell18O2.Value = IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, measurement.MeasuredValue(), true);
                }
                measurement = MeasurementByType(outStation, COMeasurementType.IdValue);
                if (measurement != null)
                {
                    cell19CH2.Value = IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, measurement.MeasuredValue(), true);
                }
                measurement = MeasurementByType(outStation, NOMeasurementType.IdValue);
                if (measurement != null)
                {
                    cell20NO.Value = IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, measurement.MeasuredValue(), true);
                }
                measurement = MeasurementByType(outStation, NO2MeasurementType.IdValue);
                if (measurement != null)
                {
                    cell21NO2.Value = IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, measurement.MeasuredValue(), true);
                }
                measurement = MeasurementByType(outStation, NOxMeasurementType.IdValue);
                if (measurement != null)
                {
                    cell22NOx.Value = IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, measurement.MeasuredValue(), true);
                }
                measurement = MeasurementByType(outStation, H2SMeasurementType.IdValue);
                if (measurement != null)
                {
                    cell23H2S.Value = IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, measurement.MeasuredValue(), true);
                }
                measurement = MeasurementByType(outStation, SO2MeasurementType.IdValue);
                if (measurement != null)
                {
                    cell24SO2.Value = IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, measurement.MeasuredValue(), true);
                }
            }

            // Styling runs after the values and outside the guards, so a side with no station
            // still gets borders and formats. Horizontal alignment and number formats are set
            // after each SetTableCellProperties call, because that helper resets the alignment to
            // centered.
            SetTableCellProperties(cellNumber, XLDataType.DateTime, true, StationTableFontSize);
            SetTableCellProperties(cell2InDesc, XLDataType.Text, true, StationTableFontSize);
            cell2InDesc.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
            SetTableCellProperties(cell3In, XLDataType.Text, true, StationTableFontSize);
            SetTableCellProperties(cell4InArea, XLDataType.Number, true, StationTableFontSize);
            // Number formats are set again here so that empty cells on a missing side carry the
            // same format as filled ones.
            cell4InArea.Style.NumberFormat.Format = NumberFormatStr(RibCrossAreaQuantity.IdValue, false);
            SetTableCellProperties(cell5InSpeed, XLDataType.Number, true, StationTableFontSize);
            cell5InSpeed.Style.NumberFormat.Format = NumberFormatStr(AirVelocityQuantity.IdValue, false);
            SetTableCellProperties(cell6InQ, XLDataType.Number, true, StationTableFontSize);
            cell6InQ.Style.NumberFormat.Format = NumberFormatStr(AirQQuantity.IdValue, false);
            SetTableCellProperties(cell7OutDesc, XLDataType.Text, true, StationTableFontSize);
            cell7OutDesc.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
            SetTableCellProperties(cell8OutNumber, XLDataType.Text, true, StationTableFontSize);
            SetTableCellProperties(cell9OutArea, XLDataType.Number, true, StationTableFontSize);
            cell9OutArea.Style.NumberFormat.Format = NumberFormatStr(RibCrossAreaQuantity.IdValue, false);
            SetTableCellProperties(cell10OutSpeed, XLDataType.Number, true, StationTableFontSize);
            cell10OutSpeed.Style.NumberFormat.Format = NumberFormatStr(AirVelocityQuantity.IdValue, false);
            SetTableCellProperties(cell11OutQ, XLDataType.Number, true, StationTableFontSize);
            cell11OutQ.Style.NumberFormat.Format = NumberFormatStr(AirQQuantity.IdValue, false);
            // On station rows, columns 12 to 15 get only borders at size 11. Their values are
            // written on the section's total row.
            SetTableCellProperties(worksheet.Cell(rowIndex, 12), XLDataType.Number, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 13), XLDataType.Number, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 14), XLDataType.Number, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 15), XLDataType.Number, true, 11);
            SetTableCellProperties(cell16CO, XLDataType.Number, true, StationTableFontSize);
            cell16CO.Style.NumberFormat.Format = NumberFormatStr(GasConcentrationQuantity.IdValue, false);
            SetTableCellProperties(cell17CO2, XLDataType.Number, true, StationTableFontSize);
            cell17CO2.Style.NumberFormat.Format = NumberFormatStr(GasConcentrationQuantity.IdValue, false);
            SetTableCellProperties(cell18O2, XLDataType.Number, true, StationTableFontSize);
            cell18O2.Style.NumberFormat.Format = NumberFormatStr(GasConcentrationQuantity.IdValue, false);
            SetTableCellProperties(cell19CH2, XLDataType.Number, true, StationTableFontSize);
            cell19CH2.Style.NumberFormat.Format = NumberFormatStr(GasConcentrationQuantity.IdValue, false);
            SetTableCellProperties(cell20NO, XLDataType.Number, true, StationTableFontSize);
            cell20NO.Style.NumberFormat.Format = NumberFormatStr(GasConcentrationQuantity.IdValue, false);
            SetTableCellProperties(cell21NO2, XLDataType.Number, true, StationTableFontSize);
            cell21NO2.Style.NumberFormat.Format = NumberFormatStr(GasConcentrationQuantity.IdValue, false);
            SetTableCellProperties(cell22NOx, XLDataType.Number, true, StationTableFontSize);
            cell22NOx.Style.NumberFormat.Format = NumberFormatStr(GasConcentrationQuantity.IdValue, false);
            SetTableCellProperties(cell23H2S, XLDataType.Number, true, StationTableFontSize);
            cell23H2S.Style.NumberFormat.Format = NumberFormatStr(GasConcentrationQuantity.IdValue, false);
            SetTableCellProperties(cell24SO2, XLDataType.Number, true, StationTableFontSize);
            cell24SO2.Style.NumberFormat.Format = NumberFormatStr(GasConcentrationQuantity.IdValue, false);
            SetTableCellProperties(cell25T, XLDataType.Number, true, StationTableFontSize);
            cell25T.Style.NumberFormat.Format = NumberFormatStr(AirTemperatureQuantity.IdValue, false);
            SetTableCellProperties(cell26H, XLDataType.Number, true, StationTableFontSize);
            cell26H.Style.NumberFormat.Format = NumberFormatStr(AirRelativeHumidityQuantity.IdValue, false);
            SetTableCellProperties(worksheet.Cell(rowIndex, 25), XLDataType.Text, true, 11);
        }

        /// <summary>
        /// Writes a section's station rows, its employee-in-charge column and, when the section has
        /// any station, a total row, then returns the next free row. It must run right after
        /// GenerateSectionHeader, because the column-28 merge reaches up to the row just above
        /// startRowIndex, which is the header row.
        /// </summary>
        private int GenerateStationForSection(IXLWorksheet worksheet, MineSection section, int rowIndex)
        {
            // startRowIndex marks the first station row, which the SUM ranges on the total row
            // refer to.
            int startRowIndex = rowIndex;

            // The intake and return lists are paired by position, so the number of rows is the
            // length of the longer list. Example: 3 intake and 5 return stations give 5 rows, and
            // the last two have blank intake columns.
            List<IRibItem> inStations = section.InStations();
            List<IRibItem> outStations = section.OutStations();
            for (int stationIndex = 0; stationIndex < inStations.Count || stationIndex < outStations.Count; stationIndex++)
            {
                GenerateStationDataRow(worksheet, inStations, outStations, stationIndex, rowIndex);
                ++rowIndex;
            }

            int maxStationsNumber = Math.Max(inStations.Count, outStations.Count);
            // The responsible-employee cell starts on the section header row, one row above the
            // first station row. With 5 station rows it spans 6 rows in column 28.
            IXLCell employeeInChargeCell = worksheet.Cell(rowIndex - maxStationsNumber - 1, 28);
            employeeInChargeCell.Style.Alignment.TextRotation = 90;
            // The EmployeeInCharge text goes in the top cell. The merge below stretches it over
            // the whole block.
            employeeInChargeCell.Value = section.EmployeeInCharge();
            // Borders every column-28 cell of the block, the header row included, so the merged
            // area is outlined.
            for (int i = 0; i < maxStationsNumber + 1; i++)
            {
                SetTableCellProperties(worksheet.Cell(rowIndex - i - 1, 28), XLDataType.Text, true, StationTableFontSize);
            }

            // Left alignment and indent are applied after the border loop, because
            // SetTableCellProperties re-centers this cell.
            employeeInChargeCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
            employeeInChargeCell.Style.Alignment.Indent = 1;

            // The column-28 merge covers the header row plus all station rows. With no stations at
            // all it spans only the header row.
            worksheet.Range(rowIndex - maxStationsNumber - 1, 28, rowIndex - 1, 28).Merge();
            // The total row is written only when the section has at least one station. Otherwise
            // the block ends right after the header row and rowIndex is returned as it came in.
            if (inStations.Count + outStations.Count > 0)
            {
                // Column 1 on the total row is bordered but left empty.
                SetTableCellProperties(worksheet.Cell(rowIndex, 1), XLDataType.Text, true, 11);
                IXLCell itogoOutCell = worksheet.Cell(rowIndex, 2);
                itogoOutCell.Value = "Итого:";
                SetTableCellProperties(itogoOutCell, XLDataType.Text, true, StationTableFontSize);
                SetTableCellProperties(worksheet.Cell(rowIndex, 3), XLDataType.Text, true, 11);
                SetTableCellProperties(worksheet.Cell(rowIndex, 4), XLDataType.Text, true, 11);
                SetTableCellProperties(worksheet.Cell(rowIndex, 5), XLDataType.Text, true, 11);
                itogoOutCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
                // Merges columns 2 to 5 under the right-aligned caption, leaving column 6 for the
                // intake total.
                worksheet.Range(rowIndex, 2, rowIndex, 5).Merge();
                IXLCell qSummaInCell = worksheet.Cell(rowIndex, 6);
                // Sums the intake flow column over the intake rows only. Example: startRowIndex 7
                // with 3 intake stations gives SUM(F7:F9), even when return rows continue below.
                qSummaInCell.FormulaA1 = $"SUM(F{startRowIndex}:F{startRowIndex + inStations.Count - 1})";
                SetTableCellProperties(qSummaInCell, XLDataType.Number, true, StationTableFontSize);
                qSummaInCell.Style.NumberFormat.Format = NumberFormatStr(AirQQuantity.IdValue, false);
                IXLCell itogoInCell = worksheet.Cell(rowIndex, 7);
                itogoInCell.Value = "Итого:";
                SetTableCellProperties(itogoInCell, XLDataType.Text, true, StationTableFontSize);
                SetTableCellProperties(worksheet.Cell(rowIndex, 8), XLDataType.Text, true, 11);
                SetTableCellProperties(worksheet.Cell(rowIndex, 9), XLDataType.Text, true, 11);
                SetTableCellProperties(worksheet.Cell(rowIndex, 10), XLDataType.Text, true, 11);
                itogoInCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
                worksheet.Range(rowIndex, 7, rowIndex, 10).Merge();
                IXLCell qSummaOutCell = worksheet.Cell(rowIndex, 11);
                // Sums the return flow column K over the return rows in the same way. Example:
                // startRowIndex 7 with 5 return stations gives SUM(K7:K11).
                qSummaOutCell.FormulaA1 = $"SUM(K{startRowIndex}:K{startRowIndex + outStations.Count - 1})";
                SetTableCellProperties(qSummaOutCell, XLDataType.Number, true, StationTableFontSize);
                qSummaOutCell.Style.NumberFormat.Format = NumberFormatStr(AirQQuantity.IdValue, false);
                IXLCell maxWorkersPerDayCell = worksheet.Cell(rowIndex, 12);
                // Max workers per day is written as a plain number in the integer format "0",
                // without unit conversion.
                maxWorkersPerDayCell.Value = section.MaxWorkersPerDay();
                SetTableCellProperties(maxWorkersPerDayCell, XLDataType.Number, true, StationTableFontSize);
                maxWorkersPerDayCell.Style.NumberFormat.Format = "0";
                IXLCell qPerWorkerCell = worksheet.Cell(rowIndex, 13);
                // The formula is written only when the worker count is positive, so a zero count
                // leaves the cell empty rather than producing a division by zero in Excel.
                // Example: on row 12 the formula is F12/L12, the intake total divided by the
                // worker count.
                if (section.MaxWorkersPerDay() > 0)
                {
                    qPerWorkerCell.FormulaA1 = $"F{rowIndex}/L{rowIndex}";                         
                }
                SetTableCellProperties(qPerWorkerCell, XLDataType.Number, true, StationTableFontSize);
                qPerWorkerCell.Style.NumberFormat.Format = NumberFormatStr(AirQQuantity.IdValue, false);

                IXLCell maxDailyMiningCell = worksheet.Cell(rowIndex, 14);
                // Daily mining is converted to display units before it is written, so the ratio in
                // column 15 divides the intake total by the displayed figure.
                maxDailyMiningCell.Value = IoC.UnitDisplayValue(OreProductionQuantity.IdValue, section.MaxMiningPerDay(), true);
                SetTableCellProperties(maxDailyMiningCell, XLDataType.Number, true, StationTableFontSize);
                maxDailyMiningCell.Style.NumberFormat.Format = NumberFormatStr(OreProductionQuantity.IdValue, false);
                IXLCell qPerDailyCell = worksheet.Cell(rowIndex, 15);
                // Guarded like the per-worker ratio: with zero or negative mining the cell stays
                // empty. Unlike column 13, this cell gets no number format.
                if (section.MaxMiningPerDay() > 0)
                {
                    qPerDailyCell.FormulaA1 = $"F{rowIndex}/N{rowIndex}";
                }
                SetTableCellProperties(qPerDailyCell, XLDataType.Number, true, StationTableFontSize);

                // Borders columns 16 to 26. The merge below then turns them into one blank area on
                // the total row.
                for (int i = 0; i < 11; i++)
                {
                    SetTableCellProperties(worksheet.Cell(rowIndex, i + 16), XLDataType.Text, true, 11);
                }

                worksheet.Range(rowIndex, 16, rowIndex, 26).Merge();

                // rowIndex moves past the total row only when that row was written.
                ++rowIndex;
            }
            return rowIndex;

            
        }

        /// <summary>
        /// Writes the section's title row. Root sections get fixed mine-wide intake/return titles,
        /// while child sections use their upper-cased name. Column 1 and columns 12 to 26 are only
        /// bordered. Column 28 is left for the employee merge in GenerateStationForSection.
        /// </summary>
        private int GenerateSectionHeader(IXLWorksheet worksheet, MineSection section, int rowIndex)
        {
            IXLCell exprSectionHeaderInCell = worksheet.Cell(rowIndex, 1);
            SetTableCellProperties(exprSectionHeaderInCell, XLDataType.Text, true, 11);
            IXLCell sectionHeaderInCell = worksheet.Cell(rowIndex, 2);
            SetTableCellProperties(sectionHeaderInCell, XLDataType.Text, true, 11);
            // The text depends only on ParentId. A child section shows its DisplayName upper-cased
            // with the current culture, followed by the intake word. Every root section shows the
            // same mine-wide title.
            sectionHeaderInCell.Value = section.ParentId.HasValue ? section.DisplayName.ToUpper() + " ПОСТУПАЮЩАЯ" : "ПОСТУПАЮЩИЕ СТРУИ РУДНИКА";
            SetTableCellProperties(worksheet.Cell(rowIndex, 3), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 4), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 5), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 6), XLDataType.Text, true, 11);
            // Merges columns 2 to 6 so the intake title spans the whole intake block. The return
            // title is merged over 7 to 11 in the same way.
            worksheet.Range(rowIndex, 2, rowIndex, 6).Merge();
            IXLCell sectionHeaderOutCell = worksheet.Cell(rowIndex, 7);
            SetTableCellProperties(sectionHeaderOutCell, XLDataType.Text, true, 11);
            sectionHeaderOutCell.Value = section.ParentId.HasValue ? section.DisplayName.ToUpper() + " ИСХОДЯЩАЯ" : "ИСХОДЯЩИЕ СТРУИ РУДНИКА";
            SetTableCellProperties(worksheet.Cell(rowIndex, 8), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 9), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 10), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 11), XLDataType.Text, true, 11);
            worksheet.Range(rowIndex, 7, rowIndex, 11).Merge();
            // The loop covers columns 12 to 26. Column 28 of this row becomes the top of the
            // employee-in-charge merge.
            for (int j = 0; j < 15; j++)
            {
                SetTableCellProperties(worksheet.Cell(rowIndex, 12 + j), XLDataType.Text, true, 11);
            }
            // A section header always takes exactly one row.
            return rowIndex + 1;
        }

        /// <summary>
        /// Recursive walk: the section header, then the section's own stations, then each child in
        /// DisplayName order. Each child's block therefore appears directly beneath its parent's
        /// stations and before the parent's later siblings. ToList takes the ordered children as a
        /// list before recursing into them.
        /// </summary>
        private int GenerateStationDataForSection(IXLWorksheet worksheet, MineSection section, int rowIndex)
        {
            rowIndex = GenerateSectionHeader(worksheet, section, rowIndex);
            rowIndex = GenerateStationForSection(worksheet, section, rowIndex);
            foreach (var childSection in section.ChildSections.OrderBy(s => s.DisplayName).ToList())
            {
                rowIndex = GenerateStationDataForSection(worksheet, childSection, rowIndex);
            }

            return rowIndex;
        }

        /// <summary>
        /// Writes three header rows from rowIndex: group titles, column titles (mostly rotated 90
        /// degrees) and a row numbering the columns 1 to 28. It returns rowIndex + 3. Labels that
        /// have no group title span the first two rows through vertical merges, and group titles
        /// span their columns through horizontal merges. Column widths are set only here, so every
        /// later row inherits them.
        /// </summary>
        private int GenerateStationTableHeader(IXLWorksheet worksheet, int rowIndex)
        {
            IXLCell no1_1Cell = worksheet.Cell(rowIndex, 1);
            no1_1Cell.Value = "Число, месяц, год";
            SetTableCellProperties(no1_1Cell, XLDataType.Text, true, StationTableFontSize);
            no1_1Cell.Style.Alignment.TextRotation = 90;
            // Column 1's label spans both title rows. Row rowIndex + 1 is then given height 100 so
            // the rotated labels fit.
            no1_1Cell.Worksheet.Range(rowIndex, 1, rowIndex + 1, 1).Merge();
            IXLCell no1_2Cell = worksheet.Cell(rowIndex + 1, 1);
            SetTableCellProperties(no1_2Cell, XLDataType.Text, true, 11);
            no1_2Cell.WorksheetRow().Height = 100;
            no1_2Cell.WorksheetColumn().Width = 5;
            IXLCell no2_1Cell = worksheet.Cell(rowIndex + 2, 1);
            // The third header row numbers each column with its own column index. Only this row
            // repeats on printed pages.
            no2_1Cell.SetValue<int>(1);
            SetTableCellProperties(no2_1Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell in2_1Cell = worksheet.Cell(rowIndex, 2);
            in2_1Cell.Value = "Поступающая струя";
            SetTableCellProperties(in2_1Cell, XLDataType.Text, true, StationTableFontSize);
            SetTableCellProperties(worksheet.Cell(rowIndex, 3), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 4), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 5), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 6), XLDataType.Text, true, 11);
            // no1_1Cell.Worksheet is the same worksheet, so this merge acts like worksheet.Range
            // on it.
            no1_1Cell.Worksheet.Range(rowIndex, 2, rowIndex, 6).Merge();
            // Columns 2 and 7 get width 25 for the location text. Most other data columns get
            // width 4, and column 1 gets width 5.
            IXLCell in3_1Cell = worksheet.Cell(rowIndex + 1, 2);            
            in3_1Cell.Value = "Место замера воздуха";
            in3_1Cell.WorksheetColumn().Width = 25;
            SetTableCellProperties(in3_1Cell, XLDataType.Text, true, StationTableFontSize);
            IXLCell in3_2Cell = worksheet.Cell(rowIndex + 2, 2);
            in3_2Cell.SetValue<int>(2);
            SetTableCellProperties(in3_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell in4_1Cell = worksheet.Cell(rowIndex + 1, 3);
            in4_1Cell.Value = "Номер замерной станции";
            in4_1Cell.Style.Alignment.TextRotation = 90;
            SetTableCellProperties(in4_1Cell, XLDataType.Text, true, StationTableFontSize);
            in4_1Cell.WorksheetColumn().Width = 4;
            IXLCell in4_2Cell = worksheet.Cell(rowIndex + 2, 3);
            in4_2Cell.SetValue<int>(3);
            SetTableCellProperties(in4_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell in5_1Cell = worksheet.Cell(rowIndex + 1, 4);
            // The unit from IoC.UnitStr is appended to the label, because the data cells use
            // number formats without units.
            in5_1Cell.Value = "Сечение замерной станции " + IoC.UnitStr(RibCrossAreaQuantity.IdValue);
            in5_1Cell.Style.Alignment.TextRotation = 90;
            SetTableCellProperties(in5_1Cell, XLDataType.Text, true, StationTableFontSize);
            in5_1Cell.WorksheetColumn().Width = 4;
            IXLCell in5_2Cell = worksheet.Cell(rowIndex + 2, 4);
            in5_2Cell.SetValue<int>(4);
            SetTableCellProperties(in5_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell in6_1Cell = worksheet.Cell(rowIndex + 1, 5);
            in6_1Cell.Value = "Скорость воздуха " + IoC.UnitStr(AirVelocityQuantity.IdValue);
            in6_1Cell.Style.Alignment.TextRotation = 90;
            SetTableCellProperties(in6_1Cell, XLDataType.Text, true, StationTableFontSize);
            in6_1Cell.WorksheetColumn().Width = 4;
            IXLCell in6_2Cell = worksheet.Cell(rowIndex + 2, 5);
            in6_2Cell.SetValue<int>(5);
            SetTableCellProperties(in6_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell in7_1Cell = worksheet.Cell(rowIndex + 1, 6);
            in7_1Cell.Value = "Расход воздуха " + IoC.UnitStr(AirQQuantity.IdValue);
            in7_1Cell.Style.Alignment.TextRotation = 90;
            SetTableCellProperties(in7_1Cell, XLDataType.Text, true, StationTableFontSize);
            in7_1Cell.WorksheetColumn().Width = 4;
            IXLCell in7_2Cell = worksheet.Cell(rowIndex + 2, 6);
            in7_2Cell.SetValue<int>(6);
            SetTableCellProperties(in7_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell out2_1Cell = worksheet.Cell(rowIndex, 7);
            out2_1Cell.Value = "Исходящая струя";
            SetTableCellProperties(out2_1Cell, XLDataType.Text, true, StationTableFontSize);
            SetTableCellProperties(worksheet.Cell(rowIndex, 8), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 9), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 10), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 11), XLDataType.Text, true, 11);
            no1_1Cell.Worksheet.Range(rowIndex, 7, rowIndex, 11).Merge();

            IXLCell out3_1Cell = worksheet.Cell(rowIndex + 1, 7);
            out3_1Cell.Value = "Место замера воздуха";
            out3_1Cell.WorksheetColumn().Width = 25;
            SetTableCellProperties(out3_1Cell, XLDataType.Text, true, StationTableFontSize);
            IXLCell out3_2Cell = worksheet.Cell(rowIndex + 2, 7);
            out3_2Cell.SetValue<int>(7);
            SetTableCellProperties(out3_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell out4_1Cell = worksheet.Cell(rowIndex + 1, 8);
            out4_1Cell.Value = "Номер замерной станции";
            out4_1Cell.Style.Alignment.TextRotation = 90;
            SetTableCellProperties(out4_1Cell, XLDataType.Text, true, StationTableFontSize);
            out4_1Cell.WorksheetColumn().Width = 4;
            IXLCell out4_2Cell = worksheet.Cell(rowIndex + 2, 8);
            out4_2Cell.SetValue<int>(8);
            SetTableCellProperties(out4_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell out5_1Cell = worksheet.Cell(rowIndex + 1, 9);
            out5_1Cell.Value = "Сечение замерной станции " + IoC.UnitStr(RibCrossAreaQuantity.IdValue);
            out5_1Cell.Style.Alignment.TextRotation = 90;
            SetTableCellProperties(out5_1Cell, XLDataType.Text, true, StationTableFontSize);
            out5_1Cell.WorksheetColumn().Width = 4;
            IXLCell out5_2Cell = worksheet.Cell(rowIndex + 2, 9);
            out5_2Cell.SetValue<int>(9);
            SetTableCellProperties(out5_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell out6_1Cell = worksheet.Cell(rowIndex + 1, 10);
            out6_1Cell.Value = "Скорость воздуха " + IoC.UnitStr(AirVelocityQuantity.IdValue);
            out6_1Cell.Style.Alignment.TextRotation = 90;
            SetTableCellProperties(out6_1Cell, XLDataType.Text, true, StationTableFontSize);
            out6_1Cell.WorksheetColumn().Width = 4;
            IXLCell out6_2Cell = worksheet.Cell(rowIndex + 2, 10);
            out6_2Cell.SetValue<int>(10);
            SetTableCellProperties(out6_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell out7_1Cell = worksheet.Cell(rowIndex + 1, 11);
            out7_1Cell.Value = "Расход воздуха " + IoC.UnitStr(AirQQuantity.IdValue);
            out7_1Cell.Style.Alignment.TextRotation = 90;
            SetTableCellProperties(out7_1Cell, XLDataType.Text, true, StationTableFontSize);
            out7_1Cell.WorksheetColumn().Width = 4;
            IXLCell out7_2Cell = worksheet.Cell(rowIndex + 2, 11);
            out7_2Cell.SetValue<int>(11);
            SetTableCellProperties(out7_2Cell, XLDataType.Number, true, StationTableFontSize);


            // Columns 12 to 15 have no group title. Each label is merged over both title rows
            // instead.
            IXLCell out8_1Cell = worksheet.Cell(rowIndex, 12);
            out8_1Cell.Value = "Макс. подземных рабочих за смену в отчетный месяц";
            out8_1Cell.Style.Alignment.TextRotation = 90;
            SetTableCellProperties(out8_1Cell, XLDataType.Text, true, StationTableFontSize);
            SetTableCellProperties(worksheet.Cell(rowIndex + 1, 12), XLDataType.Text, true, StationTableFontSize);
            worksheet.Range(rowIndex, 12, rowIndex + 1, 12).Merge();
            out8_1Cell.WorksheetColumn().Width = 4;
            IXLCell out8_2Cell = worksheet.Cell(rowIndex + 2, 12);
            out8_2Cell.SetValue<int>(12);
            SetTableCellProperties(out8_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell out9_1Cell = worksheet.Cell(rowIndex, 13);
            out9_1Cell.Value = "Кол-во воздуха на одного подземного рабочего " + IoC.UnitStr(AirQQuantity.IdValue);
            out9_1Cell.Style.Alignment.TextRotation = 90;
            // This label and the one in column 15 are styled with a literal 8, which equals
            // StationTableFontSize.
            SetTableCellProperties(out9_1Cell, XLDataType.Text, true, 8);
            SetTableCellProperties(worksheet.Cell(rowIndex + 1, 13), XLDataType.Text, true, 8);
            worksheet.Range(rowIndex, 13, rowIndex + 1, 13).Merge();
            out9_1Cell.WorksheetColumn().Width = 4;
            IXLCell out9_2Cell = worksheet.Cell(rowIndex + 2, 13);
            out9_2Cell.SetValue<int>(13);
            SetTableCellProperties(out9_2Cell, XLDataType.Number, true, StationTableFontSize);


            IXLCell out10_1Cell = worksheet.Cell(rowIndex, 14);
            out10_1Cell.Value = "Максимальная суточная добыча за отчетный месяц " + IoC.UnitStr(OreProductionQuantity.IdValue);
            out10_1Cell.Style.Alignment.TextRotation = 90;
            SetTableCellProperties(out10_1Cell, XLDataType.Text, true, StationTableFontSize);
            SetTableCellProperties(worksheet.Cell(rowIndex + 1, 14), XLDataType.Text, true, StationTableFontSize);
            worksheet.Range(rowIndex, 14, rowIndex + 1, 14).Merge();
            out10_1Cell.WorksheetColumn().Width = 4;
            IXLCell out10_2Cell = worksheet.Cell(rowIndex + 2, 14);
            out10_2Cell.SetValue<int>(14);
            SetTableCellProperties(out10_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell out11_1Cell = worksheet.Cell(rowIndex, 15);
            out11_1Cell.Value = "Кол-во воздуха на единицу суточной добычи " + IoC.UnitStr(AirQQuantity.IdValue);
            out11_1Cell.Style.Alignment.TextRotation = 90;
            SetTableCellProperties(out11_1Cell, XLDataType.Text, true, 8);
            SetTableCellProperties(worksheet.Cell(rowIndex + 1, 15), XLDataType.Text, true, 8);
            worksheet.Range(rowIndex, 15, rowIndex + 1, 15).Merge();
            out11_1Cell.WorksheetColumn().Width = 4;
            IXLCell out11_2Cell = worksheet.Cell(rowIndex + 2, 15);
            out11_2Cell.SetValue<int>(15);
            SetTableCellProperties(out11_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell gas1_1Cell = worksheet.Cell(rowIndex, 16);
            // The gas group title is merged across columns 16 to 24, above the individual gas
            // labels in the next row.
            gas1_1Cell.Value = "Содержание на исходящей струе " + IoC.UnitStr(GasConcentrationQuantity.IdValue);
            SetTableCellProperties(gas1_1Cell, XLDataType.Text, true, StationTableFontSize);
            SetTableCellProperties(worksheet.Cell(rowIndex, 17), XLDataType.Text, true, StationTableFontSize);
            SetTableCellProperties(worksheet.Cell(rowIndex, 18), XLDataType.Text, true, StationTableFontSize);
            SetTableCellProperties(worksheet.Cell(rowIndex, 19), XLDataType.Text, true, 8);
            SetTableCellProperties(worksheet.Cell(rowIndex, 20), XLDataType.Text, true, 8);
            SetTableCellProperties(worksheet.Cell(rowIndex, 21), XLDataType.Text, true, 8);
            SetTableCellProperties(worksheet.Cell(rowIndex, 22), XLDataType.Text, true, 8);
            SetTableCellProperties(worksheet.Cell(rowIndex, 23), XLDataType.Text, true, 8);
            SetTableCellProperties(worksheet.Cell(rowIndex, 24), XLDataType.Text, true, 8);
            no1_1Cell.Worksheet.Range(rowIndex, 16, rowIndex, 24).Merge();

            IXLCell gas3_1Cell = worksheet.Cell(rowIndex + 1, 16);
            // The gas labels in this row line up with the columns that GenerateStationDataRow
            // fills for each gas type.
            gas3_1Cell.Value = "CH₄";
            SetTableCellProperties(gas3_1Cell, XLDataType.Text, true, StationTableFontSize);
            gas3_1Cell.WorksheetColumn().Width = 4;
            IXLCell gas3_2Cell = worksheet.Cell(rowIndex + 2, 16);
            gas3_2Cell.SetValue<int>(16);
            SetTableCellProperties(gas3_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell gas4_1Cell = worksheet.Cell(rowIndex + 1, 17);
            gas4_1Cell.Value = "CO₂";
            SetTableCellProperties(gas4_1Cell, XLDataType.Text, true, StationTableFontSize);
            gas4_1Cell.WorksheetColumn().Width = 4;
            IXLCell gas4_2Cell = worksheet.Cell(rowIndex + 2, 17);
            gas4_2Cell.SetValue<int>(17);
            SetTableCellProperties(gas4_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell gas5_1Cell = worksheet.Cell(rowIndex + 1, 18);
            gas5_1Cell.Value = "O₂";
            SetTableCellProperties(gas5_1Cell, XLDataType.Text, true, StationTableFontSize);
            gas5_1Cell.WorksheetColumn().Width = 4;
            IXLCell gas5_2Cell = worksheet.Cell(rowIndex + 2, 18);
            gas5_2Cell.SetValue<int>(18);
            SetTableCellProperties(gas5_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell gas6_1Cell = worksheet.Cell(rowIndex + 1, 19);
            gas6_1Cell.Value = "CO";
            SetTableCellProperties(gas6_1Cell, XLDataType.Text, true, StationTableFontSize);
            gas6_1Cell.WorksheetColumn().Width = 4;
            IXLCell gas6_2Cell = worksheet.Cell(rowIndex + 2, 19);
            gas6_2Cell.SetValue<int>(19);
            SetTableCellProperties(gas6_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell gas7_1Cell = worksheet.Cell(rowIndex + 1, 20);
            gas7_1Cell.Value = "NO";
            SetTableCellProperties(gas7_1Cell, XLDataType.Text, true, StationTableFontSize);
            gas7_1Cell.WorksheetColumn().Width = 4;
            IXLCell gas7_2Cell = worksheet.Cell(rowIndex + 2, 20);
            gas7_2Cell.SetValue<int>(20);
            SetTableCellProperties(gas7_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell gas8_1Cell = worksheet.Cell(rowIndex + 1, 21);
            gas8_1Cell.Value = "NO2";
            SetTableCellProperties(gas8_1Cell, XLDataType.Text, true, StationTableFontSize);
            gas8_1Cell.WorksheetColumn().Width = 4;
            IXLCell gas8_2Cell = worksheet.Cell(rowIndex + 2, 21);
            gas8_2Cell.SetValue<int>(21);
            SetTableCellProperties(gas8_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell gas9_1Cell = worksheet.Cell(rowIndex + 1, 22);
            gas9_1Cell.Value = "NOx";
            SetTableCellProperties(gas9_1Cell, XLDataType.Text, true, StationTableFontSize);
            gas9_1Cell.WorksheetColumn().Width = 4;
            IXLCell gas9_2Cell = worksheet.Cell(rowIndex + 2, 22);
            gas9_2Cell.SetValue<int>(22);
            SetTableCellProperties(gas9_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell gas10_1Cell = worksheet.Cell(rowIndex + 1, 23);
            gas10_1Cell.Value = "H₂S";
            SetTableCellProperties(gas10_1Cell, XLDataType.Text, true, StationTableFontSize);
            gas10_1Cell.WorksheetColumn().Width = 4;
            IXLCell gas10_2Cell = worksheet.Cell(rowIndex + 2, 23);
            gas10_2Cell.SetValue<int>(23);
            SetTableCellProperties(gas10_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell gas11_1Cell = worksheet.Cell(rowIndex + 1, 24);
            gas11_1Cell.Value = "SO₂";
            SetTableCellProperties(gas11_1Cell, XLDataType.Text, true, StationTableFontSize);
            gas11_1Cell.WorksheetColumn().Width = 4;
            IXLCell gas11_2Cell = worksheet.Cell(rowIndex + 2, 24);
            gas11_2Cell.SetValue<int>(24);
            SetTableCellProperties(gas11_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell temp1_1Cell = worksheet.Cell(rowIndex, 25);
            temp1_1Cell.Value = "Температура на исходящей струе";
            temp1_1Cell.Style.Alignment.TextRotation = 90;
            SetTableCellProperties(temp1_1Cell, XLDataType.Text, true, StationTableFontSize);
            SetTableCellProperties(worksheet.Cell(rowIndex + 1, 25), XLDataType.Text, true, StationTableFontSize);
            worksheet.Range(rowIndex, 25, rowIndex + 1, 25).Merge();
            temp1_1Cell.WorksheetColumn().Width = 4;
            IXLCell temp1_2Cell = worksheet.Cell(rowIndex + 2, 25);
            temp1_2Cell.SetValue<int>(25);
            SetTableCellProperties(temp1_2Cell, XLDataType.Number, true, StationTableFontSize);

            IXLCell humanity1_1Cell = worksheet.Cell(rowIndex, 26);
            humanity1_1Cell.Value = "Относительная влажность воздуха";
            humanity1_1Cell.Style.Alignment.TextRotation = 90;            
            SetTableCellProperties(humanity1_1Cell, XLDataType.Text, true, StationTableFontSize);
            SetTableCellProperties(worksheet.Cell(rowIndex + 1, 26), XLDataType.Text, true, StationTableFontSize);
            worksheet.Range(rowIndex, 26, rowIndex + 1, 26).Merge();
            humanity1_1Cell.WorksheetColumn().Width = 4;
            IXLCell humanity1_2Cell = worksheet.Cell(rowIndex + 2, 26);
            humanity1_2Cell.SetValue<int>(26);
            SetTableCellProperties(humanity1_2Cell, XLDataType.Number, true, StationTableFontSize);

            // Column 27 appears only in the header, and column 28 otherwise holds only the section
            // employee merge. Data and footer rows stop at column 26.
            IXLCell no27_1Cell = worksheet.Cell(rowIndex, 27);
            no27_1Cell.Value = "Замечания главного инженера";
            no27_1Cell.Style.Alignment.TextRotation = 90;
            SetTableCellProperties(no27_1Cell, XLDataType.Text, true, StationTableFontSize);
            SetTableCellProperties(worksheet.Cell(rowIndex + 1, 27), XLDataType.Text, true, StationTableFontSize);
            worksheet.Range(rowIndex, 27, rowIndex + 1, 27).Merge();
            no27_1Cell.WorksheetColumn().Width = 4;
            IXLCell no27_2Cell = worksheet.Cell(rowIndex + 2, 27);
            no27_2Cell.SetValue<int>(27);
            SetTableCellProperties(no27_2Cell, XLDataType.Number, true, StationTableFontSize);

            // Column 28's label sits above the employee-in-charge merges that each section block
            // writes in this column.
            IXLCell no28_1Cell = worksheet.Cell(rowIndex, 28);
            no28_1Cell.Value = "Расписка исполнителя";
            no28_1Cell.Style.Alignment.TextRotation = 90;
            SetTableCellProperties(no28_1Cell, XLDataType.Text, true, StationTableFontSize);
            SetTableCellProperties(worksheet.Cell(rowIndex + 1, 28), XLDataType.Text, true, StationTableFontSize);
            worksheet.Range(rowIndex, 28, rowIndex + 1, 28).Merge();
            no28_1Cell.WorksheetColumn().Width = 10;
            IXLCell no28_2Cell = worksheet.Cell(rowIndex + 2, 28);
            no28_2Cell.SetValue<int>(28);
            SetTableCellProperties(no28_2Cell, XLDataType.Number, true, StationTableFontSize);

            // Only the column-number row repeats at the top of each printed page. The two title
            // rows print once.
            worksheet.PageSetup.SetRowsToRepeatAtTop(rowIndex + 2, rowIndex + 2);

            return rowIndex + 3;
        }

        /// <summary>
        /// Puts the bold sheet title in A1 without a merge or wrapping, then returns 3, the row
        /// where the table header starts.
        /// </summary>
        private int GenerateStationDataHeader(IXLWorksheet worksheet)
        {
            IXLCell headerCell = worksheet.Cell(1, 1);
            headerCell.Value = "РАЗДЕЛ №2. ХАРАКТЕРИСТИКА ПРОВЕТРИВАНИЯ ВСЕЙ ВЕНТИЛЯЦИОННОЙ СЕТИ ШАХТЫ И РАСПРЕДЕЛЕНИЯ ВОЗДУХА ПО ВЫРАБОТКАМ";
            headerCell.Style.Font.Bold = true;
            return 3;
        }
                

        /// <summary>
        /// Prints landscape on A4, scaled to one page wide, with 0.5 margins on every side. The
        /// page height is not constrained, so long journals span several pages.
        /// </summary>
        private void SetStationWorksheetProperties(IXLWorksheet worksheet)
        {
            worksheet.PageSetup.PageOrientation = XLPageOrientation.Landscape;
            worksheet.PageSetup.PagesWide = 1;
            worksheet.PageSetup.PaperSize = XLPaperSize.A4Paper;
            worksheet.PageSetup.Margins.Bottom = 0.5;
            worksheet.PageSetup.Margins.Top = 0.5;
            worksheet.PageSetup.Margins.Left = 0.5;
            worksheet.PageSetup.Margins.Right = 0.5;
        }

        /// <summary>
        /// Writes the footer below the last section block. Relative to rowIndex, the layout is: the
        /// leakage and chief-engineer-remarks row at rowIndex, four blank bordered rows, an Итого
        /// row at rowIndex + 5 and an Итого в % row at rowIndex + 6. Column 26 from rowIndex + 1 to
        /// rowIndex + 6 becomes one vertical merged cell for the root section's employee. Two pairs
        /// of bold cells follow further down, outside the bordered table.
        /// </summary>
        private void GenerateStationTableBottom(IXLWorksheet worksheet, int rowIndex)
        {
            SetTableCellProperties(worksheet.Cell(rowIndex, 1), XLDataType.Text, true, 11);
            IXLCell leakageCell = worksheet.Cell(rowIndex, 2);
            leakageCell.Value = "ВНУТРИШАХТНЫЕ УТЕЧКИ";
            SetTableCellProperties(leakageCell, XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 3), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 4), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 5), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(rowIndex, 6), XLDataType.Text, true, 11);
            worksheet.Range(rowIndex, 2, rowIndex, 6).Merge();
            worksheet.Cell(rowIndex, 7).Value = "ЗАМЕЧАНИЯ ГЛАВНОГО ИНЖЕНЕРА";
            // Borders columns 7 to 26 and merges them into a single remarks caption cell for this
            // row.
            for (int j = 0; j < 20; j++)
            {
                SetTableCellProperties(worksheet.Cell(rowIndex, j + 7), XLDataType.Text, true, 11);
            }
            worksheet.Range(rowIndex, 7, rowIndex, 26).Merge();
            // The blank rows merge columns 2 to 6 and 7 to 25, leaving column 26 free for the
            // employee merge that covers these rows.
            for (int rowNum = 0; rowNum < 4; rowNum++)
            {
                for (int colNum = 0; colNum < 26; colNum++)
                {
                    SetTableCellProperties(worksheet.Cell(rowIndex + 1 + rowNum, colNum + 1), XLDataType.Text, true, 11);
                }
                int ii = rowIndex + 1 + rowNum;
                worksheet.Range(ii, 2, ii, 6).Merge();
                worksheet.Range(ii, 7, ii, 25).Merge();
            }

            // kk = rowIndex + 5, the first row after the four blank rows.
            int kk = rowIndex + 4 + 1;
            SetTableCellProperties(worksheet.Cell(kk, 1), XLDataType.Text, true, 11);
            IXLCell itogoInCell = worksheet.Cell(kk, 2);
            itogoInCell.Value = "Итого:";
            SetTableCellProperties(itogoInCell, XLDataType.Text, true, StationTableFontSize);
            itogoInCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
            SetTableCellProperties(worksheet.Cell(kk, 3), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(kk, 4), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(kk, 5), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(kk, 6), XLDataType.Text, true, 11);
            // Only columns 2 to 5 are merged on this row, so column 6 stays a separate bordered
            // cell.
            worksheet.Range(kk, 2, kk, 5).Merge();
            for (int i = 0; i < 20; i++)
            {
                SetTableCellProperties(worksheet.Cell(kk, i + 7), XLDataType.Text, true, 11);
            }
            // Stops the merge at column 25 for the same reason as the blank rows: column 26
            // belongs to the employee merge.
            worksheet.Range(kk, 7, kk, 25).Merge();

            // The percentage row repeats the same cell layout one row lower, at rowIndex + 6.
            kk++;
            SetTableCellProperties(worksheet.Cell(kk, 1), XLDataType.Text, true, 11);
            IXLCell summaInCell = worksheet.Cell(kk, 2);
            summaInCell.Value = "Итого в %:";
            SetTableCellProperties(summaInCell, XLDataType.Text, true, StationTableFontSize);
            summaInCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
            SetTableCellProperties(worksheet.Cell(kk, 3), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(kk, 4), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(kk, 5), XLDataType.Text, true, 11);
            SetTableCellProperties(worksheet.Cell(kk, 6), XLDataType.Text, true, 11);
            worksheet.Range(kk, 2, kk, 5).Merge();
            for (int j = 0; j < 20; j++)
            {
                SetTableCellProperties(worksheet.Cell(kk, j + 7), XLDataType.Text, true, 11);
            }
            worksheet.Range(kk, 7, kk, 25).Merge();

            IXLCell inchargeCell = worksheet.Cell(rowIndex + 1, 26);

            // Takes the first root section in collection order, not in DisplayName order. With no
            // root section the cell stays empty but is still bordered and merged.
            MineSection mainSection = IoC.MineSections.Sections.FirstOrDefault(s => !s.ParentId.HasValue);
            if (mainSection != null)
            {
                inchargeCell.Value = mainSection.EmployeeInCharge();
            }
            // Borders six cells, rowIndex + 1 to rowIndex + 6, which is exactly the range merged
            // below. Alignment is set afterwards because the helper re-centers the cell.
            for (int j = 0; j < 6; j++)
            {
                SetTableCellProperties(worksheet.Cell(rowIndex + j + 1, 26), XLDataType.Text, true, StationTableFontSize);
            }
            inchargeCell.Style.Alignment.TextRotation = 90;
            inchargeCell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
            inchargeCell.Style.Alignment.Indent = 1;
            worksheet.Range(rowIndex + 1, 26, rowIndex + 4 + 2, 26).Merge();

            // rowIndex + 8 leaves row rowIndex + 7 empty below the table. The cells in columns 2
            // and 10 are set to bold 8-point text.
            kk = rowIndex + 4 + 4;
            IXLCell foundationOutCell = worksheet.Cell(kk, 2);
            foundationOutCell.SetValue<string>("");
            foundationOutCell.Style.Font.FontSize = 8;
            foundationOutCell.Style.Font.Bold = true;
            IXLCell foundationInCell = worksheet.Cell(kk, 10);
            foundationInCell.SetValue<string>("");
            foundationInCell.Style.Font.FontSize = 8;
            foundationInCell.Style.Font.Bold = true;

            // Two rows further down, at rowIndex + 10, a second pair of bold 8-point cells is set
            // in columns 2 and 10.
            kk += 2;
            IXLCell receiptOutCell = worksheet.Cell(kk, 2);
            receiptOutCell.SetValue<string>("");
            receiptOutCell.Style.Font.FontSize = 8;
            receiptOutCell.Style.Font.Bold = true;
            IXLCell receiptInCell = worksheet.Cell(kk, 10);
            receiptInCell.SetValue<string>("");
            receiptInCell.Style.Font.FontSize = 8;
            receiptInCell.Style.Font.Bold = true;
        }

        /// <summary>
        /// Applies the shared table style: centered horizontally and vertically, wrapping when
        /// asked, a thin border on all four sides and the given font size. Any alignment change for
        /// a cell must come after this call, because the call overwrites the horizontal alignment.
        /// </summary>
        private void SetTableCellProperties(IXLCell cell, XLDataType dataType = XLDataType.Text, bool wrapText = true, int fontSize = 11)
        {
            cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            cell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
            if (wrapText)
            {
                cell.Style.Alignment.SetWrapText();
            }

            cell.Style.Border.TopBorder = XLBorderStyleValues.Thin;
            cell.Style.Border.BottomBorder = XLBorderStyleValues.Thin;
            cell.Style.Border.LeftBorder = XLBorderStyleValues.Thin;
            cell.Style.Border.RightBorder = XLBorderStyleValues.Thin;
            cell.Style.Font.FontSize = fontSize;
        }

        /// <summary>
        /// Builds an Excel number format from the quantity's configured decimal count. With cnt = 2
        /// and addUnit false the result is 0.00;[=0]0, a two-decimal section followed by a section
        /// conditioned on [=0] with an integer pattern. With addUnit true, the unit from
        /// IoC.UnitStr is appended in quotes after each section. A count of 0 or below gives a
        /// plain 0, or 0 followed by the quoted unit. Every call in this file passes false.
        /// </summary>
        private string NumberFormatStr(Guid quantityId, bool addUnit)
        {            
            string unitStr = IoC.UnitStr(quantityId);
            int cnt = IoC.DigitsAfterComma(quantityId);            
            if (cnt > 0)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("0.");
                for (int i=0; i < cnt; i++)
                {
                    builder.Append('0');
                }
                if (addUnit)
                {
                    builder.Append(" \"" + unitStr + "\"");
                }
                builder.Append(";[=0]0");
                if (addUnit)
                {
                    builder.Append(" \"" + unitStr + "\"");
                }
                return builder.ToString();
            }
            else
            {
                if (addUnit)
                {
                    return "0 \"" + unitStr + "\"";
                }
                else
                {
                    return "0";
                }
            }
        }

        public bool CanBeConfigured { get { return true; } }

        /// <summary>
        /// Shows the configuration dialog modally over the shell's owner window. Only an explicit
        /// true result replaces ReportMonth; cancelling or closing the dialog keeps the previous
        /// month for the next Generate.
        /// </summary>
        public void Configure()
        {
            VentJournalConfig config = new VentJournalConfig { Owner = IoC.Shell.OwnerForDialogs };
            bool? dialogResult = config.ShowDialog();
            if (dialogResult != true)
            {
                return;
            }

            ReportMonth = config.ReportMonth;
        }


        /// <summary>
        /// Returns null, so this report supplies no extra window.
        /// </summary>
        public object ShowSubWindow()
        {
            return null;
        }
    }
}
