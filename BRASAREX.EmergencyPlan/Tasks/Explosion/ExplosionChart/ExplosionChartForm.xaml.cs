using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.DataSources;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.ExplosionChart
{
	/// <summary>
	/// Interaction logic for ExplosionChartForm.xaml
	/// </summary>
	internal partial class ExplosionChartForm : Window
	{
		/// <summary>
		/// All four dictionaries map a distance along the working to a value in base units; each is
		/// converted for display only when its chart is drawn.
		/// </summary>
		private readonly IDictionary<double, double> _dataPressure;
		private readonly IDictionary<double, double> _dataCoalDustConcentration;
		private readonly IDictionary<double, double> _dataPercussionWaveVelocity;
		private readonly IDictionary<double, double> _dataFireVelocity;
		/* Составные части окна
        * 
        * _cpPressureChart - График воздействия на давления газовоздушной смеси
        * _cpCoalDustConcentrationChart - График воздействия на КУП угольной пыли
        * _cpVelocitysChart - График скорости ударной волны и пламени
        */
		public ExplosionChartForm([NotNull] IDictionary<double, double> dataPressure, [NotNull] IDictionary<double, double> dataCoalDustConcentration, [NotNull] IDictionary<double, double> dataPercussionWaveVelocity,
			[NotNull] IDictionary<double, double> dataFireVelocity)
		{
			// Every source is checked before InitializeComponent, so a null argument fails before
			// any window content is created.
			_dataPressure = dataPressure ?? throw new ArgumentNullException(nameof(dataPressure));
			_dataCoalDustConcentration = dataCoalDustConcentration ?? throw new ArgumentNullException(nameof(dataCoalDustConcentration));
			_dataPercussionWaveVelocity = dataPercussionWaveVelocity ?? throw new ArgumentNullException(nameof(dataPercussionWaveVelocity));
			_dataFireVelocity = dataFireVelocity ?? throw new ArgumentNullException(nameof(dataFireVelocity));

			// The three Initialize calls find axis titles among plotter children, so they must run
			// after InitializeComponent and before the Display calls.
			InitializeComponent();
			InitializePressureChart();
			InitializeCoalDustConcentrationChart();
			InitializeVelocitysChart();
			DisplayPressureChart();
			DisplayCoalDustConcentrationChart();
			DisplayVelocitysChart();

			// The fixed 600 by 600 size is set through the settings reader rather than directly,
			// so a failure there does not stop the window from opening.
			ErrorHandler.TryReadSettings(() => {
				Width = 600;
				Height = 600;
			});
		}

		private void InitializePressureChart()
		{
			/*Подписи для горизонтальной оси графика давления.
            * В зависмости от того, какой язык выбран в программе, выводится название подписи */
			var formatStrHTitle = IoC.LanguageIsEnglish ? "Length, {0}" : "Длина, {0}";
			// First() throws if the plotter lacks a HorizontalAxisTitle child in the XAML.
			_cpPressureChart.Children.OfType<HorizontalAxisTitle>().First().Content = new System.Windows.Controls.TextBlock() { Text = string.Format(formatStrHTitle, IoC.UnitStr(RibLengthQuantity.IdValue)), FontSize = 10 };
			/*Подписи для вертикальной оси графика давления.
            * В зависмости от того, какой язык выбран в программе, выводится название подписи */
			var formatStrVTitle = IoC.LanguageIsEnglish ? "Pressure, {0}" : "Давление УВ, {0}";
			_cpPressureChart.Children.OfType<VerticalAxisTitle>().First().Content = new System.Windows.Controls.TextBlock() { Text = string.Format(formatStrVTitle, IoC.UnitStr(ExplosionPressureQuantity.IdValue)), FontSize = 10 };
		}

		private void InitializeCoalDustConcentrationChart()
		{
			/*Подписи для горизонтальной оси графика выхода летучих.
            * В зависмости от того, какой язык выбран в программе, выводится название подписи */
			var formatStrHTitle = IoC.LanguageIsEnglish ? "Length, {0}" : "Длина, {0}";
			_cpCoalDustConcentrationChart.Children.OfType<HorizontalAxisTitle>().First().Content = new System.Windows.Controls.TextBlock() { Text = string.Format(formatStrHTitle, IoC.UnitStr(RibLengthQuantity.IdValue)), FontSize = 10 };
			/*Подписи для вертикальной оси графика выхода летучих.
            * В зависмости от того, какой язык выбран в программе, выводится название подписи */
			var formatStrVTitle = IoC.LanguageIsEnglish ? "Volatile release, {0}" : "Выход летучих, {0}";
			// The volatile-release axis takes its unit text from the coal dust concentration
			// quantity, which matches the conversion used for its points.
			_cpCoalDustConcentrationChart.Children.OfType<VerticalAxisTitle>().First().Content = new System.Windows.Controls.TextBlock() { Text = string.Format(formatStrVTitle, IoC.UnitStr(CoalDustConcentrationQuantity.IdValue)), FontSize = 10 };
		}

		private void InitializeVelocitysChart()
		{
			/*Подписи для горизонтальной оси графика скоростей ударной волны и пламени.
            * В зависмости от того, какой язык выбран в программе, выводится название подписи */
			var formatStrHTitle = IoC.LanguageIsEnglish ? "Length, {0}" : "Длина, {0}";
			_cpVelocitysChart.Children.OfType<HorizontalAxisTitle>().First().Content = new System.Windows.Controls.TextBlock() { Text = string.Format(formatStrHTitle, IoC.UnitStr(RibLengthQuantity.IdValue)), FontSize = 10 };
			/*Подписи для вертикальной оси графика скоростей ударной волны и пламени.
            * В зависмости от того, какой язык выбран в программе, выводится название подписи */
			var formatStrVTitle = IoC.LanguageIsEnglish ? "Velocity, {0}" : "Скорость, {0}";
			// Both velocity lines share this axis, so both are converted with the air velocity
			// quantity to keep one unit on the scale.
			_cpVelocitysChart.Children.OfType<VerticalAxisTitle>().First().Content = new System.Windows.Controls.TextBlock() { Text = string.Format(formatStrVTitle, IoC.UnitStr(AirVelocityQuantity.IdValue)), FontSize = 10 };
		}

		private IList<System.Windows.Point> PressureChartPoints()
		{
			var result = new List<System.Windows.Point>();

			foreach (var data in _dataPressure)
			{
				var pressureChartKey = data.Key;
				var pressureChartValue = data.Value;

				// Both coordinates go through the unit settings, so the plotted numbers match the
				// units shown in the axis titles; points follow the dictionary's enumeration
				// order.
				result.Add(new System.Windows.Point(IoC.UnitDisplayValue(RibLengthQuantity.IdValue, pressureChartKey).Value, IoC.UnitDisplayValue(ExplosionPressureQuantity.IdValue, pressureChartValue).Value));
			}
			return result;
		}

		private IList<System.Windows.Point> CoalDustConcentrationChartPoints()
		{
			var result = new List<System.Windows.Point>();

			foreach (var data in _dataCoalDustConcentration)
			{
				var coalDustConcentrationChartKey = data.Key;
				var coalDustConcentrationChartValue = data.Value;

				result.Add(new System.Windows.Point(IoC.UnitDisplayValue(RibLengthQuantity.IdValue, coalDustConcentrationChartKey).Value, IoC.UnitDisplayValue(CoalDustConcentrationQuantity.IdValue, coalDustConcentrationChartValue).Value));
			}
			return result;
		}

		private IList<System.Windows.Point> PercussionWaveVelocityChartPoints()
		{
			var result = new List<System.Windows.Point>();

			foreach (var data in _dataPercussionWaveVelocity)
			{
				var velocitysChartKey = data.Key;
				var velocitysChartValue = data.Value;

				// The shock-wave and flame point lists must use the same quantities, since they
				// are drawn on one plotter with a single set of axes.
				result.Add(new System.Windows.Point(IoC.UnitDisplayValue(RibLengthQuantity.IdValue, velocitysChartKey).Value, IoC.UnitDisplayValue(AirVelocityQuantity.IdValue, velocitysChartValue).Value));
			}
			return result;
		}

		private IList<System.Windows.Point> FireVelocityChartPoints()
		{
			var result = new List<System.Windows.Point>();

			foreach (var data in _dataFireVelocity)
			{
				var velocitysChartKey = data.Key;
				var velocitysChartValue = data.Value;

				result.Add(new System.Windows.Point(IoC.UnitDisplayValue(RibLengthQuantity.IdValue, velocitysChartKey).Value, IoC.UnitDisplayValue(AirVelocityQuantity.IdValue, velocitysChartValue).Value));
			}
			return result;
		}

		/// <summary>
		/// Existing line graphs are captured before the new one is added, so that only lines
		/// present beforehand are removed afterwards.
		/// </summary>
		private void DisplayPressureChart()
		{
			//Создаёт экземпляр линии графика давления
			var oldPressureChartLines = _cpPressureChart.Children.OfType<LineGraph>().ToList();
			var pressureColor = Color.FromRgb(0x4B, 0x7D, 0xAF);
			var pressureChartTitle = IoC.LanguageIsEnglish ? "Pressure Chart" : "Депрессиограмма";
			_cpPressureChart.AddLineGraph(new RawDataSource(PressureChartPoints()), pressureColor, 2, pressureChartTitle);

			//Удаляет ненужные экземлпяры линии сгенерированные графиком при добавлении новых линий
			foreach (var line in oldPressureChartLines)
			{
				_cpPressureChart.Children.Remove(line);
			}
		}

		private void DisplayCoalDustConcentrationChart()
		{
			//Создаёт экземпляр линии графика выхода летучих
			var oldCoalDustConcentrationChartLines = _cpCoalDustConcentrationChart.Children.OfType<LineGraph>().ToList();
			var coalDustConcentrationColor = Color.FromRgb(0x4B, 0x7D, 0xAF);
			var coalDustConcentrationChartTitle = IoC.LanguageIsEnglish ? "Volatile Release Chart" : "График выхода летучих";
			_cpCoalDustConcentrationChart.AddLineGraph(new RawDataSource(CoalDustConcentrationChartPoints()), coalDustConcentrationColor, 2, coalDustConcentrationChartTitle);

			//Удаляет ненужные экземлпяры линии сгенерированные графиком при добавлении новых линий
			foreach (var line in oldCoalDustConcentrationChartLines)
			{
				_cpCoalDustConcentrationChart.Children.Remove(line);
			}
		}

		/// <summary>
		/// Both new lines are added before the old ones are removed; the list was taken first, so
		/// neither new line is removed.
		/// </summary>
		private void DisplayVelocitysChart()
		{
			//Создаёт экземпляры линий графика скоростей ударной волны и пламени
			var oldVelocitysChartLines = _cpVelocitysChart.Children.OfType<LineGraph>().ToList();
			var velocitysColor = Color.FromRgb(0x4B, 0x7D, 0xAF);
			var velocitysChartTitle = IoC.LanguageIsEnglish ? "Percussion Wave" : "Ударная волна";
			_cpVelocitysChart.AddLineGraph(new RawDataSource(PercussionWaveVelocityChartPoints()), velocitysColor, 2, velocitysChartTitle);
			// A red line marks the flame curve apart from the blue shock-wave curve that shares
			// the chart.
			velocitysColor = Color.FromRgb(0xFF, 0x00, 0x00);
			velocitysChartTitle = IoC.LanguageIsEnglish ? "Fire" : "Пламя";
			_cpVelocitysChart.AddLineGraph(new RawDataSource(FireVelocityChartPoints()), velocitysColor, 2, velocitysChartTitle);

			//Удаляет ненужные экземлпяры линии сгенерированные графиком при добавлении новых линий
			foreach (var line in oldVelocitysChartLines)
			{
				_cpVelocitysChart.Children.Remove(line);
			}
		}

		//Экспорт графика давления в Excel
		private void ExportToExcel(object sender, RoutedEventArgs e)
		{
			var fileExt = IoC.LanguageIsEnglish ? "Excel files|*.xlsx|All files|*.*" : "Файлы Excel|*.xlsx|Все файлы|*.*";
			var saveFileDialog = new SaveFileDialog { Filter = fileExt, FilterIndex = 0 };
			var res = saveFileDialog.ShowDialog();
			if (res != true) return;

			// Only the pressure plotter is exported; the volatile-release and velocity charts are
			// not written to the file.
			var task = new ExportPlotterToExcelTask(_cpPressureChart)
			{
				SmoothLines = false
			};
			task.Export(saveFileDialog.FileName);
		}

		//Сохраняет настройки графика после закрытия
		private void WindowClosing(object sender, CancelEventArgs e)
		{
			// Saving on closing stores whatever the settings hold when the window closes, and any
			// save failure goes through the error handler.
			ErrorHandler.TrySaveSettings(() => Properties.Settings.Default.Save());
		}
	}
}
