/*
 * Fills a ventilation report workbook for one mine section with that section's inputs and its
 * computed air requirements. PopulateReport computes the section's air consumption first, then
 * opens the workbook at fileName and takes its first worksheet. It then runs FirstPage,
 * FirstPageTable and ThirdPage, and saves the file. The three writers share the Section, Miner,
 * Blasting and People properties of the base class and the Consumption value set here. Because
 * FirstPageTable reads Consumption, the calculation must run before it.
 */
using System.IO;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using OfficeOpenXml;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Рассчет вентиляции лавы
    /// </summary>
    internal class CyrerixLongwallVentProject : CyrerixVentProjectBase
    {
        /// <summary>
        /// Колонка со значениями исходных данных и место для их внесения
        /// </summary>
        public const int Page1ParametersColumn = 2;

        /// <summary>
        /// Номер столбца в первой титульной странице, в котором начинается таблица выбранных факторов
        /// </summary>
        public const int Page1TableValueColumn = 9;

        /// <summary>
        /// Номер строки первого параметра на титульной странице
        /// </summary>
        public const int Page1Parameter1Row = 8;

        /// <summary>
        /// Номер строки в первой титульной странице, в которой начинается таблица выбранных факторов
        /// </summary>
        public const int Page1TableRow = 22;

        /// <summary>
        /// Номер строки первого параметра на последней странице
        /// </summary>
        public const int Page3Parameter1Row = 99;

        /// <summary>
        /// Колонка со значениями исходных данных и место для их внесения
        /// </summary>
        public const int Page3ValueColumn = 7;

        /// <summary>
        /// Единица измерения
        /// </summary>
        public const int Page3UnitColumn = 9;

        /// <summary>
        /// Resource name of the workbook template for this report. PopulateReport does not create a
        /// workbook; it expects the file at fileName to hold one with at least one worksheet, since
        /// First() throws when there is none.
        /// </summary>
        public override string ReportTemplateResourceName => "BRASAREX.AirRequirements.bk_longwall_vent_project.xlsx";

        protected override bool PopulateReport(string fileName)
        {
            // A report without a section returns false and leaves the file untouched.
            if (Section == null)
            {
                return false;
            }

            // A new calculation is made on each call, so Calculation and Consumption always
            // describe the current Section. Consumption must be set before FirstPageTable reads
            // it.
            Calculation = new MineSectionCalculation();
            Consumption = Calculation.Calculate(Section, false);
            // Opens the existing file at fileName, and Save writes the changes back to that same
            // path.
            var excelPackage = new ExcelPackage(new FileInfo(fileName));
            var worksheet = excelPackage.Workbook.Worksheets.First();

            // The three writers touch separate cells: column 2 at rows 8-17, the table from row 21
            // to row 31, and columns 7 and 9 at rows 99-117. Their order among themselves
            // therefore does not change the output.
            FirstPage(worksheet);
            FirstPageTable(worksheet);

            ThirdPage(worksheet);

            excelPackage.Save();
            return true;
        }

        /// <summary>
        /// Writes labelled text lines into column 2 from row 8. Offsets 2 and 6, which are rows 10
        /// and 14, are never written, so the template's own content stays there.
        /// </summary>
        private void FirstPage(ExcelWorksheet worksheet)
        {
            if (Section.Parent() != null)
            {
                worksheet.Cells[Page1Parameter1Row, Page1ParametersColumn].Value = "Участок: " + Section.Parent().DisplayName;
            }
            worksheet.Cells[Page1Parameter1Row + 1, Page1ParametersColumn].Value = "Наименование лавы: " + Section.DisplayName;
            // Miner filters the section's components on every access and is null when there is no
            // miner or the section's vent mode disables that type. The local keeps one result for
            // the whole block.
            var miner = Miner;
            if (miner != null)
            {
                // Unlike the two lines below, a null miner model has no "-" fallback.
                // Concatenating null adds nothing, so the cell holds only the label.
                worksheet.Cells[Page1Parameter1Row + 3, Page1ParametersColumn].Value =  "Тип комбайна: проходческий комплекс " + AirComponentProps.MinerModel(miner)?.DisplayName;
                worksheet.Cells[Page1Parameter1Row + 4, Page1ParametersColumn].Value = "Тип конвейера: " + (AirComponentProps.ConveyorType(miner)?.DisplayName ?? "-");
                worksheet.Cells[Page1Parameter1Row + 5, Page1ParametersColumn].Value =  "Тип механизированной крепи: " + (AirComponentProps.SupportType(miner)?.DisplayName ?? "-");
                // Seam height and face width are written only for a longwall miner. Both take the
                // unit of RibPerimeterQuantity.
                if (AirComponentProps.MinerType(miner) == MinerTypes.Longwall)
                {
                    worksheet.Cells[Page1Parameter1Row + 7, Page1ParametersColumn].Value = "Вынимаемая мощность пласта: " + AirComponentProps.MinerHeight(miner) + " " + IoC.UnitStr(RibPerimeterQuantity.IdValue);
                    worksheet.Cells[Page1Parameter1Row + 8, Page1ParametersColumn].Value = "Ширина призабойной части лавы: " + AirComponentProps.RibWidth(miner) + " " + IoC.UnitStr(RibPerimeterQuantity.IdValue);
                }
            }

            var people = People;
            if (people != null)
            {
                // Row 17, with the count taken from the people component.
                worksheet.Cells[Page1Parameter1Row + 9, Page1ParametersColumn].Value = "Наибольшее число людей в смене: " + AirComponentProps.NumberOfPeople(people) + " чел";
            }
        }

        /// <summary>
        /// Row 21 gets the column header with the air-flow unit. Rows 22-26 get the per-factor
        /// flows in a fixed order: CH4, heat, dust, minimum velocity, O2. Row 27 holds MaxQ, and
        /// column 1 of row 31 repeats MaxQ as a "Qз = value unit" line. The values are display
        /// strings, not numbers.
        /// </summary>
        private void FirstPageTable(ExcelWorksheet worksheet)
        {
            worksheet.Cells[Page1TableRow - 1, Page1TableValueColumn].Value = "Значение по выбранному фактору, " + IoC.UnitStr(AirQQuantity.IdValue);
            worksheet.Cells[Page1TableRow, Page1TableValueColumn].Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, Consumption.FactorQ(CH4Factor.IdValue));
            worksheet.Cells[Page1TableRow + 1, Page1TableValueColumn].Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, Consumption.FactorQ(HeatFactor.IdValue));
            worksheet.Cells[Page1TableRow + 2, Page1TableValueColumn].Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, Consumption.FactorQ(DustFactor.IdValue));
            worksheet.Cells[Page1TableRow + 3, Page1TableValueColumn].Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, Consumption.FactorQ(VMinFactor.IdValue));
            worksheet.Cells[Page1TableRow + 4, Page1TableValueColumn].Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, Consumption.FactorQ(O2Factor.IdValue));
            worksheet.Cells[Page1TableRow + 5, Page1TableValueColumn].Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, Consumption.MaxQ);
            worksheet.Cells[Page1TableRow + 9, 1].Value = "Qз = " + IoC.UnitDisplayValueStr(AirQQuantity.IdValue, Consumption.MaxQ) + " " + IoC.UnitStr(AirQQuantity.IdValue);
        }

        /// <summary>
        /// Fills the source-data block from row 99. Values go in column 7 and units in column 9,
        /// and rows whose component is missing stay blank.
        /// </summary>
        private void ThirdPage(ExcelWorksheet worksheet)
        {
            var miner = Miner;
            var drillRig = Blasting;
            var layer = (CyrerixLayer)null;
            // Layer choice: the miner's layer is used when a miner exists without relative CH4
            // content. Otherwise the drill rig's layer is used. With neither, rows 99-100 stay
            // empty.
            if (miner != null
                && !AirComponentProps.HasRelativeCH4Content(miner))
            {
                layer = AirComponentProps.CyrerixLayer(miner);
            }
            if (layer == null
                && drillRig != null)
            {
                layer = AirComponentProps.CyrerixLayer(drillRig);
            }

            if (layer != null)
            {
                worksheet.Cells[Page3Parameter1Row, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(GasContentQuantity.IdValue, layer.CH4Content);
                worksheet.Cells[Page3Parameter1Row, Page3UnitColumn].Value = IoC.UnitStr(GasContentQuantity.IdValue);

                worksheet.Cells[Page3Parameter1Row + 1, Page3ValueColumn].Value = layer.CH4ContentVariationK;
                worksheet.Cells[Page3Parameter1Row + 1, Page3UnitColumn].Value = "-";
            }
            // Row 101 gets 0.9 when a miner is present, or 0.6 only for blasting without a miner.
            // It stays blank when both are absent.
            if (miner != null)
            {
                worksheet.Cells[Page3Parameter1Row + 2, Page3ValueColumn].Value = 0.9;
                worksheet.Cells[Page3Parameter1Row + 2, Page3UnitColumn].Value = "-";
            }
            else if (drillRig != null)
            {
                worksheet.Cells[Page3Parameter1Row + 2, Page3ValueColumn].Value = 0.6;
                worksheet.Cells[Page3Parameter1Row + 2, Page3UnitColumn].Value = "-";
            }

            // Row 102 is written for every section, whatever its components.
            worksheet.Cells[Page3Parameter1Row + 3, Page3ValueColumn].Value = 2.09;
            worksheet.Cells[Page3Parameter1Row + 3, Page3UnitColumn].Value = "т/м3";

            if (miner != null)
            {
                // The miner's performance is scaled by 60 before display; for example, 5 becomes
                // 300.
                var performance = CyrerixMinerCalculation.MinerPerformance(miner) * 60.0;
                worksheet.Cells[Page3Parameter1Row + 4, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(LoadingPerformanceQuantity.IdValue, performance);
                worksheet.Cells[Page3Parameter1Row + 4, Page3UnitColumn].Value = IoC.UnitStr(LoadingPerformanceQuantity.IdValue);
            }

            // Row 104 always shows 1 converted to the display unit of gas concentration.
            worksheet.Cells[Page3Parameter1Row + 5, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(GasConcentrationQuantity.IdValue, 1);
            worksheet.Cells[Page3Parameter1Row + 5, Page3UnitColumn].Value = IoC.UnitStr(GasConcentrationQuantity.IdValue);

            if (miner != null)
            {
                // Rows 105-108 come from the miner alone: initial gas concentration, engine power,
                // engine efficiency and intake air temperature, each with its display unit.
                worksheet.Cells[Page3Parameter1Row + 6, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(GasConcentrationQuantity.IdValue, AirComponentProps.InitialGasC(miner));
                worksheet.Cells[Page3Parameter1Row + 6, Page3UnitColumn].Value = IoC.UnitStr(GasConcentrationQuantity.IdValue);

                worksheet.Cells[Page3Parameter1Row + 7, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(EnginePowerQuantity.IdValue, AirComponentProps.EnginePower(miner, 95.0));
                worksheet.Cells[Page3Parameter1Row + 7, Page3UnitColumn].Value = IoC.UnitStr(EnginePowerQuantity.IdValue);

                worksheet.Cells[Page3Parameter1Row + 8, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(EngineEfficiencyQuantity.IdValue, AirComponentProps.EngineEfficiency(miner));
                worksheet.Cells[Page3Parameter1Row + 8, Page3UnitColumn].Value = IoC.UnitStr(EngineEfficiencyQuantity.IdValue);

                worksheet.Cells[Page3Parameter1Row + 9, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(AirTemperatureQuantity.IdValue, CyrerixMinerCalculation.InputAirT(miner));
                worksheet.Cells[Page3Parameter1Row + 9, Page3UnitColumn].Value = IoC.UnitStr(AirTemperatureQuantity.IdValue);
            }

            // Rows 109 and 110 hold fixed values that do not depend on any component.
            worksheet.Cells[Page3Parameter1Row + 10, Page3ValueColumn].Value = 1.3;
            worksheet.Cells[Page3Parameter1Row + 10, Page3UnitColumn].Value = "кДж / м3 * К";
            worksheet.Cells[Page3Parameter1Row + 11, Page3ValueColumn].Value = 0.7;
            worksheet.Cells[Page3Parameter1Row + 11, Page3UnitColumn].Value = "-";

            if (miner != null)
            {
                // Heat coefficient in row 111, written as returned by the calculation and shown as
                // dimensionless.
                worksheet.Cells[Page3Parameter1Row + 12, Page3ValueColumn].Value = CyrerixMinerCalculation.HeatK(miner);
                worksheet.Cells[Page3Parameter1Row + 12, Page3UnitColumn].Value = "-";
            }
            // Row 112 always gets a velocity: the miner's minimum, or 0.2 with no miner. Either
            // value is written as returned, not passed through UnitDisplayValueStr, while the unit
            // label comes from IoC.UnitStr.
            if (miner != null)
            {
                worksheet.Cells[Page3Parameter1Row + 13, Page3ValueColumn].Value = CyrerixMinerCalculation.VMin(miner);
                worksheet.Cells[Page3Parameter1Row + 13, Page3UnitColumn].Value = IoC.UnitStr(AirVelocityQuantity.IdValue);
            }
            else
            {
                worksheet.Cells[Page3Parameter1Row + 13, Page3ValueColumn].Value = 0.2;
                worksheet.Cells[Page3Parameter1Row + 13, Page3UnitColumn].Value = IoC.UnitStr(AirVelocityQuantity.IdValue);
            }
            if (miner != null)
            {
                // Row 113, the minimum velocity for dust, is written only when a miner exists.
                worksheet.Cells[Page3Parameter1Row + 14, Page3ValueColumn].Value = CyrerixMinerCalculation.DustVMin(miner);
                worksheet.Cells[Page3Parameter1Row + 14, Page3UnitColumn].Value = IoC.UnitStr(AirVelocityQuantity.IdValue);
            }
            if (miner != null)
            {
                // Rows 114-116 hold three miner-based areas, all labelled with the
                // RibCrossAreaQuantity unit. The false argument matches the one used for CrossArea
                // in this call.
                worksheet.Cells[Page3Parameter1Row + 15, Page3ValueColumn].Value = CyrerixMinerCalculation.CrossArea(miner, false);
                worksheet.Cells[Page3Parameter1Row + 15, Page3UnitColumn].Value = IoC.UnitStr(RibCrossAreaQuantity.IdValue);
                worksheet.Cells[Page3Parameter1Row + 16, Page3ValueColumn].Value = CyrerixMinerCalculation.SupportArea(miner);
                worksheet.Cells[Page3Parameter1Row + 16, Page3UnitColumn].Value = IoC.UnitStr(RibCrossAreaQuantity.IdValue);
                worksheet.Cells[Page3Parameter1Row + 17, Page3ValueColumn].Value = CyrerixMinerCalculation.ConveyorArea(miner);
                worksheet.Cells[Page3Parameter1Row + 17, Page3UnitColumn].Value = IoC.UnitStr(RibCrossAreaQuantity.IdValue);
            }
            // Row 117 holds the people count. People is resolved twice here, and each access
            // filters the section's components again.
            if (People != null)
            {
                worksheet.Cells[Page3Parameter1Row + 18, Page3ValueColumn].Value = AirComponentProps.NumberOfPeople(People);
                worksheet.Cells[Page3Parameter1Row + 18, Page3UnitColumn].Value = "чел.";
            }
        }
    }
}
