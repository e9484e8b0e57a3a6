/*
 * Exports rib data from IoC.Scene to an Excel workbook through ClosedXML and, when saving
 * succeeds, offers to open the saved file. ExportedRibs picks which ribs are exported and
 * ExportedParameters picks which columns appear. Export creates one worksheet, calls
 * CreateTableHeaders to fill row 1, then calls CreateRibRow once per rib, sorted by name, starting
 * at row 2. FormatDataAsTable then turns the filled block into an Excel table. All three helpers
 * take their columns from FindExportedParameters, so a column's header, its data cells and the
 * table width line up only while ExportedParameters stays the same during one Export call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using ClosedXML.Excel;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Set ExportedRibs and ExportedParameters first, then call Export. The class holds no other
    /// state, so one instance can export any number of times with different settings.
    /// </summary>
    internal class RibExportTask
    {
        /// <summary>
        /// The defaults are all ribs and no parameters. With these defaults Export yields a sheet
        /// with no header text, no data cells and no table, because FindExportedParameters yields
        /// nothing.
        /// </summary>
        public RibExportTask()
        {
            ExportedRibs = RibExportCategories.AllRibs;
            ExportedParameters = RibExportParams.None;
        }

        /// <summary>
        /// TargetRibs compares this value for equality against two categories only. Any other
        /// value, not just AllRibs, exports every rib in the scene.
        /// </summary>
        public RibExportCategories ExportedRibs { get; set; }

        /// <summary>
        /// Treated as a set of flags through HasFlag. Each flag that is set becomes one column, and
        /// flags this class does not test are ignored.
        /// </summary>
        public RibExportParams ExportedParameters { get; set; }

        /// <summary>
        /// Yields the chosen parameters in the fixed order of the checks below, whatever the flag
        /// bit values are. That order is the column order. For example, Name | ModelQ | Length
        /// yields Name, Length, ModelQ, so they go in columns 1, 2 and 3. The iterator reads
        /// ExportedParameters each time it is enumerated, and it is enumerated once for the
        /// headers, once per rib and once for the table width.
        /// </summary>
        private IEnumerable<RibExportParams> FindExportedParameters()
        {
            // Name is checked first, so whenever it is chosen it lands in column A.
            if (ExportedParameters.HasFlag(RibExportParams.Name))
            {
                yield return RibExportParams.Name;
            }

            if (ExportedParameters.HasFlag(RibExportParams.Number))
            {
                yield return RibExportParams.Number;
            }

            if (ExportedParameters.HasFlag(RibExportParams.Length))
            {
                yield return RibExportParams.Length;
            }

            if (ExportedParameters.HasFlag(RibExportParams.CrossSectionArea))
            {
                yield return RibExportParams.CrossSectionArea;
            }

            if (ExportedParameters.HasFlag(RibExportParams.VentWindowArea))
            {
                yield return RibExportParams.VentWindowArea;
            }

            if (ExportedParameters.HasFlag(RibExportParams.AlphaFactor))
            {
                yield return RibExportParams.AlphaFactor;
            }

            if (ExportedParameters.HasFlag(RibExportParams.ModelQ))
            {
                yield return RibExportParams.ModelQ;
            }

            if (ExportedParameters.HasFlag(RibExportParams.MinAirVelocity))
            {
                yield return RibExportParams.MinAirVelocity;
            }

            if (ExportedParameters.HasFlag(RibExportParams.ModelAirVelocity))
            {
                yield return RibExportParams.ModelAirVelocity;
            }

            if (ExportedParameters.HasFlag(RibExportParams.MaxAirVelocity))
            {
                yield return RibExportParams.MaxAirVelocity;
            }

            if (ExportedParameters.HasFlag(RibExportParams.OwnResistance))
            {
                yield return RibExportParams.OwnResistance;
            }

            if (ExportedParameters.HasFlag(RibExportParams.RibItemsResistance))
            {
                yield return RibExportParams.RibItemsResistance;
            }

            if (ExportedParameters.HasFlag(RibExportParams.FullResistance))
            {
                yield return RibExportParams.FullResistance;
            }

            if (ExportedParameters.HasFlag(RibExportParams.FullModelDeltaP))
            {
                yield return RibExportParams.FullModelDeltaP;
            }

            if (ExportedParameters.HasFlag(RibExportParams.RibItemsDeltaP))
            {
                yield return RibExportParams.RibItemsDeltaP;
            }

            if (ExportedParameters.HasFlag(RibExportParams.ModelQDeviation))
            {
                yield return RibExportParams.ModelQDeviation;
            }

            if (ExportedParameters.HasFlag(RibExportParams.GuaranteedQ))
            {
                yield return RibExportParams.GuaranteedQ;
            }

            if (ExportedParameters.HasFlag(RibExportParams.MeasuredPressureDrop))
            {
                yield return RibExportParams.MeasuredPressureDrop;
            }

            if (ExportedParameters.HasFlag(RibExportParams.MeasuredQ))
            {
                yield return RibExportParams.MeasuredQ;
            }

            if (ExportedParameters.HasFlag(RibExportParams.FromAirTemperature))
            {
                yield return RibExportParams.FromAirTemperature;
            }

            if (ExportedParameters.HasFlag(RibExportParams.ToAirTemperature))
            {
                yield return RibExportParams.ToAirTemperature;
            }

            // The measuring-station parameters from here to the end get literal two-language
            // headers in CreateTableHeaders, and most of them are filled from measurement custom
            // fields in CreateRibRow.
            if (ExportedParameters.HasFlag(RibExportParams.FlowRateStation))
            {
                yield return RibExportParams.FlowRateStation;
            }

            if (ExportedParameters.HasFlag(RibExportParams.SpeedStation))
            {
                yield return RibExportParams.SpeedStation;
            }

            if (ExportedParameters.HasFlag(RibExportParams.SectionalAreaStation))
            {
                yield return RibExportParams.SectionalAreaStation;
            }

            if (ExportedParameters.HasFlag(RibExportParams.AirHumidityStation))
            {
                yield return RibExportParams.AirHumidityStation;
            }

            if (ExportedParameters.HasFlag(RibExportParams.ConcentrationCh4Station))
            {
                yield return RibExportParams.ConcentrationCh4Station;
            }

            if (ExportedParameters.HasFlag(RibExportParams.ConcentrationCoStation))
            {
                yield return RibExportParams.ConcentrationCoStation;
            }

            if (ExportedParameters.HasFlag(RibExportParams.ConcentrationCo2Station))
            {
                yield return RibExportParams.ConcentrationCo2Station;
            }

            if (ExportedParameters.HasFlag(RibExportParams.ConcentrationH2sStation))
            {
                yield return RibExportParams.ConcentrationH2sStation;
            }

            if (ExportedParameters.HasFlag(RibExportParams.ConcentrationNoxStation))
            {
                yield return RibExportParams.ConcentrationNoxStation;
            }

            if (ExportedParameters.HasFlag(RibExportParams.ConcentrationO2Station))
            {
                yield return RibExportParams.ConcentrationO2Station;
            }

            if (ExportedParameters.HasFlag(RibExportParams.ConcentrationSo2Station))
            {
                yield return RibExportParams.ConcentrationSo2Station;
            }
        }

        /// <summary>
        /// Writes one header cell per chosen parameter into row 1, moving one column to the right
        /// for each. This matches the stepping in CreateRibRow. The order of the switch cases below
        /// does not matter, because the column comes only from the position in
        /// FindExportedParameters.
        /// </summary>
        private void CreateTableHeaders(IXLWorksheet worksheet)
        {
            var languageService = IoC.Language;
            // With no language service, no header is written at all, but Export still writes the
            // data rows and builds the table over row 1.
            if (languageService == null)
            {
                return;
            }

            const int headRowIndex = 1;
            int index = 1;
            // Row 1 is made taller so that wrapped header text can span several lines inside the
            // cell.
            worksheet.Row(headRowIndex).Height = 65;
            foreach (RibExportParams parameter in FindExportedParameters())
            {
                // Every parameter FindExportedParameters can yield has a case below. A parameter
                // without a case would still take a column, with an empty header.
                string parameterName = string.Empty;
                IXLCell cell = worksheet.Cell(1, index);
                switch (parameter)
                {
                    case RibExportParams.Name:
                        parameterName = languageService.Text(ExportRibDataFormText.NameId);
                        // The width is set on the whole worksheet column, so the data cells below
                        // the header share it.
                        cell.WorksheetColumn().Width = 40;
                        break;
                    case RibExportParams.Number:
                        parameterName = languageService.Text(ExportRibDataFormText.NumberId);
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.Length:
                        // Each header is the localized label, a space and the unit string for the
                        // quantity id. CreateRibRow converts the values through the same quantity
                        // id, so the unit in a header matches the numbers under it.
                        parameterName = languageService.Text(ExportRibDataFormText.LengthId) + " " + IoC.UnitStr(RibLengthQuantity.IdValue);
                        cell.WorksheetColumn().Width = 15;
                        break;
                    case RibExportParams.CrossSectionArea:
                        parameterName = languageService.Text(ExportRibDataFormText.CrossSectionAreaId) + " " + IoC.UnitStr(RibCrossAreaQuantity.IdValue);
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.ModelQ:
                        // The same AirQQuantity unit appears in the ModelQ, GuaranteedQ and
                        // MeasuredQ headers, so these three flow columns are in one unit.
                        parameterName = languageService.Text(ExportRibDataFormText.CalculatedQId) + " " + IoC.UnitStr(AirQQuantity.IdValue);
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.FullModelDeltaP:
                        parameterName = languageService.Text(ExportRibDataFormText.TotalCalculatedPressureDropId) + " " + IoC.UnitStr(AirPressureQuantity.IdValue);
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.RibItemsDeltaP:
                        parameterName = languageService.Text(ExportRibDataFormText.BulkheadCalculatedPressureDropId) + " " + IoC.UnitStr(AirPressureQuantity.IdValue);
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.OwnResistance:
                        parameterName = languageService.Text(ExportRibDataFormText.RibResistanceId) + " " + IoC.UnitStr(AirResistanceQuantity.IdValue);
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.RibItemsResistance:
                        parameterName = languageService.Text(ExportRibDataFormText.BulkheadResistanceId) + " " + IoC.UnitStr(AirResistanceQuantity.IdValue);
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.FullResistance:
                        parameterName = languageService.Text(ExportRibDataFormText.TotalResistanceId) + " " + IoC.UnitStr(AirResistanceQuantity.IdValue);
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.MeasuredPressureDrop:
                        parameterName = languageService.Text(ExportRibDataFormText.MeasuredPressureDropId) + " " + IoC.UnitStr(AirPressureQuantity.IdValue);
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.ModelQDeviation:
                        // The deviation column uses its own quantity id, AirQDeviationQuantity,
                        // and not the flow unit of the Q columns.
                        parameterName = languageService.Text(ExportRibDataFormText.QDeviationId) + " " + IoC.UnitStr(AirQDeviationQuantity.IdValue);
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.GuaranteedQ:
                        parameterName = languageService.Text(ExportRibDataFormText.GuaranteedQId) + " " + IoC.UnitStr(AirQQuantity.IdValue);
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.ModelAirVelocity:
                        parameterName = languageService.Text(ExportRibDataFormText.CalculatedAirVelocityId) + " " + IoC.UnitStr(AirVelocityQuantity.IdValue);
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.MeasuredQ:
                        parameterName = languageService.Text(ExportRibDataFormText.MeasuredQId) + " " + IoC.UnitStr(AirQQuantity.IdValue);
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.MaxAirVelocity:
                        parameterName = languageService.Text(ExportRibDataFormText.MaxLegalAirVelocityId) + " " + IoC.UnitStr(AirVelocityQuantity.IdValue);
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.MinAirVelocity:
                        parameterName = languageService.Text(ExportRibDataFormText.MinLegalAirVelocityId) + " " + IoC.UnitStr(AirVelocityQuantity.IdValue);
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.AlphaFactor:
                        // The AlphaFactor column uses the KFactorId label and the friction-factor
                        // unit.
                        parameterName = languageService.Text(ExportRibDataFormText.KFactorId) + " " + IoC.UnitStr(RibFrictionFactorQuantity.IdValue);
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.VentWindowArea:
                        // The vent window area reuses the cross-section area unit, so both area
                        // columns show the same unit.
                        parameterName = languageService.Text(ExportRibDataFormText.OrificeAreaId) + " " + IoC.UnitStr(RibCrossAreaQuantity.IdValue);
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.FromAirTemperature:
                        // Both temperature columns share one label and one unit, and an inline
                        // suffix chosen by LanguageIsEnglish tells the two apart.
                        parameterName = languageService.Text(ExportRibDataFormText.AirTemperatureId) + (IoC.LanguageIsEnglish ? " (from) " : " (в начале) ") + IoC.UnitStr(AirTemperatureQuantity.IdValue);
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.ToAirTemperature:
                        parameterName = languageService.Text(ExportRibDataFormText.AirTemperatureId) + (IoC.LanguageIsEnglish ? " (to) " : " (в конце) ") + IoC.UnitStr(AirTemperatureQuantity.IdValue);
                        cell.WorksheetColumn().Width = 25;
                        break;
                    // Station headers are literal text in two languages, picked by
                    // LanguageIsEnglish without the language service, and they carry no unit
                    // suffix.
                    case RibExportParams.FlowRateStation:
                        parameterName = (IoC.LanguageIsEnglish ? "Flow rate at measuring station" : "Расход на замерной станции");
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.SpeedStation:
                        parameterName = (IoC.LanguageIsEnglish ? "Speed at the measuring station" : "Скорость на замерной станции");
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.SectionalAreaStation:
                        parameterName = (IoC.LanguageIsEnglish ? "Sectional area at the measuring station" : "Площадь сечения на замерной станции");
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.AirHumidityStation:
                        parameterName = (IoC.LanguageIsEnglish ? "Air humidity at the measuring station" : "Влажность воздуха на замерной станции");
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.ConcentrationCh4Station:
                        parameterName = (IoC.LanguageIsEnglish ? "CH4 concentration at the measuring station" : "Концентрация CH4 на замерной станции");
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.ConcentrationCoStation:
                        parameterName = (IoC.LanguageIsEnglish ? "CO concentration at the measuring station" : "Концентрация CO на замерной станции");
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.ConcentrationCo2Station:
                        parameterName = (IoC.LanguageIsEnglish ? "CO2 concentration at the measuring station" : "Концентрация CO2 на замерной станции");
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.ConcentrationH2sStation:
                        parameterName = (IoC.LanguageIsEnglish ? "H2S concentration at the measuring station" : "Концентрация H2S на замерной станции");
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.ConcentrationNoxStation:
                        parameterName = (IoC.LanguageIsEnglish ? "NOx concentration at the measuring station" : "Концентрация NOx на замерной станции");
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.ConcentrationO2Station:
                        parameterName = (IoC.LanguageIsEnglish ? "O2 concentration at the measuring station" : "Концентрация O2 на замерной станции");
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.ConcentrationSo2Station:
                        parameterName = (IoC.LanguageIsEnglish ? "SO2 concentration at the measuring station" : "Концентрация SO2 на замерной станции");
                        cell.WorksheetColumn().Width = 25;
                        break;
                }

                // Wrap, bold and centering are applied after the switch, so every header cell gets
                // the same style whatever its parameter.
                cell.Style.Alignment.SetWrapText();
                cell.Style.Font.Bold = true;
                cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                cell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                cell.Value = parameterName;
                ++index;
            }
        }

        /// <summary>
        /// Chooses which ribs to export. VisibleRibsOnly and SelectedRibsOnly are matched exactly,
        /// and every other value falls through to all ribs. No ordering is applied here, because
        /// Export sorts the result by name.
        /// </summary>
        private IEnumerable<IRib> TargetRibs()
        {
            if (ExportedRibs == RibExportCategories.VisibleRibsOnly)
            {
                return IoC.Scene.VisibleRibs();
            }
            
            if (ExportedRibs == RibExportCategories.SelectedRibsOnly)
            {
                // The selection is filtered with OfType<IRib>, so selected objects of any other
                // type are skipped and do not produce rows.
                return IoC.Scene.SelectedObjects.OfType<IRib>();
            }

            return IoC.Scene.Ribs();
        }

        /// <summary>
        /// Writes one rib into the given row, one cell per parameter from FindExportedParameters in
        /// the same order as the headers. The column index advances for every parameter, so a cell
        /// left empty still keeps the next values in their columns.
        /// </summary>
        private void CreateRibRow(IXLWorksheet worksheet, int rowIndex, IRib rib)
        {
            int columnIndex = 1;
            foreach (RibExportParams parameter in FindExportedParameters())
            {
                IXLCell cell = worksheet.Cell(rowIndex, columnIndex);
                // Reset for every column, so a value read for one station column never carries
                // over to the next.
                var measurementCustomField = String.Empty;
                switch (parameter)
                {
                    case RibExportParams.Name:
                        // Name and Number are written as they are, with no data type set and no
                        // unit conversion.
                        cell.Value = rib.Name;
                        break;
                    case RibExportParams.Number:
                        cell.Value = rib.Number;
                        break;
                    case RibExportParams.Length:
                        // The data type is set before the value on each numeric column.
                        // UnitDisplayValue is given the same quantity id as the matching header,
                        // so the number comes out in the header's unit.
                        cell.DataType = XLDataType.Number;
                        cell.Value = IoC.UnitDisplayValue(RibLengthQuantity.IdValue, rib.RealLength());
                        break;
                    case RibExportParams.CrossSectionArea:
                        cell.DataType = XLDataType.Number;
                        cell.Value = IoC.UnitDisplayValue(RibCrossAreaQuantity.IdValue, RibProperties.CrossSectionArea(rib));
                        break;
                    case RibExportParams.ModelQ:
                        cell.DataType = XLDataType.Number;
                        // The absolute value of Q is written, so a rib whose Q is -12.5 exports
                        // the same as one with 12.5 before unit conversion.
                        cell.Value = IoC.UnitDisplayValue(AirQQuantity.IdValue, Math.Abs(rib.Q));
                        break;
                    case RibExportParams.ModelAirVelocity:
                        cell.DataType = XLDataType.Number;
                        // The velocity, pressure and resistance values in the cases below come
                        // from RibProperties and are converted through the quantity id used in the
                        // matching header.
                        cell.Value = IoC.UnitDisplayValue(AirVelocityQuantity.IdValue, RibProperties.TgdAirVelocity(rib));
                        break;
                    case RibExportParams.FullModelDeltaP:
                        cell.DataType = XLDataType.Number;
                        cell.Value = IoC.UnitDisplayValue(AirPressureQuantity.IdValue, RibProperties.TgdAirPDelta(rib));
                        break;
                    case RibExportParams.RibItemsDeltaP:
                        cell.DataType = XLDataType.Number;
                        // Adds up the per-item pressure drop over all of the rib's items. A rib
                        // with no items gives 0.
                        cell.Value = IoC.UnitDisplayValue(AirPressureQuantity.IdValue, rib.Items.Sum(i => BulkheadProperties.TgdBulkheadAirPDelta(i)));
                        break;
                    case RibExportParams.OwnResistance:
                        cell.DataType = XLDataType.Number;
                        cell.Value = IoC.UnitDisplayValue(AirResistanceQuantity.IdValue, RibProperties.CalculateR(rib));
                        break;
                    case RibExportParams.RibItemsResistance:
                        cell.DataType = XLDataType.Number;
                        // Adds up the per-item resistance over all items in the same way, again
                        // giving 0 when there are none.
                        cell.Value = IoC.UnitDisplayValue(AirResistanceQuantity.IdValue, rib.Items.Sum(i => BulkheadProperties.CalculateBulkheadR(i)));
                        break;
                    case RibExportParams.FullResistance:
                        cell.DataType = XLDataType.Number;
                        // CalculateFullR is written as it returns and is not rebuilt here from the
                        // own-resistance and item-resistance columns.
                        cell.Value = IoC.UnitDisplayValue(AirResistanceQuantity.IdValue, RibProperties.CalculateFullR(rib));
                        break;
                    case RibExportParams.MeasuredPressureDrop:
                        cell.DataType = XLDataType.Number;
                        cell.Value = IoC.UnitDisplayValue(AirPressureQuantity.IdValue, RibProperties.CalculateVentSurveyAirPDelta(rib));
                        break;
                    case RibExportParams.MeasuredQ:
                        cell.DataType = XLDataType.Number;
                        cell.Value = IoC.UnitDisplayValue(AirQQuantity.IdValue, RibProperties.VentSurveyQ(rib));
                        break;
                    case RibExportParams.ModelQDeviation:
                        cell.DataType = XLDataType.Number;
                        cell.Value = IoC.UnitDisplayValue(AirQDeviationQuantity.IdValue, RibProperties.QDeviation(rib));
                        break;
                    case RibExportParams.GuaranteedQ:
                        cell.DataType = XLDataType.Number;
                        cell.Value = IoC.UnitDisplayValue(AirQQuantity.IdValue, RibProperties.GuaranteedQ(rib));
                        break;
                    case RibExportParams.MaxAirVelocity:
                        cell.DataType = XLDataType.Number;
                        cell.Value = IoC.UnitDisplayValue(AirVelocityQuantity.IdValue, RibProperties.MaxAirVelocity(rib));
                        break;
                    case RibExportParams.MinAirVelocity:
                        cell.DataType = XLDataType.Number;
                        // The minimum velocity comes from RibMinAirVelocityIndicator and not from
                        // RibProperties like the maximum above.
                        cell.Value = IoC.UnitDisplayValue(AirVelocityQuantity.IdValue, RibMinAirVelocityIndicator.RibMinAirVelocity(rib));
                        break;
                    case RibExportParams.AlphaFactor:
                        cell.DataType = XLDataType.Number;
                        cell.Value = IoC.UnitDisplayValue(RibFrictionFactorQuantity.IdValue, RibProperties.CalculateAlpha(rib));
                        break;
                    case RibExportParams.VentWindowArea:
                        cell.DataType = XLDataType.Number;
                        // This column and both temperature columns use UnitDisplayValueStr, so the
                        // cell receives the string form of the converted value.
                        cell.Value = IoC.UnitDisplayValueStr(RibCrossAreaQuantity.IdValue, RibProperties.CalculateVentWindowArea(rib));
                        break;
                    case RibExportParams.FromAirTemperature:
                        cell.DataType = XLDataType.Number;
                        // From uses the rib's FromNode and To uses its ToNode, matching the
                        // "from"/"to" suffixes in the headers.
                        cell.Value = IoC.UnitDisplayValueStr(AirTemperatureQuantity.IdValue, RibEndNodeProperties.AirT(rib.FromNode));
                        break;
                    case RibExportParams.ToAirTemperature:
                        cell.DataType = XLDataType.Number;
                        cell.Value = IoC.UnitDisplayValueStr(AirTemperatureQuantity.IdValue, RibEndNodeProperties.AirT(rib.ToNode));
                        break;
                    case RibExportParams.FlowRateStation:
                        cell.DataType = XLDataType.Number;
                        // Adds up the station flow over all of the rib's items and writes the sum
                        // with no unit conversion, unlike the modelled Q columns. A rib with no
                        // items gives 0.
                        cell.Value = rib.Items.Sum(i => StationProperties.CalculateStationQ(i));
                        break;
                    case RibExportParams.SpeedStation:
                        cell.DataType = XLDataType.Number;
                        // Speed comes from the newest measurement that has the field, taken from
                        // the rib's items. It is written as the raw text found, with no percent
                        // sign. When nothing is found the cell gets an empty string.
                        measurementCustomField = GetMeasurementCustomFieldValue("Air.AirVelocity", rib);
                        cell.Value = String.IsNullOrEmpty(measurementCustomField) ? "" : measurementCustomField;
                        break;
                    case RibExportParams.SectionalAreaStation:
                        cell.DataType = XLDataType.Number;
                        measurementCustomField = GetMeasurementCustomFieldValue("Air.CrossSectionArea", rib);
                        cell.Value = String.IsNullOrEmpty(measurementCustomField) ? "" : measurementCustomField;
                        break;
                    case RibExportParams.AirHumidityStation:
                        cell.DataType = XLDataType.Number;
                        measurementCustomField = GetMeasurementCustomFieldValue("Air.Humidity", rib);
                        // Humidity and every gas concentration get a "%" suffix only when a value
                        // was found. For example, "0.8" becomes "0.8%", and an empty result stays
                        // an empty cell.
                        cell.Value = String.IsNullOrEmpty(measurementCustomField) ? "" : measurementCustomField + "%";
                        break;
                    case RibExportParams.ConcentrationCh4Station:
                        cell.DataType = XLDataType.Number;
                        measurementCustomField = GetMeasurementCustomFieldValue("Journal.CH4", rib);
                        cell.Value = String.IsNullOrEmpty(measurementCustomField) ? "" : measurementCustomField + "%";
                        break;
                    case RibExportParams.ConcentrationCoStation:
                        cell.DataType = XLDataType.Number;
                        measurementCustomField = GetMeasurementCustomFieldValue("Journal.CO", rib);
                        cell.Value = String.IsNullOrEmpty(measurementCustomField) ? "" : measurementCustomField + "%";
                        break;
                    case RibExportParams.ConcentrationCo2Station:
                        cell.DataType = XLDataType.Number;
                        measurementCustomField = GetMeasurementCustomFieldValue("Journal.CO2", rib);
                        cell.Value = String.IsNullOrEmpty(measurementCustomField) ? "" : measurementCustomField + "%";
                        break;
                    case RibExportParams.ConcentrationH2sStation:
                        cell.DataType = XLDataType.Number;
                        measurementCustomField = GetMeasurementCustomFieldValue("Journal.H2S", rib);
                        cell.Value = String.IsNullOrEmpty(measurementCustomField) ? "" : measurementCustomField + "%";
                        break;
                    case RibExportParams.ConcentrationNoxStation:
                        cell.DataType = XLDataType.Number;
                        measurementCustomField = GetMeasurementCustomFieldValue("Journal.NOx", rib);
                        cell.Value = String.IsNullOrEmpty(measurementCustomField) ? "" : measurementCustomField + "%";
                        break;
                    case RibExportParams.ConcentrationO2Station:
                        cell.DataType = XLDataType.Number;
                        measurementCustomField = GetMeasurementCustomFieldValue("Journal.O2", rib);
                        cell.Value = String.IsNullOrEmpty(measurementCustomField) ? "" : measurementCustomField + "%";
                        break;
                    case RibExportParams.ConcentrationSo2Station:
                        cell.DataType = XLDataType.Number;
                        measurementCustomField = GetMeasurementCustomFieldValue("Journal.SO2", rib);
                        cell.Value = String.IsNullOrEmpty(measurementCustomField) ? "" : measurementCustomField + "%";
                        break;
                }

                // Advances after every parameter, including ones that wrote an empty string, to
                // keep columns aligned with the headers.
                ++columnIndex;
            }
        }

        
        /// <summary>
        /// Returns the named custom field from the newest measurement that has a non-empty value
        /// for it, searching item by item in the rib's item order. For each item, its measurements
        /// are fetched by item id and sorted by Date, newest first. The first item that yields such
        /// a measurement decides the result, and later items are not looked at. For example, if
        /// item A has no measurement with the field and item B has "1.2" newest and "1.0" older,
        /// the result is "1.2". With no items or no match, the result is an empty string.
        /// </summary>
        private string GetMeasurementCustomFieldValue(string name, IRib rib)
        {
            var result = string.Empty;

            foreach (var item in rib.Items)
            {
                // The filter skips measurements whose field value is null or empty, so an older
                // measurement with a value wins over a newer one without it.
                var measurement = IoC.Measurements.MeasurementsByObject(item.Id).OrderByDescending(o => o.Date)
                    .FirstOrDefault(item1 => !string.IsNullOrEmpty(item1.CustomFields[name]));

                if (measurement != null)
                {
                    result = measurement.CustomFields[name];
                    // Stops at the first item that gives a value, so only one item's measurements
                    // feed the cell.
                    break;
                }
            }

            return result;
        }


        /// <summary>
        /// Turns the block from A1 to the last data row and last parameter column into an Excel
        /// table, with row 1 as its header row. For example, 3 ribs and 4 parameters give the range
        /// A1:D4, which is rowCount + 1 rows by columnCount columns. With no ribs the range is the
        /// header row alone.
        /// </summary>
        private void FormatDataAsTable(IXLWorksheet worksheet, int rowCount)
        {
            // Counts the columns by enumerating FindExportedParameters again, giving the same
            // count CreateTableHeaders and CreateRibRow used if ExportedParameters has not
            // changed.
            int columnCount = FindExportedParameters().Count();
            // With no chosen parameters there are no columns, so no table is made.
            if (columnCount > 0)
            {
                worksheet.Range(1, 1, rowCount + 1, columnCount).CreateTable();
            }
        }

        /// <summary>
        /// Builds and saves the workbook, then offers to open it. A null file name is rejected
        /// before any work starts. Every other problem arises inside the action handed to
        /// ErrorHandler.
        /// </summary>
        public void Export(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException("fileName");
            }

            // The workbook is built and saved inside the action, so a failure in any step, not
            // only in SaveAs, goes through TryExecuteFileAction. The open prompt below only runs
            // when it returns true.
            if (ErrorHandler.TryExecuteFileAction(() =>
            {
                // A new workbook is created on each call, so earlier exports never leave data in
                // it.
                var wb = new XLWorkbook();
                string sheetName = IoC.LanguageIsEnglish ? "Airway parameters" : "Параметры выработок";
                IXLWorksheet ws = wb.Worksheets.Add(sheetName);
                // Headers are written before the rows, and each call walks the same parameter
                // sequence.
                CreateTableHeaders(ws);

                int rowIndex = 2; // header has index 1
                // Rows are sorted by Name. LINQ's OrderBy is stable, so ribs with equal names keep
                // the order TargetRibs gave them.
                foreach (IRib rib in TargetRibs().OrderBy(r => r.Name))
                {
                    CreateRibRow(ws, rowIndex, rib);
                    ++rowIndex;
                }

                // For example, with 3 ribs rowIndex goes from 2 to 5, and 5 - 2 gives the 3 data
                // rows that FormatDataAsTable expects.
                FormatDataAsTable(ws, rowIndex - 2); // data rows start at index 2, so this is the number of data rows
                wb.SaveAs(fileName);
            }))
            {
                // Without a message box service the file is still saved, but no prompt is shown
                // and nothing is opened.
                if (IoC.MessageBox != null)
                {
                    var str = IoC.LanguageIsEnglish ? "Open the generated file?" : "Открыть сгенерированный файл?";
                    if (IoC.MessageBox.ShowAskMessage(str, false) == MessageBoxResult.Yes)
                    {
                        // UseShellExecute makes the operating system open the file with the
                        // application registered for its type, instead of trying to run the file
                        // as a program.
                        Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
                    }
                }
            }
        }
    }
}
