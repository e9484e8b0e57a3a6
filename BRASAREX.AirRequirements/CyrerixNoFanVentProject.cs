/*
 * Fills an Excel report template for a mine section's through-ventilation project. PopulateReport
 * runs the section air calculation once, storing Calculation and Consumption. It then fills the
 * template's first worksheet in three passes: identification text, input parameters drawn from the
 * miner, blasting and people components, and per-factor air quantities from Consumption. Cell
 * positions come from the constants and literal row numbers, so they must match the template
 * layout. Numeric values go through the IoC unit helpers and appear in the user's display units.
 */
using BRASAREX.WelmeRen.Common;
using OfficeOpenXml;
using System;
using System.ComponentModel;
using System.Linq;
using System.Resources;

namespace BRASAREX.AirRequirements
{
    internal class CyrerixNoFanVentProject : CyrerixVentProjectBase
    {
        /// <summary>
        /// Template coordinates, 1-based as EPPlus cells are. Page 3 puts values in column 7 and
        /// units in column 9; page 4 puts values in column 9 starting at row 142.
        /// </summary>
        public const int Page1ParametersColumn = 2;
        public const int Page1Parameter1Row = 8;
        public const int Page3Parameter1Row = 107;
        public const int Page3ValueColumn = 7;
        public const int Page3UnitColumn = 9;
        public const int Page4Parameter1Row = 142;
        public const int Page4ValueColumn = 9;

        public override string ReportTemplateResourceName => "BRASAREX.AirRequirements.bk_no_fan_vent_project.xlsx";

        public override string ReportFileName => "Проект проветривания.xlsx";

        /// <summary>
        /// Заполняет отчет по проекту проветривания
        /// </summary>
        /// <param name="fileName">файл с шаблоном отчета</param>
        /// <returns>true если формирование отчета выполнено успешно</returns>
        protected override bool PopulateReport(string fileName)
        {
            // Without a section there is nothing to compute, and the template file is left
            // unchanged.
            if (Section == null)
                return false;
            Calculation = new MineSectionCalculation();
            // Consumption must be set before FourthPage runs, because that page reads its
            // per-factor and maximum quantities.
            Consumption = Calculation.Calculate(Section, false);
            var package = new ExcelPackage(new System.IO.FileInfo(fileName));
            // Only the first worksheet is written, so every page of the report is a row range on
            // that one sheet.
            var worksheet = package.Workbook.Worksheets.First();

            FirstPage(worksheet);
            ThirdPage(worksheet);
            FourthPage(worksheet);

            package.Save();
            return true;
        }

        void FirstPage(ExcelWorksheet worksheet)
        {
            // Writes labelled text into rows 8, 9, 10, 12 and 13 of column 2. The area line is
            // skipped when the section has no parent, the miner lines when there is no miner, and
            // the people line when there is no people component.
            var parent = Section.Parent();
            if (parent != null)
            {
                worksheet.Cells[8, Page1ParametersColumn].Value = $"Участок: {parent.DisplayName}";
            }

            worksheet.Cells[9, Page1ParametersColumn].Value = $"Наименование выработки (рабочей зоны): {Section.DisplayName}";

            var miner = Miner;
            if (miner != null)
            {
                worksheet.Cells[10, Page1ParametersColumn].Value = $"Тип применяемого обрудования: проходческий комплекс {AirComponentProps.MinerModel(miner)?.DisplayName}";
                worksheet.Cells[12, Page1ParametersColumn].Value = $"сечение выработки: {IoC.UnitDisplayValueStr(RibCrossAreaQuantity.IdValue, AirComponentProps.RibCrossSectionArea(miner), true)} {IoC.UnitStr(RibCrossAreaQuantity.IdValue)}";
            }
            var people = People;
            if (people != null)
            {
                worksheet.Cells[13, Page1ParametersColumn].Value = $"наибольшее число людей в смене: {AirComponentProps.NumberOfPeople(people).ToString()} чел";
            }
        }

        private void ThirdPage(ExcelWorksheet worksheet)
        {
            var miner = Miner;
            var blasting = Blasting;
            var layer = (CyrerixLayer)null;
            // The miner's layer is used only when the miner has no relative CH4 content;
            // otherwise, or when there is no miner, the blasting component's layer is tried.
            // Example: a miner with relative CH4 content plus a blasting component with a layer
            // gives the blasting layer's values. With no layer, rows 107–108 keep their template
            // content.
            if (miner != null && !AirComponentProps.HasRelativeCH4Content(miner))
                layer = AirComponentProps.CyrerixLayer(miner);
            if (layer == null && blasting != null)
                layer = AirComponentProps.CyrerixLayer(blasting);
            if (layer != null)
            {
                    worksheet.Cells[Page3Parameter1Row, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(GasContentQuantity.IdValue, layer.CH4Content, true);
                    worksheet.Cells[Page3Parameter1Row, Page3UnitColumn].Value = IoC.UnitStr(GasContentQuantity.IdValue);
                    worksheet.Cells[Page3Parameter1Row + 1, Page3ValueColumn].Value = layer.CH4ContentVariationK;
                    worksheet.Cells[Page3Parameter1Row + 1, Page3UnitColumn].Value = "-";
            }

            if (miner != null)
            {
                // The row 109 coefficient depends on the component present: 0.9 with a miner, 0.6
                // with blasting alone, and blank if there is neither.
                worksheet.Cells[Page3Parameter1Row + 2, Page3ValueColumn].Value = 0.9;
                worksheet.Cells[Page3Parameter1Row + 2, Page3UnitColumn].Value = "-";
            }
            else if (blasting != null)
            {
                worksheet.Cells[Page3Parameter1Row + 2, Page3ValueColumn].Value = 0.6;
                worksheet.Cells[Page3Parameter1Row + 2, Page3UnitColumn].Value = "-";
            }

            // Row 110 gets 2.09 t/m3 for every section.
            worksheet.Cells[Page3Parameter1Row + 3, Page3ValueColumn].Value = 2.09;
            worksheet.Cells[Page3Parameter1Row + 3, Page3UnitColumn].Value = "т/м3";

            if (miner != null)
            {
                // The miner performance is multiplied by 60 before being formatted in
                // LoadingPerformanceQuantity units.
                var newMinerPerformance = CyrerixMinerCalculation.MinerPerformance(miner) * 60;
                worksheet.Cells[Page3Parameter1Row + 4, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(LoadingPerformanceQuantity.IdValue, newMinerPerformance, true);
                worksheet.Cells[Page3Parameter1Row + 4, Page3UnitColumn].Value = IoC.UnitStr(LoadingPerformanceQuantity.IdValue);
            }
            // Row 112 always holds 1.0 in gas concentration units, whatever the section's
            // components are.
            worksheet.Cells[Page3Parameter1Row + 5, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(GasConcentrationQuantity.IdValue, 1.0, true);
            worksheet.Cells[Page3Parameter1Row + 5, Page3UnitColumn].Value = IoC.UnitStr(GasConcentrationQuantity.IdValue);

            if (miner != null)
            {
                worksheet.Cells[Page3Parameter1Row + 6, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(GasConcentrationQuantity.IdValue, AirComponentProps.InitialGasC(miner), true);
                worksheet.Cells[Page3Parameter1Row + 6, Page3UnitColumn].Value = IoC.UnitStr(GasConcentrationQuantity.IdValue);
                worksheet.Cells[Page3Parameter1Row + 7, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(EnginePowerQuantity.IdValue, AirComponentProps.EnginePower(miner, 95.0), true);
                worksheet.Cells[Page3Parameter1Row + 7, Page3UnitColumn].Value = IoC.UnitStr(EnginePowerQuantity.IdValue);
                worksheet.Cells[Page3Parameter1Row + 8, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(EngineEfficiencyQuantity.IdValue, AirComponentProps.EngineEfficiency(miner), true);
                worksheet.Cells[Page3Parameter1Row + 8, Page3UnitColumn].Value = IoC.UnitStr(EngineEfficiencyQuantity.IdValue);
                worksheet.Cells[Page3Parameter1Row + 9, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(AirTemperatureQuantity.IdValue, CyrerixMinerCalculation.InputAirT(miner), true);
                worksheet.Cells[Page3Parameter1Row + 9, Page3UnitColumn].Value = IoC.UnitStr(AirTemperatureQuantity.IdValue);
            }
            // Rows 117 onward continue the page 3 block (107 + 10) but are addressed by literal
            // numbers. Rows 117 and 118 always receive fixed constants.
            worksheet.Cells[117, Page3ValueColumn].Value = 1.3;
            worksheet.Cells[117, Page3UnitColumn].Value = "кДж / м3 * К";
            worksheet.Cells[118, Page3ValueColumn].Value = 0.7;
            worksheet.Cells[118, Page3UnitColumn].Value = "-";

            if (miner != null)
            {
                worksheet.Cells[119, Page3ValueColumn].Value = CyrerixMinerCalculation.HeatK(miner);
                worksheet.Cells[119, Page3UnitColumn].Value = "-";
            }
            // When there is no miner, the row 120 velocity falls back to 0.2, so this row is
            // always filled.
            if (miner != null)
            {
                worksheet.Cells[120, Page3ValueColumn].Value = CyrerixMinerCalculation.VMin(miner);
                worksheet.Cells[120, Page3UnitColumn].Value = IoC.UnitStr(AirVelocityQuantity.IdValue);
            }
            else
            {
                worksheet.Cells[120, Page3ValueColumn].Value = 0.2;
                worksheet.Cells[120, Page3UnitColumn].Value = IoC.UnitStr(AirVelocityQuantity.IdValue);
            }
            // The row 121 cross area comes from the miner, otherwise from the VMin component; with
            // neither it stays blank.
            if (miner != null)
            {
                worksheet.Cells[121, Page3ValueColumn].Value = CyrerixMinerCalculation.CrossArea(miner, true);
                worksheet.Cells[121, Page3UnitColumn].Value = IoC.UnitStr(RibCrossAreaQuantity.IdValue);
            } else if (VMin != null)
            {
                worksheet.Cells[121, Page3ValueColumn].Value = CyrerixVMinCalculation.CrossArea(VMin);
                worksheet.Cells[121, Page3UnitColumn].Value = IoC.UnitStr(RibCrossAreaQuantity.IdValue);
            }
            if (People != null)
            {
                worksheet.Cells[122, Page3ValueColumn].Value = AirComponentProps.NumberOfPeople(People);
                worksheet.Cells[122, Page3UnitColumn].Value = "чел.";
            }
        }

        private void FourthPage(ExcelWorksheet worksheet)
        {
            // Row 141 is the column header and names the air quantity unit used by the rows below.
            worksheet.Cells[141, Page4ValueColumn].Value = $"Значение по выбранному фактору, {IoC.UnitStr(AirQQuantity.IdValue)}";

            // Rows 142–145 hold the air quantity for the CH4, heat, VMin and O2 factors, each
            // formatted in AirQQuantity units.
            var ch4Q = Consumption.FactorQ(CH4Factor.IdValue);
            worksheet.Cells[Page4Parameter1Row, Page4ValueColumn].Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, ch4Q, true);

            var heatQ = Consumption.FactorQ(HeatFactor.IdValue);
            worksheet.Cells[Page4Parameter1Row + 1, Page4ValueColumn].Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, heatQ, true);
            var vminQ = Consumption.FactorQ(VMinFactor.IdValue);
            worksheet.Cells[Page4Parameter1Row + 2, Page4ValueColumn].Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, vminQ, true);
            var o2Q = Consumption.FactorQ(O2Factor.IdValue);
            worksheet.Cells[Page4Parameter1Row + 3, Page4ValueColumn].Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, o2Q, true);
            // Row 146 shows the largest of the four values; for example, 3.2, 4.1, 2.5 and 1.0
            // give 4.1.
            worksheet.Cells[Page4Parameter1Row + 4, Page4ValueColumn].Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, Math.Max(ch4Q, Math.Max(heatQ, Math.Max(vminQ, o2Q))), true);
            // The summary in row 153, column 1 takes Consumption.MaxQ directly rather than the row
            // 146 value.
            worksheet.Cells[153, 1].Value = $"Q р рз = {IoC.UnitDisplayValueStr(AirQQuantity.IdValue, Consumption.MaxQ, true)} {IoC.UnitStr(AirQQuantity.IdValue)}";
        }
    }
}
