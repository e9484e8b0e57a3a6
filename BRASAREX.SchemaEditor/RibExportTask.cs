/*
 * Writes a chosen set of rib parameters to a new Excel workbook with ClosedXML, saves it and opens
 * the saved file. Export builds one worksheet. CreateTableHeaders fills row 1, CreateRibRow fills
 * one row per target rib from row 2 in name order, and FormatDataAsTable turns the filled range
 * into an Excel table. All three walk the same column list from FindExportedParameters, which is
 * built from the ExportedParameters flags, so column N of the header and column N of every row
 * describe the same parameter. Numeric values go through DoubleValueToExcel, which converts them
 * into the display units named in the headers. Measurement-station columns instead read text
 * fields from the newest measurements of the rib's items.
 */
using ClosedXML.Excel;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using RibProperties = BRASAREX.AirflowProperties.RibProperties;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Holds the export settings (which ribs and which parameters) and runs the export. The
    /// settings are plain properties that are read again during each Export call, so set them
    /// before calling it.
    /// </summary>
    internal class RibExportTask
    {
        /// <summary>
        /// Custom field key read from the first station item of a rib to fill the station-number
        /// column.
        /// </summary>
        private const string StationNumberField = "VentJournal.StationNumber";

        /// <summary>
        /// By default every rib in the scene is exported and ExportedParameters is
        /// RibExportParams.None, so callers choose the columns by setting ExportedParameters before
        /// Export.
        /// </summary>
        public RibExportTask()
        {
            ExportedRibs = RibExportCategories.AllRibs;
            ExportedParameters = RibExportParams.None;
        }

        /// <summary>
        /// Decides which ribs TargetRibs returns: visible ribs only, selected ribs only, or, for
        /// any other value, every rib of the scene.
        /// </summary>
        public RibExportCategories ExportedRibs { get; set; }

        /// <summary>
        /// Flag set of columns. Each set flag becomes one column, except NodesNumbers, which
        /// becomes two.
        /// </summary>
        public RibExportParams ExportedParameters { get; set; }

        /// <summary>
        /// Lazily yields the selected parameters in a fixed order, and that order becomes the
        /// left-to-right column order. Because it is an iterator, it reads ExportedParameters again
        /// on every enumeration: once for the headers, once per rib row and once for the table
        /// width. Adding a parameter means adding a yield here and a case in both switches below. A
        /// parameter with no case still takes a column, with a blank header and an untouched cell.
        /// </summary>
        private IEnumerable<RibExportParams> FindExportedParameters()
        {
            if (ExportedParameters.HasFlag(RibExportParams.Name))
                yield return RibExportParams.Name;

            if (ExportedParameters.HasFlag(RibExportParams.Number))
                yield return RibExportParams.Number;

            // The single NodesNumbers flag expands into FromNode and ToNode and so adds two
            // columns. This is why columns are listed as separate values and not read straight off
            // the flags.
            if (ExportedParameters.HasFlag(RibExportParams.NodesNumbers))
            {
                yield return RibExportParams.FromNode;
                yield return RibExportParams.ToNode;
            }

            if (ExportedParameters.HasFlag(RibExportParams.Length))
                yield return RibExportParams.Length;

            if (ExportedParameters.HasFlag(RibExportParams.AngleOfInclination))
                yield return RibExportParams.AngleOfInclination;

            if (ExportedParameters.HasFlag(RibExportParams.RibPerimeter))
                yield return RibExportParams.RibPerimeter;

            if (ExportedParameters.HasFlag(RibExportParams.CrossSectionArea))
                yield return RibExportParams.CrossSectionArea;

            if (ExportedParameters.HasFlag(RibExportParams.VentWindowArea))
                yield return RibExportParams.VentWindowArea;

            if (ExportedParameters.HasFlag(RibExportParams.AlphaFactor))
                yield return RibExportParams.AlphaFactor;

            if (ExportedParameters.HasFlag(RibExportParams.ModelQ))
                yield return RibExportParams.ModelQ;

            if (ExportedParameters.HasFlag(RibExportParams.MinAirVelocity))
                yield return RibExportParams.MinAirVelocity;

            if (ExportedParameters.HasFlag(RibExportParams.ModelAirVelocity))
                yield return RibExportParams.ModelAirVelocity;

            if (ExportedParameters.HasFlag(RibExportParams.MaxAirVelocity))
                yield return RibExportParams.MaxAirVelocity;

            if (ExportedParameters.HasFlag(RibExportParams.OwnResistance))
                yield return RibExportParams.OwnResistance;

            if (ExportedParameters.HasFlag(RibExportParams.RibItemsResistance))
                yield return RibExportParams.RibItemsResistance;

            if (ExportedParameters.HasFlag(RibExportParams.FullResistance))
                yield return RibExportParams.FullResistance;

            if (ExportedParameters.HasFlag(RibExportParams.FullModelDeltaP))
                yield return RibExportParams.FullModelDeltaP;

            if (ExportedParameters.HasFlag(RibExportParams.RibItemsDeltaP))
                yield return RibExportParams.RibItemsDeltaP;

            if (ExportedParameters.HasFlag(RibExportParams.ModelQDeviation))
                yield return RibExportParams.ModelQDeviation;

            if (ExportedParameters.HasFlag(RibExportParams.GuaranteedQ))
                yield return RibExportParams.GuaranteedQ;

            if (ExportedParameters.HasFlag(RibExportParams.MeasuredPressureDrop))
                yield return RibExportParams.MeasuredPressureDrop;

            if (ExportedParameters.HasFlag(RibExportParams.MeasuredQ))
                yield return RibExportParams.MeasuredQ;

            if (ExportedParameters.HasFlag(RibExportParams.FromAirTemperature))
                yield return RibExportParams.FromAirTemperature;

            if (ExportedParameters.HasFlag(RibExportParams.ToAirTemperature))
                yield return RibExportParams.ToAirTemperature;

            if (ExportedParameters.HasFlag(RibExportParams.FrostbiteIndex))
                yield return RibExportParams.FrostbiteIndex;

            if (ExportedParameters.HasFlag(RibExportParams.FrostbiteRisks))
                yield return RibExportParams.FrostbiteRisks;

            if (ExportedParameters.HasFlag(RibExportParams.MethaneConcentration))
                yield return RibExportParams.MethaneConcentration;

            if (ExportedParameters.HasFlag(RibExportParams.CarbonMonoxideConcentration))
                yield return RibExportParams.CarbonMonoxideConcentration;

            if (ExportedParameters.HasFlag(RibExportParams.HydrogenConcentration))
                yield return RibExportParams.HydrogenConcentration;

            if (ExportedParameters.HasFlag(RibExportParams.AirOverturningDeltaP))
                yield return RibExportParams.AirOverturningDeltaP;

            if (ExportedParameters.HasFlag(RibExportParams.StationNumber))
                yield return RibExportParams.StationNumber;

            if (ExportedParameters.HasFlag(RibExportParams.FlowRateStation))
                yield return RibExportParams.FlowRateStation;

            if (ExportedParameters.HasFlag(RibExportParams.SpeedStation))
                yield return RibExportParams.SpeedStation;

            if (ExportedParameters.HasFlag(RibExportParams.SectionalAreaStation))
                yield return RibExportParams.SectionalAreaStation;

            if (ExportedParameters.HasFlag(RibExportParams.AirHumidityStation))
                yield return RibExportParams.AirHumidityStation;

            if (ExportedParameters.HasFlag(RibExportParams.ConcentrationCh4Station))
                yield return RibExportParams.ConcentrationCh4Station;

            if (ExportedParameters.HasFlag(RibExportParams.ConcentrationCoStation))
                yield return RibExportParams.ConcentrationCoStation;

            if (ExportedParameters.HasFlag(RibExportParams.ConcentrationCo2Station))
                yield return RibExportParams.ConcentrationCo2Station;

            if (ExportedParameters.HasFlag(RibExportParams.ConcentrationH2sStation))
                yield return RibExportParams.ConcentrationH2sStation;

            if (ExportedParameters.HasFlag(RibExportParams.ConcentrationNoxStation))
                yield return RibExportParams.ConcentrationNoxStation;

            if (ExportedParameters.HasFlag(RibExportParams.ConcentrationO2Station))
                yield return RibExportParams.ConcentrationO2Station;

            if (ExportedParameters.HasFlag(RibExportParams.ConcentrationSo2Station))
                yield return RibExportParams.ConcentrationSo2Station;

            if (ExportedParameters.HasFlag(RibExportParams.ConcentrationNoStation))
                yield return RibExportParams.ConcentrationNoStation;

            if (ExportedParameters.HasFlag(RibExportParams.ConcentrationNo2Station))
                yield return RibExportParams.ConcentrationNo2Station;

            if (ExportedParameters.HasFlag(RibExportParams.PipePressureNatural))
                yield return RibExportParams.PipePressureNatural;

            if (ExportedParameters.HasFlag(RibExportParams.PipeDeltaPressure))
                yield return RibExportParams.PipeDeltaPressure;

            if (ExportedParameters.HasFlag(RibExportParams.PipeWaterFlow))
                yield return RibExportParams.PipeWaterFlow;

            if (ExportedParameters.HasFlag(RibExportParams.PipeWaterVelocity))
                yield return RibExportParams.PipeWaterVelocity;

            if (ExportedParameters.HasFlag(RibExportParams.PipeDiameters))
                yield return RibExportParams.PipeDiameters;

            if (ExportedParameters.HasFlag(RibExportParams.RibVolume))
                yield return RibExportParams.RibVolume;
        }

        /// <summary>
        /// Writes the header row. For each exported parameter in order it writes a localized label,
        /// usually followed by the unit string of the same quantity that DoubleValueToExcel later
        /// converts to, and sets a fixed column width. Widths are set only here, but they apply to
        /// the whole column, data rows included.
        /// </summary>
        private void CreateTableHeaders(IXLWorksheet worksheet)
        {
            var languageService = IoC.Language;
            // Without a language service the method returns before touching the sheet, so row 1
            // stays empty while Export still writes data from row 2 and builds the table over it.
            if (languageService == null)
                return;

            var columnIndx = 1;
            // A tall first row together with wrap text below lets long labels with units break
            // onto several lines.
            worksheet.Row(1).Height = 65;

            foreach (var param in FindExportedParameters())
            {
                // Stays empty for a parameter with no case, so that column gets a styled but blank
                // header.
                string text = "";

                IXLCell cell = worksheet.Cell(1, columnIndx);

                // The order of cases here need not follow FindExportedParameters. Each cell picks
                // its case by parameter, and only the column index ties it to the row cells.
                switch (param)
                {
                    case RibExportParams.Name:
                        text = languageService.Text(ExportRibDataFormText.NameId);
                        cell.WorksheetColumn().Width = 40;
                        break;
                    case RibExportParams.Number:
                        text = languageService.Text(ExportRibDataFormText.NumberId);
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.FromNode:
                        text = languageService.Text(ExportRibDataFormText.FromNodeId);
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.ToNode:
                        text = languageService.Text(ExportRibDataFormText.ToNodeId);
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.Length:
                        // The unit suffix comes from IoC.UnitStr for the same quantity id that
                        // CreateRibRow passes to DoubleValueToExcel, so header unit and converted
                        // value agree. Changing one without the other mislabels the column.
                        text = $"{languageService.Text(ExportRibDataFormText.LengthId)} {IoC.UnitStr(RibLengthQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 15;
                        break;
                    case RibExportParams.AngleOfInclination:
                        text = $"{languageService.Text(ExportRibDataFormText.AngleOfInclinationId)} {IoC.UnitStr(DegreeQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 15;
                        break;
                    case RibExportParams.RibPerimeter:
                        text = $"{languageService.Text(ExportRibDataFormText.RibPerimeterId)} {IoC.UnitStr(RibPerimeterQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 15;
                        break;
                    case RibExportParams.CrossSectionArea:
                        text = $"{languageService.Text(ExportRibDataFormText.CrossSectionAreaId)} {IoC.UnitStr(RibCrossAreaQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.ModelQ:
                        text = $"{languageService.Text(ExportRibDataFormText.CalculatedQId)} {IoC.UnitStr(AirQQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.FullModelDeltaP:
                        text = $"{languageService.Text(ExportRibDataFormText.TotalCalculatedPressureDropId)} {IoC.UnitStr(AirPressureQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.RibItemsDeltaP:
                        text = $"{languageService.Text(ExportRibDataFormText.BulkheadCalculatedPressureDropId)} {IoC.UnitStr(AirPressureQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.OwnResistance:
                        text = $"{languageService.Text(ExportRibDataFormText.RibResistanceId)} {IoC.UnitStr(AirResistanceQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.RibItemsResistance:
                        text = $"{languageService.Text(ExportRibDataFormText.BulkheadResistanceId)} {IoC.UnitStr(AirResistanceQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.FullResistance:
                        text = $"{languageService.Text(ExportRibDataFormText.TotalResistanceId)} {IoC.UnitStr(AirResistanceQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.MeasuredPressureDrop:
                        text = $"{languageService.Text(ExportRibDataFormText.MeasuredPressureDropId)} {IoC.UnitStr(AirPressureQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.ModelQDeviation:
                        text = $"{languageService.Text(ExportRibDataFormText.QDeviationId)} {IoC.UnitStr(AirQDeviationQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 20;
                        break;

                    case RibExportParams.GuaranteedQ:
                        text = $"{languageService.Text(ExportRibDataFormText.GuaranteedQId)} {IoC.UnitStr(AirQQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 20;
                        break;
                    case RibExportParams.ModelAirVelocity:
                        text = $"{languageService.Text(ExportRibDataFormText.CalculatedAirVelocityId)} {IoC.UnitStr(AirVelocityQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.MeasuredQ:
                        text = $"{languageService.Text(ExportRibDataFormText.MeasuredQId)} {IoC.UnitStr(AirQQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.MaxAirVelocity:
                        text = $"{languageService.Text(ExportRibDataFormText.MaxLegalAirVelocityId)} {IoC.UnitStr(AirVelocityQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.MinAirVelocity:
                        text = $"{languageService.Text(ExportRibDataFormText.MinLegalAirVelocityId)} {IoC.UnitStr(AirVelocityQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.AlphaFactor:
                        text = $"{languageService.Text(ExportRibDataFormText.KFactorId)} {IoC.UnitStr(RibFrictionFactorQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.VentWindowArea:
                        text = $"{languageService.Text(ExportRibDataFormText.OrificeAreaId)} {IoC.UnitStr(RibCrossAreaQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.FromAirTemperature:
                        // Both temperature columns share one label, so a language-dependent suffix
                        // before the unit tells the start-node column from the end-node column.
                        text = $"{languageService.Text(ExportRibDataFormText.AirTemperatureId)}{(IoC.LanguageIsEnglish ? " (from) " : " (в начале) ")}{IoC.UnitStr(AirTemperatureQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.ToAirTemperature:
                        text = $"{languageService.Text(ExportRibDataFormText.AirTemperatureId)}{(IoC.LanguageIsEnglish ? " (to) " : " (в конце) ")}{IoC.UnitStr(AirTemperatureQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.FrostbiteIndex:
                        // No unit here, because CreateRibRow writes the frostbite index without a
                        // quantity id, so it is not converted.
                        text = $"{languageService.Text(ExportRibDataFormText.FrostbiteIndexId)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.FrostbiteRisks:
                        text = $"{languageService.Text(ExportRibDataFormText.FrostbiteRisksId)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.MethaneConcentration:
                        text = $"{languageService.Text(ExportRibDataFormText.MethaneConcentrationId)} {IoC.UnitStr(MethaneConcentrationQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.CarbonMonoxideConcentration:
                        text = $"{languageService.Text(ExportRibDataFormText.CarbonMonoxideConcentrationId)} {IoC.UnitStr(CarbonMonoxideConcentrationQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.HydrogenConcentration:
                        text = $"{languageService.Text(ExportRibDataFormText.HydrogenConcentrationId)} {IoC.UnitStr(HydrogenConcentrationQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.AirOverturningDeltaP:
                        text = $"{languageService.Text(ExportRibDataFormText.AirOverturningDepressionId)} {IoC.UnitStr(AirPressureQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.StationNumber:
                        // Station headers are fixed two-language strings, not language service
                        // texts. Apart from the percent sign on concentrations they carry no unit,
                        // which matches values that are written without unit conversion.
                        text = IoC.LanguageIsEnglish ? "Measuring station number" : "Номер замерной станции";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.FlowRateStation:
                        text = IoC.LanguageIsEnglish ? "Flow rate at measuring station" : "Расход на замерной станции";

                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.SpeedStation:
                        text = IoC.LanguageIsEnglish ? "Speed at the measuring station" : "Скорость на замерной станции";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.SectionalAreaStation:
                        text = IoC.LanguageIsEnglish ? "Sectional area at the measuring station" : "Площадь сечения на замерной станции";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.AirHumidityStation:
                        text = IoC.LanguageIsEnglish ? "Air humidity at the measuring station" : "Влажность воздуха на замерной станции";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.ConcentrationCh4Station:
                        text = IoC.LanguageIsEnglish ? "CH4 concentration at the measuring station, %" : "Концентрация CH4 на замерной станции, %";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.ConcentrationCoStation:
                        text = IoC.LanguageIsEnglish ? "CO concentration at the measuring station, %" : "Концентрация CO на замерной станции, %";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.ConcentrationCo2Station:
                        text = IoC.LanguageIsEnglish ? "CO2 concentration at the measuring station, %" : "Концентрация CO2 на замерной станции, %";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.ConcentrationH2sStation:
                        text = IoC.LanguageIsEnglish ? "H2S concentration at the measuring station, %" : "Концентрация H2S на замерной станции, %";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.ConcentrationNoStation:
                        text = IoC.LanguageIsEnglish ? "NO concentration at the measuring station, %" : "Концентрация NO на замерной станции, %";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.ConcentrationNo2Station:
                        text = IoC.LanguageIsEnglish ? "NO2 concentration at the measuring station, %" : "Концентрация NO2 на замерной станции, %";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.ConcentrationNoxStation:
                        text = IoC.LanguageIsEnglish ? "NOx concentration at the measuring station, %" : "Концентрация NOx на замерной станции, %";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.ConcentrationO2Station:
                        text = IoC.LanguageIsEnglish ? "O2 concentration at the measuring station, %" : "Концентрация O2 на замерной станции, %";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.ConcentrationSo2Station:
                        text = IoC.LanguageIsEnglish ? "SO2 concentration at the measuring station, %" : "Концентрация SO2 на замерной станции, %";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.PipePressureNatural:
                        // The unit matches GetDifferentialPressure, which already returns its
                        // value in this pipe pressure display unit.
                        text = $"{languageService.Text(ExportRibDataFormText.PipePressureNaturalId)} {IoC.UnitStr(CommonPipePressureQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.PipeDeltaPressure:
                        text = $"{languageService.Text(ExportRibDataFormText.PipeDeltaPressureId)} {IoC.UnitStr(CommonPipePressureQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.PipeWaterFlow:
                        text = $"{languageService.Text(ExportRibDataFormText.PipeWaterFlowId)} {IoC.UnitStr(CommonWaterFlowQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.PipeWaterVelocity:
                        text = $"{languageService.Text(ExportRibDataFormText.PipeWaterVelocityId)} {IoC.UnitStr(CommonWaterVelocityQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.PipeDiameters:
                        text = $"{languageService.Text(ExportRibDataFormText.PipeDiametersId)} {IoC.UnitStr(CommonPipeDiameterQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                    case RibExportParams.RibVolume:
                        text = $"{languageService.Text(ExportRibDataFormText.RibVolumeId)} {IoC.UnitStr(RibVolumeQuantity.IdValue)}";
                        cell.WorksheetColumn().Width = 25;
                        break;
                }
                //шапка
                cell.Style.Alignment.SetWrapText();
                cell.Style.Font.Bold = true;
                cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                cell.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;
                // The text is assigned after styling. The column index advances for every
                // parameter, matched or not, to stay aligned with CreateRibRow.
                cell.Value = text;
                columnIndx++;
            }
        }

        /// <summary>
        /// Picks the ribs to export from the scene according to ExportedRibs. The selected case
        /// keeps only the selected objects that are ribs and drops other kinds. Export sorts the
        /// result by name, so the order returned here does not matter.
        /// </summary>
        private IEnumerable<IRib> TargetRibs()
        {
            if (ExportedRibs == RibExportCategories.VisibleRibsOnly)
                return IoC.Scene.VisibleRibs();
            if (ExportedRibs == RibExportCategories.SelectedRibsOnly)
                return IoC.Scene.SelectedObjects.OfType<IRib>();
            return IoC.Scene.Ribs();
        }

        /// <summary>
        /// Writes a number into a cell, converted for display when a quantity is given. Null or an
        /// empty string leaves the cell empty. Any other value, including numeric strings from
        /// measurements, is converted to double. With quantityId left at its default, the original
        /// value is stored. Otherwise the cell gets IoC.UnitDisplayValue of the double for that
        /// quantity.
        /// </summary>
        private static void DoubleValueToExcel(IXLCell cell, object value, Guid quantityId = new Guid())
        {
            // Empty measurement fields arrive here as empty strings from
            // GetMeasurementCustomFieldValue, so they become blank cells instead of parse errors.
            if (value == null || value as string == "")
            {
                cell.Value = string.Empty;
                return;
            }

            // This conversion comes before the quantity check, so an unparsable string throws even
            // when the value would only be stored as is. Journal values are stored with a decimal
            // point whatever the culture.
            var doubleValue = Convert.ToDouble(value, CultureInfo.InvariantCulture);

            cell.DataType = XLDataType.Number;
            // The default id means no conversion: the original object is assigned, not the parsed
            // double.
            if (quantityId == new Guid())
            {
                cell.Value = value;
                return;
            }

            // Converted with the same quantity id whose unit string the matching header shows.
            cell.Value = IoC.UnitDisplayValue(quantityId, doubleValue, true);
        }

        /// <summary>
        /// Fills one data row. It walks the same parameter sequence as CreateTableHeaders and
        /// advances the column for every parameter, so cell N lines up with header N. Most values
        /// go through DoubleValueToExcel with the quantity of their header. Name, numbers, station
        /// number and frostbite risk are written directly.
        /// </summary>
        private void CreateRibRow(IXLWorksheet worksheet, int rowIndex, IRib rib)
        {
            int colIndx = 1;
            foreach (var param in FindExportedParameters())
            {
                var cell = worksheet.Cell(rowIndex, colIndx);
                // Holds station field text for the measurement cases. It is declared inside the
                // loop, so each column starts empty.
                var text = string.Empty;

                switch (param)
                {
                    case RibExportParams.Name:
                        cell.Value = rib.Name;
                        break;
                    case RibExportParams.Number:
                        cell.Value = rib.Number;
                        break;
                    case RibExportParams.FromNode:
                        // Node numbers are written as they are. The FromNode and ToNode columns
                        // only ever appear together, from the NodesNumbers flag.
                        cell.Value = rib.FromNode.Number;
                        break;
                    case RibExportParams.ToNode:
                        cell.Value = rib.ToNode.Number;
                        break;
                    case RibExportParams.Length:
                        DoubleValueToExcel(cell, rib.RealLength(), RibLengthQuantity.IdValue);
                        break;
                    case RibExportParams.AngleOfInclination:
                        DoubleValueToExcel(cell, RibProperties.CalculateTiltAngle(rib), DegreeQuantity.IdValue);
                        break;
                    case RibExportParams.RibPerimeter:
                        DoubleValueToExcel(cell, RibProperties.CalculatePerimeter(rib), RibPerimeterQuantity.IdValue);
                        break;
                    case RibExportParams.CrossSectionArea:

                        DoubleValueToExcel(cell, RibProperties.CrossSectionArea(rib), RibCrossAreaQuantity.IdValue);
                        break;
                    case RibExportParams.ModelQ:

                        // The absolute value drops the flow direction: a Q of -12.5 and a Q of
                        // 12.5 both export as 12.5 before unit conversion.
                        DoubleValueToExcel(cell, Math.Abs(rib.Q), AirQQuantity.IdValue);
                        break;
                    case RibExportParams.ModelAirVelocity:

                        DoubleValueToExcel(cell, RibProperties.TgdAirVelocity(rib), AirVelocityQuantity.IdValue);
                        break;
                    case RibExportParams.FullModelDeltaP:

                        DoubleValueToExcel(cell, RibProperties.TgdAirPDelta(rib), AirPressureQuantity.IdValue);
                        break;
                    case RibExportParams.RibItemsDeltaP:
                        // Sums the bulkhead pressure drops over the rib's items. A rib with no
                        // items sums to 0, so the cell shows 0 instead of staying blank.
                        var result = rib.Items.Sum(i => BulkheadProperties.TgdBulkheadAirPDelta(i));
                        DoubleValueToExcel(cell, result, AirPressureQuantity.IdValue);
                        break;
                    case RibExportParams.OwnResistance:

                        DoubleValueToExcel(cell, RibProperties.CalculateR(rib), AirResistanceQuantity.IdValue);
                        break;
                    case RibExportParams.RibItemsResistance:
                        // Same pattern for resistance: the total of every item's own resistance,
                        // and 0 for a rib without items.
                        var itemsResistance = rib.Items.Sum(i => i.CalculateBulkheadR());
                        DoubleValueToExcel(cell, itemsResistance, AirResistanceQuantity.IdValue);
                        break;

                    case RibExportParams.FullResistance:
                        DoubleValueToExcel(cell, RibProperties.CalculateFullR(rib), AirResistanceQuantity.IdValue);
                        break;
                    case RibExportParams.MeasuredPressureDrop:
                        DoubleValueToExcel(cell, RibProperties.CalculateVentSurveyAirPDelta(rib), AirPressureQuantity.IdValue);
                        break;
                    case RibExportParams.MeasuredQ:
                        DoubleValueToExcel(cell, RibProperties.VentSurveyQ(rib), AirQQuantity.IdValue);
                        break;
                    case RibExportParams.ModelQDeviation:
                        DoubleValueToExcel(cell, RibProperties.QDeviation(rib), AirQDeviationQuantity.IdValue);
                        break;

                    case RibExportParams.GuaranteedQ:
                        DoubleValueToExcel(cell, RibProperties.GuaranteedQ(rib), AirQQuantity.IdValue);
                        break;
                    case RibExportParams.MaxAirVelocity:
                        DoubleValueToExcel(cell, RibProperties.MaxAirVelocity(rib), AirVelocityQuantity.IdValue);
                        break;
                    case RibExportParams.MinAirVelocity:
                        // Minimum velocity is computed by RibMinAirVelocity below, not read from
                        // RibProperties.
                        DoubleValueToExcel(cell, RibMinAirVelocity(rib), AirVelocityQuantity.IdValue);
                        break;
                    case RibExportParams.AlphaFactor:
                        DoubleValueToExcel(cell, RibProperties.CalculateAlpha(rib), RibFrictionFactorQuantity.IdValue);
                        break;
                    case RibExportParams.VentWindowArea:
                        DoubleValueToExcel(cell, RibProperties.CalculateVentWindowArea(rib), RibCrossAreaQuantity.IdValue);
                        break;
                    case RibExportParams.FromAirTemperature:
                        // Temperatures come from the rib's end nodes: FromNode for this column and
                        // ToNode for the next.
                        DoubleValueToExcel(cell, RibEndNodeProperties.AirT(rib.FromNode), AirTemperatureQuantity.IdValue);
                        break;
                    case RibExportParams.ToAirTemperature:
                        DoubleValueToExcel(cell, RibEndNodeProperties.AirT(rib.ToNode), AirTemperatureQuantity.IdValue);
                        break;
                    case RibExportParams.FrostbiteIndex:
                        // No quantity id is passed, so the index is stored unconverted.
                        DoubleValueToExcel(cell, RibHeatProperties.FrostbiteIndex(rib));

                        break;
                    case RibExportParams.FrostbiteRisks:
                        // The risk is written as returned, without numeric conversion.
                        cell.Value = RibHeatProperties.FrostbiteRisk(rib);
                        break;
                    case RibExportParams.MethaneConcentration:
                        DoubleValueToExcel(cell, RibProperties.MethaneConcentration(rib), MethaneConcentrationQuantity.IdValue);
                        break;

                    case RibExportParams.CarbonMonoxideConcentration:
                        DoubleValueToExcel(cell, RibProperties.CarbonMonoxideConcentration(rib), CarbonMonoxideConcentrationQuantity.IdValue);
                        break;
                    case RibExportParams.HydrogenConcentration:
                        DoubleValueToExcel(cell, RibProperties.HydrogenConcentration(rib), HydrogenConcentrationQuantity.IdValue);

                        break;
                    case RibExportParams.AirOverturningDeltaP:
                        DoubleValueToExcel(cell, RibProperties.AirOverturningDeltaP(rib), AirPressureQuantity.IdValue);
                        break;
                    case RibExportParams.StationNumber:
                        // Station number is text from the first station item, or an empty string
                        // when the rib has none.
                        cell.Value = GetMeasurementStationNumber(rib.Items);
                        break;
                    case RibExportParams.FlowRateStation:
                        // Sums the station flow of every item and stores it without unit
                        // conversion, unlike ModelQ and MeasuredQ.
                        var stationQ = rib.Items.Sum(i => i.CalculateStationQ());
                        DoubleValueToExcel(cell, stationQ);
                        break;
                    case RibExportParams.SpeedStation:
                        // Station values are the raw text of the newest measurement that has the
                        // field. DoubleValueToExcel parses it with invariant culture and stores it
                        // unconverted, or leaves the cell blank when no measurement has the field.
                        text = GetMeasurementCustomFieldValue("Air.AirVelocity", rib);

                        DoubleValueToExcel(cell, text);
                        break;
                    case RibExportParams.SectionalAreaStation:
                        text = GetMeasurementCustomFieldValue("Air.CrossSectionArea", rib);

                        DoubleValueToExcel(cell, text);
                        break;
                    case RibExportParams.AirHumidityStation:
                        text = GetMeasurementCustomFieldValue("Air.Humidity", rib);

                        DoubleValueToExcel(cell, text);
                        break;
                    case RibExportParams.ConcentrationCh4Station:
                        text = GetMeasurementCustomFieldValue("Journal.CH4", rib);

                        DoubleValueToExcel(cell, text);
                        break;
                    case RibExportParams.ConcentrationCoStation:
                        text = GetMeasurementCustomFieldValue("Journal.CO", rib);

                        DoubleValueToExcel(cell, text);
                        break;
                    case RibExportParams.ConcentrationCo2Station:
                        text = GetMeasurementCustomFieldValue("Journal.CO2", rib);

                        DoubleValueToExcel(cell, text);
                        break;
                    case RibExportParams.ConcentrationH2sStation:
                        text = GetMeasurementCustomFieldValue("Journal.H2S", rib);

                        DoubleValueToExcel(cell, text);
                        break;
                    case RibExportParams.ConcentrationNoStation:
                        text = GetMeasurementCustomFieldValue("Journal.NO", rib);

                        DoubleValueToExcel(cell, text);
                        break;
                    case RibExportParams.ConcentrationNo2Station:
                        text = GetMeasurementCustomFieldValue("Journal.NO2", rib);

                        DoubleValueToExcel(cell, text);
                        break;
                    case RibExportParams.ConcentrationNoxStation:
                        text = GetMeasurementCustomFieldValue("Journal.NOx", rib);

                        DoubleValueToExcel(cell, text);
                        break;
                    case RibExportParams.ConcentrationO2Station:
                        text = GetMeasurementCustomFieldValue("Journal.O2", rib);

                        DoubleValueToExcel(cell, text);
                        break;
                    case RibExportParams.ConcentrationSo2Station:
                        text = GetMeasurementCustomFieldValue("Journal.SO2", rib);

                        DoubleValueToExcel(cell, text);
                        break;
                    case RibExportParams.PipePressureNatural:
                        // GetDifferentialPressure already returns a display-unit value, so no
                        // quantity id is passed here; passing one would convert it twice.
                        var dp = GetDifferentialPressure(rib);

                        DoubleValueToExcel(cell, dp);
                        break;
                    case RibExportParams.PipeDeltaPressure:
                        // Pipe values use the RibProperties class of the pipe namespace, not the
                        // aliased one, hence the fully qualified name.
                        DoubleValueToExcel(cell, BRASAREX.PipeProperties.RibProperties.CalculatePipeDeltaP(rib), CommonPipePressureQuantity.IdValue);
                        break;
                    case RibExportParams.PipeWaterFlow:
                        DoubleValueToExcel(cell, BRASAREX.PipeProperties.RibProperties.WaterFlow(rib), CommonWaterFlowQuantity.IdValue);
                        break;
                    case RibExportParams.PipeWaterVelocity:
                        DoubleValueToExcel(cell, BRASAREX.PipeProperties.RibProperties.CalculateWaterVelocity(rib), CommonWaterVelocityQuantity.IdValue);
                        break;
                    case RibExportParams.PipeDiameters:
                        DoubleValueToExcel(cell, BRASAREX.PipeProperties.RibProperties.PipeDiameter(rib), CommonPipeDiameterQuantity.IdValue);
                        break;
                    case RibExportParams.RibVolume:
                        // Volume is length times cross-section area in stored units, converted
                        // once as a volume. A rib 100 long with area 12 gives 1200 before
                        // conversion.
                        var ribVolume = rib.RealLength() * RibProperties.CrossSectionArea(rib);
                        DoubleValueToExcel(cell, ribVolume, RibVolumeQuantity.IdValue);
                        break;
                }

                colIndx++;
            }
        }

        /// <summary>
        /// Returns 0.1 times perimeter over cross-section area. For perimeter 16 and area 16 that
        /// is 0.1, and for perimeter 14 and area 12 about 0.117. An area below double.Epsilon,
        /// including zero or a negative value, returns 0 instead of dividing. The method is public
        /// and static, so it can be called without an export task.
        /// </summary>
        public static double RibMinAirVelocity(IRib rib)
        {
            if (RibProperties.CrossSectionArea(rib) < double.Epsilon)
                return 0;

            return 0.1 * RibProperties.CalculatePerimeter(rib) / RibProperties.CrossSectionArea(rib);
        }

        /// <summary>
        /// Reads the rib's DifferentialPressure custom field, parses it with invariant culture and
        /// converts it to the pipe pressure display unit. Empty or unparsable text gives 0.0 rather
        /// than null, so the cell shows 0 and not a blank.
        /// </summary>
        private double? GetDifferentialPressure(IRib rib)
        {
            string value = rib.CustomFields["DifferentialPressure"];
            if (string.IsNullOrEmpty(value))
                return 0.0;

            if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var result))
                return 0.0;

            return IoC.UnitDisplayValue(CommonPipePressureQuantity.IdValue, result, true);
        }

        /// <summary>
        /// Searches the rib's items in list order. For each item it takes the measurements newest
        /// first and keeps the first one whose named field is non-empty. The first item that yields
        /// a value wins and the search stops, so a newer measurement on a later item is not
        /// considered. Returns an empty string when no item has the field.
        /// </summary>
        private string GetMeasurementCustomFieldValue(string name, IRib rib)
        {
            var result = string.Empty;

            foreach (var ribItem in rib.Items)
            {
                // OrderByDescending on Date makes FirstOrDefault pick the latest measurement that
                // has the field. The result is null when the item has no such measurement.
                var measurement = IoC.Measurements.MeasurementsByObject(ribItem.Id).OrderByDescending(o => o.Date).FirstOrDefault(item =>
                    !string.IsNullOrEmpty(item.CustomFields[name]));

                var value = measurement?.CustomFields[name];
                // The predicate above already rejects empty fields, so this check mainly covers a
                // null measurement.
                if (!string.IsNullOrEmpty(value))
                {
                    result = value;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the station number field of the first item whose template has the station
        /// property enabled. It returns an empty string when the list is empty, when no item is a
        /// station, or when the field is null. Only the first station item counts, even if there
        /// are several.
        /// </summary>
        private static string GetMeasurementStationNumber(IList<IRibItem> ribItems)
        {
            if (!ribItems.Any())
                return string.Empty;

            // ToList materializes the filter so that Count and First do not rerun the template
            // checks.
            var stationItems = ribItems.Where(i => i.Template.HasPropertyEnabled(RibItemTemplateBase.IsStationProperty)).ToList();
            if (stationItems.Count == 0)
                return string.Empty;

            return stationItems.First().CustomFields[StationNumberField] ?? "";
        }

        /// <summary>
        /// Turns the header plus data rows into an Excel table covering rows 1 to rowCount + 1 and
        /// one column per exported parameter. With 3 ribs and 5 parameters the range is A1:E4. With
        /// no ribs the range is the header row alone.
        /// </summary>
        private void FormatDataAsTable(IXLWorksheet worksheet, int rowCount)
        {
            int columnCount = FindExportedParameters().Count();
            // With no parameters the range would have no columns, so no table is created.
            if (columnCount > 0)
                worksheet.Range(1, 1, rowCount + 1, columnCount).CreateTable();
        }

        /// <summary>
        /// Builds the workbook, saves it to fileName and opens it with its associated application.
        /// The workbook work runs inside ErrorHandler.TryExecuteFileAction, and the file is opened
        /// only when that call returns true.
        /// </summary>
        public void Export(string fileName)
        {
            // Checked before any work, so a null name throws here instead of inside the wrapped
            // file action.
            if (fileName == null)
                throw new ArgumentNullException(nameof(fileName));

            if (ErrorHandler.TryExecuteFileAction(
                    () =>
                    {
                        var workbook = new XLWorkbook();
                        // The worksheet name follows the UI language, like the headers.
                        var airwayWorksheetName = IoC.LanguageIsEnglish ? "Airway parameters" : "Параметры выработок";
                        var worksheet = workbook.Worksheets.Add(airwayWorksheetName);

                        // Headers go first, because the data rows assume row 1 is taken and start
                        // at row 2.
                        CreateTableHeaders(worksheet);

                        var currentRowIndex = 2;
                        // OrderBy on Name uses the default string comparer, so row order follows
                        // the current culture's sort rules.
                        foreach (var rib in TargetRibs().OrderBy(r => r.Name))
                        {
                            CreateRibRow(worksheet, currentRowIndex, rib);
                            currentRowIndex++;
                        }

                        // After the loop currentRowIndex is one past the last row, so subtracting
                        // 2 gives the rib count: 3 ribs leave it at 5, and 5 - 2 = 3.
                        FormatDataAsTable(worksheet, currentRowIndex - 2);

                        workbook.SaveAs(fileName);
                    }))
            {
                // UseShellExecute true lets the operating system open the saved workbook with the
                // program registered for its file type.
                Process.Start(new ProcessStartInfo(fileName) { UseShellExecute = true });
            }
        }
    }
}
