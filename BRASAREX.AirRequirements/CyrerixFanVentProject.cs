/*
 * Fills an Excel ventilation-project workbook for one mine section that uses a local fan.
 * PopulateReport runs the section air calculation, opens the file and writes labelled parameter
 * texts and values into fixed cells on the first sheet across several report pages. It then writes
 * fan-pressure and duct-resistance curve points into columns A to D of the last sheet and adds a
 * scatter chart on the first sheet that reads them. Each fan figure comes through a small helper
 * that picks the exhaust or the force variant from the fan's ventilation method. Consumption must
 * be set before the page methods run.
 */
namespace BRASAREX.AirRequirements
{
    using BRASAREX.AirflowProperties;
    using BRASAREX.WelmeRen.Common;
    using OfficeOpenXml;
    using OfficeOpenXml.Drawing.Chart;
    using System;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Cyrerix fan ventilation project with fan chart data populated on the last sheet
    /// </summary>
    class CyrerixFanVentProject : CyrerixVentProjectBase
    {
        //Defaulkt positins of data cells
        public const int Page1ParametersColumn = 2;

        /// <summary>
        /// Within this class it is read only for the section's parent row; the other first-page
        /// rows are written as literal row numbers.
        /// </summary>
        public const int Page1Parameter1Row = 8;

        //Page 3 start positions
        public const int Page3Parameter1Row = 105;

        /// <summary>
        /// Page-three values and their units sit side by side in columns 7 and 9 on the same row.
        /// </summary>
        public const int Page3ValueColumn = 7;

        public const int Page3UnitColumn = 9;

        //Page 4 start positions
        public const int Page4Parameter1Row = 139;

        /// <summary>
        /// Page four has no unit column; units are built into the value text or into the row label.
        /// </summary>
        public const int Page4ValueColumn = 9;

        // Chart data will be stored on the last sheet.
        // Pressure curve Q/P in columns A/B starting at row 1.
        // Duct resistance curve Q/P in columns C/D starting at row 1.
        public const int PressureCurveQColumn = 1;
        /// <summary>
        /// Each curve holds X (air quantity Q) in the lower column and Y (pressure P) in the next
        /// one, so each series reads a pair of adjacent columns.
        /// </summary>
        public const int PressureCurvePColumn = 2;
        public const int DuctRCurveQColumn = 3;
        public const int DuctRCurvePColumn = 4;

        // Chart placed on the first sheet below page 4 content
        public const int FanChartRow = 147;

        /// <summary>
        /// Report template resource name property
        /// </summary>
        public override string ReportTemplateResourceName => "BRASAREX.AirRequirements.bk_fan_vent_project.xlsx";

        /// <summary>
        /// Report file name property
        /// </summary>
        public override string ReportFileName => "Проект проветривания.xlsx";

        /// <summary>
        /// Populates report parameters from the excel file
        /// </summary>
        /// <param name="fileName">Excel file name</param>
        protected override bool PopulateReport(string fileName)
        {
            // With no section it returns false before any calculation runs or any file is opened.
            if (Section == null) { return false; }

            // A new calculation object is built for each report, so no results carry over from an
            // earlier run.
            Calculation = new MineSectionCalculation();

            // The second argument is passed as false; the result holds the per-factor air
            // quantities that FourthPage reads.
            var consumption = Calculation.Calculate(Section, false);

            // The package is opened on the existing file and saved back to that same file at the
            // end.
            var package = new ExcelPackage(new System.IO.FileInfo(fileName));

            // When the workbook has only one sheet, First and Last return the same sheet, so the
            // curve data lands in columns A to D of the report sheet itself.
            var sheet1 = package.Workbook.Worksheets.First();
            var debugSheet = package.Workbook.Worksheets.Last();

            // Pass the consumption to the base class
            Consumption = consumption;

            // The page fills run in order and write distinct cells; FourthPage has to come after
            // Consumption is assigned above.
            FirstPage(sheet1);

            ThirdPage(sheet1);

            FourthPage(sheet1);

            // The chart goes on the first sheet, and its series point at the cells written to the
            // last sheet.
            CreateFanChart(sheet1, debugSheet);

            package.Save();

            // True only means the workbook was filled and saved; the content of individual cells
            // is not checked.
            return true;
        }

        /// <summary>
        /// Fills the first page of the report
        /// </summary>
        private void FirstPage(ExcelWorksheet worksheet)
        {
            //Parameters column 2
            if (Section.Parent() != null)
            {
                // Column 2 here equals Page1ParametersColumn, and the row is left as the template
                // has it when the section has no parent.
                worksheet.Cells[Page1Parameter1Row, 2].Value = "Участок: " + Section.Parent().DisplayName;
            }

            // Each first-page cell gets one whole line of text: a label with its value and unit
            // appended, not the value alone.
            worksheet.Cells[9, Page1ParametersColumn].Value = "Наименование выработки (рабочей зоны): " + Section.DisplayName;

            // The base properties are read once into locals, and each block runs only when its
            // component exists, so missing components leave the template's text unchanged.
            var miner = Miner;

            if (miner != null)
            {
                // If MinerModel() returns null, the null-conditional yields null and the label
                // ends with no model name.
                worksheet.Cells[10, Page1ParametersColumn].Value = "Тип применяемого обрудования: проходческий комплекс " + miner.MinerModel()?.DisplayName;

                // Display values go through IoC.UnitDisplayValueStr for the quantity's id and get
                // the unit text from IoC.UnitStr, so the report follows the chosen unit system.
                worksheet.Cells[12, Page1ParametersColumn].Value = "сечение выработки: " + IoC.UnitDisplayValueStr(RibCrossAreaQuantity.IdValue, miner.RibCrossSectionArea(), true, false) + " " + IoC.UnitStr(RibCrossAreaQuantity.IdValue);
            }

            var people = People;

            if (people != null)
            {
                worksheet.Cells[14, Page1ParametersColumn].Value = "наибольшее число людей в смене: " + people.NumberOfPeople() + " чел";
            }

            var fan = Fan;

            // All duct and fan rows (13, 16–18, 20–23, 26, 27, 29, 30, 32) are written only when a
            // fan exists and the duct of its active method (exhaust or force) is present.
            if (fan != null  && FanHasDuct(fan))
            {
                // Any stretching other than Strong is printed as the weak option.
                worksheet.Cells[16, Page1ParametersColumn].Value = "натяжение трубопровода: " + (DuctStretching(fan) == Stretchings.Strong ? "сильное" : "слабое");

                worksheet.Cells[17, Page1ParametersColumn].Value = "длина трубопровода: " + IoC.UnitDisplayValueStr(RibLengthQuantity.IdValue, DuctLength(fan), true, false) + " " + IoC.UnitStr(RibLengthQuantity.IdValue);
                // Row 13, the greatest distance from the fresh air stream, reuses the duct length,
                // so rows 13 and 17 always show the same value.
                worksheet.Cells[13, Page1ParametersColumn].Value = "наибольшее удаление от свежей струи воздуха: " + IoC.UnitDisplayValueStr(RibLengthQuantity.IdValue, DuctLength(fan), true, false) + " " + IoC.UnitStr(RibLengthQuantity.IdValue);

                worksheet.Cells[18, Page1ParametersColumn].Value = "диаметр трубопровода: " + IoC.UnitDisplayValueStr(DuctDiameterQuantity.IdValue, DuctDiameter(fan), true, false) + " " + IoC.UnitStr(DuctDiameterQuantity.IdValue);

                // These counts are the fittings of the active duct: 45° and 90° turns, forked tees
                // and fabric taps.
                worksheet.Cells[20, Page1ParametersColumn].Value = "поворот на 45 градусов: " + Duct45Turns(fan).ToString() + " шт";
                worksheet.Cells[21, Page1ParametersColumn].Value = "поворот на 90 градусов: " + Duct90Turns(fan).ToString() + " шт";
                worksheet.Cells[22, Page1ParametersColumn].Value = "тройник вилкообразный: " + Duct60Tees(fan).ToString() + " шт";
                worksheet.Cells[23, Page1ParametersColumn].Value = "отвод матерчатый: " + Duct45Taps(fan).ToString() + " шт";

                worksheet.Cells[26, Page1ParametersColumn].Value = "Марка ВМП: " + FanModel(fan);
                // This is written to column 4, not the parameter column, and only Force selects
                // the forcing text; any other method prints the suction text. The helpers below
                // branch on Exhaust instead.
                worksheet.Cells[27, 4].Value = (fan.StopeVentMethod() == StopeVentMethods.Force ? "- нагнетательный;" : "- всасывающий;");

                worksheet.Cells[29, Page1ParametersColumn].Value = "Производительность ВМП: " + IoC.UnitDisplayValueStr(FanQQuantity.IdValue, FanDutyQ(fan), true, false) + " " + IoC.UnitStr(FanQQuantity.IdValue);
                // Air reaching the face is the fan duty divided by the duct leakage coefficient.
                // For example, a duty of 10 with a coefficient of 1.25 gives 8 in the same units.
                worksheet.Cells[30, Page1ParametersColumn].Value = "Количество воздуха, подаваемого в забой: " + IoC.UnitDisplayValueStr(FanQQuantity.IdValue, FanDutyQ(fan) / DuctLeakageK(fan), true, false) + " " + IoC.UnitStr(FanQQuantity.IdValue);

                // This only prints the two numbers around a "≥" sign; the code does not compare
                // duty with the required amount.
                worksheet.Cells[32, Page1ParametersColumn].Value = "Q техн вмп = " + IoC.UnitDisplayValueStr(FanQQuantity.IdValue, FanDutyQ(fan), true, false) + " " + IoC.UnitStr(FanQQuantity.IdValue) + " >= Q треб вмп = " + IoC.UnitDisplayValueStr(FanQQuantity.IdValue, FanRequiredQ(fan), true, false) + " " + IoC.UnitStr(FanQQuantity.IdValue);
            }
        }

        /// <summary>
        /// Fills the third page of the report
        /// </summary>
        private void ThirdPage(ExcelWorksheet worksheet)
        {
            // Values go into rows 105–122. Many rows depend on a miner, a blasting component or a
            // fan, and a row stays unwritten when its source is absent.
            var miner = Miner;
            var blasting = Blasting;

            CyrerixLayer layer = null;

            // The miner's layer is used only when the miner has no relative CH4 content.
            // Otherwise, or when the miner gives no layer, the blasting layer is tried. For
            // example, a miner with relative content plus a blasting component gives the blasting
            // layer.
            if (miner != null && !miner.HasRelativeCH4Content())
            {
                layer = miner.CyrerixLayer();
            }
            
            if(layer == null && blasting != null)
            {
                layer = blasting.CyrerixLayer();
            }

            if (layer != null)
            {
                //Метано - водородоносность отрабатываемого пласта (пропластка), м3/т
                worksheet.Cells[Page3Parameter1Row, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(GasContentQuantity.IdValue, layer.CH4Content, true, false);
                worksheet.Cells[Page3Parameter1Row, Page3UnitColumn].Value = IoC.UnitStr(GasContentQuantity.IdValue); //units m3/t

                //Коэффициент неравномерности газовыделения при работе очистного комбайна, ко.
                worksheet.Cells[106, Page3ValueColumn].Value = layer.CH4ContentVariationK;
                worksheet.Cells[106, Page3UnitColumn].Value = "-"; 
            }

            if (miner != null)
            {
                // A miner gives 0.9. With no miner but with blasting, 0.6 is written instead. With
                // neither, row 107 keeps the template's content.
                worksheet.Cells[107, Page3ValueColumn].Value = 0.9; //Установленный паспортом коэффициент извлечения угля комбайном, ку
                worksheet.Cells[107, Page3UnitColumn].Value = "-"; 
            }
            else if (blasting != null)
            {
                worksheet.Cells[107, Page3ValueColumn].Value = 0.6; //Установленный паспортом коэффициент извлечения угля комбайном, ку
                worksheet.Cells[107, Page3UnitColumn].Value = "-"; 
            }

            // Bulk density, the CH4 limit (1.0 %), Cp and the workers' coefficient are constants
            // written whatever components exist.
            worksheet.Cells[108, Page3ValueColumn].Value = 2.09; //Насыпная плотность угля, т/м3
            worksheet.Cells[108, Page3UnitColumn].Value = "т/м3";

            if (miner != null)
            {
                // The miner performance is scaled by 60 before display to give the t/min figure
                // noted on the next line.
                var performance = CyrerixMinerCalculation.MinerPerformance(miner) * 60; // units: t/min

                worksheet.Cells[109, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(LoadingPerformanceQuantity.IdValue, performance, true, false); //Максимальная производительность комбайна (очистного или проходческого), т/мин
                worksheet.Cells[109, Page3UnitColumn].Value = IoC.UnitStr(LoadingPerformanceQuantity.IdValue); //units t/min
            }

            // The 1.0 is passed through the gas-concentration unit conversion, so the printed
            // number follows the selected unit.
            worksheet.Cells[110, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(GasConcentrationQuantity.IdValue, 1.0, true, false); //Предельно допустимая концентрация метана, %
            worksheet.Cells[110, Page3UnitColumn].Value = IoC.UnitStr(GasConcentrationQuantity.IdValue); //units %

            if (miner != null)
            {
                worksheet.Cells[111, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(GasConcentrationQuantity.IdValue, miner.InitialGasC(), true, false); //Начальная концентрация метана в исходящей струе, %
                worksheet.Cells[111, Page3UnitColumn].Value = IoC.UnitStr(GasConcentrationQuantity.IdValue); //units %

                worksheet.Cells[112, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(EnginePowerQuantity.IdValue, miner.EnginePower(95), true, false); //Мощность двигателей комбайна, кВт
                worksheet.Cells[112, Page3UnitColumn].Value = IoC.UnitStr(EnginePowerQuantity.IdValue); //units kVt

                worksheet.Cells[113, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(EngineEfficiencyQuantity.IdValue, miner.EngineEfficiency(), true, false); //Средний кпд двигателей комбайна 
                worksheet.Cells[113, Page3UnitColumn].Value = IoC.UnitStr(EngineEfficiencyQuantity.IdValue); //units %

                worksheet.Cells[114, Page3ValueColumn].Value = IoC.UnitDisplayValueStr(AirTemperatureQuantity.IdValue, CyrerixMinerCalculation.InputAirT(miner), true, false); //Средняя температура воздуха, поступающего на комбайн (к забою)
                worksheet.Cells[114, Page3UnitColumn].Value = IoC.UnitStr(AirTemperatureQuantity.IdValue);
            }

            // Cp is given per cubic metre, so the unit written is kJ/m³·K.
            worksheet.Cells[115, Page3ValueColumn].Value = 1.3; //Удельная теплоемкость воздуха при постоянном давлении (Cp)
            worksheet.Cells[115, Page3UnitColumn].Value = "кДж / м3 * К"; // в формуле учтено изменение плотности воздуха при адиабатном нагревании на 1К (1,3кДж/ кг)

            worksheet.Cells[116, Page3ValueColumn].Value = 0.7; //Коэффициент индивидуальных потребностей рабочих в воздухе
            worksheet.Cells[116, Page3UnitColumn].Value = "-"; 
            
            if (miner != null)
            {
                worksheet.Cells[117, Page3ValueColumn].Value = CyrerixMinerCalculation.HeatK(miner);
                worksheet.Cells[117, Page3UnitColumn].Value = "-"; 
            }

            if (miner != null)
            {
                // With a miner, the minimum velocity comes from the miner calculation. Otherwise
                // 0.2 is written, with the velocity unit in either case.
                worksheet.Cells[118, Page3ValueColumn].Value = CyrerixMinerCalculation.VMin(miner); //Наименьшая скорость движения воздуха в очистной выработке, м/с
                worksheet.Cells[118, Page3UnitColumn].Value = IoC.UnitStr(AirVelocityQuantity.IdValue); 
            }
            else
            {
                worksheet.Cells[118, Page3ValueColumn].Value = 0.2; //Наименьшая скорость движения воздуха в очистной выработке, м/с
                worksheet.Cells[118, Page3UnitColumn].Value = IoC.UnitStr(AirVelocityQuantity.IdValue); 
            }

            if (miner != null)
            {
                // The cross area comes from the miner when there is one, otherwise from the VMin
                // component. With neither, row 119 is left as the template has it.
                worksheet.Cells[119, Page3ValueColumn].Value = CyrerixMinerCalculation.CrossArea(miner, true);
                worksheet.Cells[119, Page3UnitColumn].Value = IoC.UnitStr(RibCrossAreaQuantity.IdValue); 
            }
            else if(this.VMin != null)
            {
                worksheet.Cells[119, Page3ValueColumn].Value = CyrerixVMinCalculation.CrossArea(VMin);//Минимальное сечение очистной выработки, м2
                worksheet.Cells[119, Page3UnitColumn].Value = IoC.UnitStr(RibCrossAreaQuantity.IdValue); 
            }

            if (People != null)
            {
                // People is read twice here, not cached in a local the way the other components
                // are.
                worksheet.Cells[120, Page3ValueColumn].Value = People.NumberOfPeople(); //Наибольшее число людей в смене, чел
                worksheet.Cells[120, Page3UnitColumn].Value = "чел.";
            }

            var fan = Fan;

            if (fan != null)
            {
                // Leakage and resistance are written only with a fan, and both follow its active
                // method. Resistance is a raw number shown next to the resistance unit.
                worksheet.Cells[121, Page3ValueColumn].Value = DuctLeakageK(fan); 
                worksheet.Cells[121, Page3UnitColumn].Value = "-";

                // DuctResistance builds a new CyrerixDuctMethod on every call, so the value is
                // recalculated each time rather than cached.
                worksheet.Cells[122, Page3ValueColumn].Value = DuctResistance(fan); 
                worksheet.Cells[122, Page3UnitColumn].Value = IoC.UnitStr(AirResistanceQuantity.IdValue);
            }
        }

        /// <summary>
        /// Fills the fourth page of the report
        /// </summary>
        private void FourthPage(ExcelWorksheet worksheet)
        {
            // Update the row 138 header with the air quantity units
            worksheet.Cells[138, Page4ValueColumn].Value = "Значение по выбранному фактору, " + IoC.UnitStr(AirQQuantity.IdValue);

            //Требуемое количество воздуха по фактору метана
            var ch4Q = Consumption.FactorQ(CH4Factor.IdValue);
            // Rows 139–142 hold the required air for the CH4, heat, minimum-velocity and O2
            // factors, each converted to the air-quantity unit.
            worksheet.Cells[Page4Parameter1Row, Page4ValueColumn].Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, ch4Q, true, false);

            //Требуемое количество воздуха по факторам температуры
            var heatQ = Consumption.FactorQ(HeatFactor.IdValue);
            worksheet.Cells[Page4Parameter1Row + 1, Page4ValueColumn].Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, heatQ, true, false);

            //Требуемое количество воздуха по факторам минимальных скоростей 
            var vminQ = Consumption.FactorQ(VMinFactor.IdValue);
            worksheet.Cells[Page4Parameter1Row + 2, Page4ValueColumn].Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, vminQ, true, false);

            //Требуемое количество воздуха по факторам минимальной концентрации кислорода 
            var o2Q = Consumption.FactorQ(O2Factor.IdValue);
            worksheet.Cells[Page4Parameter1Row + 3, Page4ValueColumn].Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, o2Q, true, false);

            //Максимальное требуемое количество воздуха по всем факторам
            worksheet.Cells[Page4Parameter1Row + 4, Page4ValueColumn].Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, Math.Max(ch4Q, Math.Max(heatQ, Math.Max(vminQ, o2Q))), true, false);

            var fan = Fan;

            if(fan != null)
            {
                // Rows 144–146 (leakage, required fan Q, required fan P) are filled only when
                // there is a fan.
                worksheet.Cells[Page4Parameter1Row + 5, Page4ValueColumn].Value = DuctLeakageK(fan);
                worksheet.Cells[Page4Parameter1Row + 6, Page4ValueColumn].Value = IoC.UnitDisplayValueStr(AirQQuantity.IdValue, FanRequiredQ(fan), true, false);
                // Page4ValueColumn - 8 is column 1, so the row label is rewritten with the current
                // unit text next to the value in column 9.
                worksheet.Cells[Page4Parameter1Row + 6, Page4ValueColumn - 8].Value = "Требуемая производительность ВМП, " + IoC.UnitStr(AirQQuantity.IdValue);
                worksheet.Cells[Page4Parameter1Row + 7, Page4ValueColumn].Value = IoC.UnitDisplayValueStr(FanPressureQuantity.IdValue, FanRequiredP(fan), true, false);
                worksheet.Cells[Page4Parameter1Row + 7, Page4ValueColumn - 8].Value = "Требуемое давление ВМП, " + IoC.UnitStr(FanPressureQuantity.IdValue);

                //Фактическая производительность ВМП: -
                worksheet.Cells[Page4Parameter1Row + 7 + 24, Page4ValueColumn - 8].Value = "Q техн вмп = " + IoC.UnitDisplayValueStr(FanQQuantity.IdValue, FanDutyQ(fan), true, false) + " " + IoC.UnitStr(FanQQuantity.IdValue);
            }
        }

        private void CreateFanChart(ExcelWorksheet wsChart, ExcelWorksheet wsData)
        {
            double maxPressure;
            // The fan curve must be written first, because it sets maxPressure, and the duct curve
            // is then built against that same maximum.
            int pressurePointCount = PopulateFanCurvePoints(wsData, out maxPressure);
            int ductRPointCount = PopulateDuctRPoint(wsData, maxPressure);
            // The data may already be written when one count is zero; the chart is added only when
            // both curves have at least one point, since each series range runs from row 1 to its
            // point count.
            if (pressurePointCount == 0 || ductRPointCount == 0) { return; }
            AddFanChart(wsChart, wsData, pressurePointCount, ductRPointCount);
        }

        private int PopulateFanCurvePoints(ExcelWorksheet wsData, out double maxPressure)
        {
            // maxPressure starts at 0 and is passed by ref, so FanCurvePoints can raise it from
            // that starting value.
            maxPressure = 0;
            var fan = Fan;
            // With no fan, both point counts are zero and maxPressure stays at 0. No chart is
            // added in that case.
            if (fan == null) { return 0; }

            var pressure = FanPressure(fan);
            var points = FanProps.FanCurvePoints(pressure, ref maxPressure);
            // The data sheet rows are 1-based while the point list is 0-based, so row i holds
            // point i - 1. For example, 20 points fill rows 1 to 20.
            for (int i = 1; i <= points.Count; i++)
            {
                wsData.Cells[i, PressureCurveQColumn].Value = points[i - 1].X;
                wsData.Cells[i, PressureCurvePColumn].Value = points[i - 1].Y;
            }
            return points.Count;
        }

        private int PopulateDuctRPoint(ExcelWorksheet wsData, double maxPressure)
        {
            var fan = Fan;
            if (fan == null) { return 0; }

            var pressure = FanPressure(fan);
            // The duct curve is built from resistance R, the fan curve's MaxQ and the fan's
            // maxPressure, so both curves cover a comparable range.
            double ductR = DuctResistance(fan);
            var points = FanProps.DuctRCurvePoints(ductR, pressure.MaxQ, maxPressure);
            for (int i = 1; i <= points.Count; i++)
            {
                wsData.Cells[i, DuctRCurveQColumn].Value = points[i - 1].X;
                wsData.Cells[i, DuctRCurvePColumn].Value = points[i - 1].Y;
            }
            return points.Count;
        }

        private void AddFanChart(ExcelWorksheet wsChart, ExcelWorksheet wsData, int pressurePointCount, int ductRPointCount)
        {
            // Chart added to the report sheet (wsChart)
            var chart = wsChart.Drawings.AddChart("FanChart", eChartType.XYScatterLinesNoMarkers);
            // The chart is anchored at row index FanChartRow and column index 1 with no pixel
            // offsets, then sized 560 by 300 pixels.
            chart.SetPosition(FanChartRow, 0, 1, 0);
            chart.SetSize(560, 300);

            // Duct resistance data read from the data sheet (wsData) columns C/D
            var ductRSeries = chart.Series.Add(wsData.Cells[1, DuctRCurvePColumn, ductRPointCount, DuctRCurvePColumn],
                                               wsData.Cells[1, DuctRCurveQColumn, ductRPointCount, DuctRCurveQColumn]);
            // Series.Add takes the Y range first and the X range second, so pressure (column D or
            // B) comes first and Q (column C or A) second.
            ductRSeries.Header = IoC.LanguageIsEnglish ? "Duct resistance curve" : "Кривая сопротивления трубопровода";

            // Fan pressure data read from the data sheet (wsData) columns A/B
            var pressureSeries = chart.Series.Add(wsData.Cells[1, PressureCurvePColumn, pressurePointCount, PressureCurvePColumn],
                                                  wsData.Cells[1, PressureCurveQColumn, pressurePointCount, PressureCurveQColumn]);
            pressureSeries.Header = IoC.LanguageIsEnglish ? "Fan pressure curve" : "Напорная характеристика ВМП";

            string qUnits = IoC.UnitStr(AirQQuantity.IdValue);
            chart.XAxis.Title.Text = IoC.LanguageIsEnglish
                ? "Air quantity, " + qUnits
                : "Расход воздуха, " + qUnits;
            // Both axes drop minor tick marks and use 11-point titles. Axis titles switch language
            // with IoC.LanguageIsEnglish and append the current unit text.
            chart.XAxis.MinorTickMark = eAxisTickMark.None;
            chart.XAxis.Title.Font.Size = 11;

            string pUnits = IoC.UnitStr(FanPressureQuantity.IdValue);
            chart.YAxis.Title.Text = IoC.LanguageIsEnglish
                ? "Air pressure, " + pUnits
                : "Давление, " + pUnits;
            chart.YAxis.MinorTickMark = eAxisTickMark.None;
            chart.YAxis.Title.Font.Size = 11;

            // Inject empty <c:majorGridlines/> and <c:minorGridlines/> elements into each valAx node
            // via the raw XML where they are missing.
            var chartXml = chart.ChartXml;
            // The chart namespace is taken from the root element and bound to prefix "c", so the
            // XPath queries match the chart XML whatever namespace URI it carries.
            var ns = chartXml.DocumentElement.NamespaceURI;
            var nsManager = new System.Xml.XmlNamespaceManager(chartXml.NameTable);
            nsManager.AddNamespace("c", ns);

            // In a scatter chart, both axes are value axes, so both X and Y get the gridline
            // elements.
            var valAxNodes = chartXml.SelectNodes("c:chartSpace/c:chart/c:plotArea/c:valAx", nsManager);
            if (valAxNodes != null)
            {
                foreach (System.Xml.XmlNode valAx in valAxNodes)
                {
                    if (valAx.SelectSingleNode("c:majorGridlines", nsManager) == null)
                    {
                        // The gridlines are placed right after axPos, where the chart schema
                        // expects them.
                        valAx.InsertAfter(chartXml.CreateNode(System.Xml.XmlNodeType.Element, "c:majorGridlines", ns), valAx.SelectSingleNode("c:axPos", nsManager));
                    }
                    if (valAx.SelectSingleNode("c:minorGridlines", nsManager) == null)
                    {
                        // Minor gridlines are placed right after majorGridlines so the major
                        // element comes first. If neither it nor axPos is found, the reference
                        // node is null and InsertAfter puts the node first in valAx.
                        valAx.InsertAfter(chartXml.CreateNode(System.Xml.XmlNodeType.Element, "c:minorGridlines", ns), valAx.SelectSingleNode("c:majorGridlines", nsManager) ?? valAx.SelectSingleNode("c:axPos", nsManager));
                    }
                }
            }
        }

        // Returns the active fan's pressure regardless of method (exhaust or force).
        private FanPressure FanPressure(IAirComponent fan)
        {
            // Exhaust selects the exhaust values; every other method, Force included, selects the
            // force values. The helpers below follow this same rule.
            return fan.StopeVentMethod() == StopeVentMethods.Exhaust
                ? fan.ExhaustFanPressure()
                : fan.ForceFanPressure();
        }

        // Returns the active fan's duct resistance R.
        private double DuctResistance(IAirComponent fan)
        {
            // The bool passed to Resistance is false for exhaust and true for any other method.
            var calc = new CyrerixDuctMethod();
            return fan.StopeVentMethod() == StopeVentMethods.Exhaust
                ? calc.Resistance(fan, false)
                : calc.Resistance(fan, true);
        }

        // Returns the active fan's air leakage coefficient regardless of method.
        private double DuctLeakageK(IAirComponent fan)
        {
            return fan.StopeVentMethod() == StopeVentMethods.Exhaust
                ? fan.ExhaustFanDuctLeakageK()
                : fan.ForceFanDuctLeakageK();
        }

        private string FanModel(IAirComponent fan)
        {
            // When the active template is null, "-" is shown instead of a model name.
            return fan.StopeVentMethod() == StopeVentMethods.Exhaust
                ? fan.ExhaustFanTemplate()?.Name ?? "-"
                : fan.ForceFanTemplate()?.Name ?? "-";
        }

        private double FanDutyQ(IAirComponent fan)
        {
            // Duty Q is the fan's own output, used both for printed capacity and for air at the
            // face after leakage.
            return fan.StopeVentMethod() == StopeVentMethods.Exhaust
                ? fan.ExhaustFanDutyQ()
                : fan.ForceFanDutyQ();
        }

        private double FanRequiredQ(IAirComponent fan)
        {
            // Required Q and required P come from the fan component for its active method and are
            // only displayed here.
            return fan.StopeVentMethod() == StopeVentMethods.Exhaust
                ? fan.ExhaustFanRequiredQ()
                : fan.ForceFanRequiredQ();
        }

        private double FanRequiredP(IAirComponent fan)
        {
            return fan.StopeVentMethod() == StopeVentMethods.Exhaust
                ? fan.ExhaustFanRequiredP()
                : fan.ForceFanRequiredP();
        }

        private bool FanHasDuct(IAirComponent fan)
        {
            // This gates every duct and fan row on the first page. With no duct, none of those
            // rows are written.
            return fan.StopeVentMethod() == StopeVentMethods.Exhaust
                ? fan.ExhaustFanHasDuct()
                : fan.ForceFanHasDuct();
        }

        private Stretchings DuctStretching(IAirComponent fan)
        {
            return fan.StopeVentMethod() == StopeVentMethods.Exhaust
                ? fan.ExhaustFanDuctStretching()
                : fan.ForceFanDuctStretching();
        }

        private double DuctLength(IAirComponent fan)
        {
            // One duct length feeds both the duct-length row and the fresh-air distance row.
            return fan.StopeVentMethod() == StopeVentMethods.Exhaust
                ? fan.ExhaustFanDuctLength()
                : fan.ForceFanDuctLength();
        }

        private double DuctDiameter(IAirComponent fan)
        {
            return fan.StopeVentMethod() == StopeVentMethods.Exhaust
                ? fan.ExhaustFanDuctDiameter()
                : fan.ForceFanDuctDiameter();
        }

        private int Duct45Turns(IAirComponent fan)
        {
            // The four fitting-count helpers return whole counts and are printed with the "шт"
            // (pieces) suffix.
            return fan.StopeVentMethod() == StopeVentMethods.Exhaust
                ? fan.ExhaustFanDuct45Turns()
                : fan.ForceFanDuct45Turns();
        }

        private int Duct90Turns(IAirComponent fan)
        {
            return fan.StopeVentMethod() == StopeVentMethods.Exhaust
                ? fan.ExhaustFanDuct90Turns()
                : fan.ForceFanDuct90Turns();
        }

        private int Duct60Tees(IAirComponent fan)
        {
            return fan.StopeVentMethod() == StopeVentMethods.Exhaust
                ? fan.ExhaustFanDuct60Tees()
                : fan.ForceFanDuct60Tees();
        }

        private int Duct45Taps(IAirComponent fan)
        {
            return fan.StopeVentMethod() == StopeVentMethods.Exhaust
                ? fan.ExhaustFanDuct45Taps()
                : fan.ForceFanDuct45Taps();
        }
    }
}
