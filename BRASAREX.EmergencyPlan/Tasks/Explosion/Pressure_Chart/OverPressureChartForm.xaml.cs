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

namespace BRASAREX.EmergencyPlan.Tasks.Explosion.Pressure_Chart
{
	/// <summary>
	/// Interaction logic for OverPressureChartForm.xaml
	/// </summary>
	internal partial class OverPressureChartForm : Window
	{
		/// <summary>
		/// Keys are distances along the working and values are overpressures, both in base units;
		/// they are converted for display only when the chart is drawn.
		/// </summary>
		private readonly IDictionary<double, double> _data;
		/* Составные части окна
        * 
        * _cpPressureChart - График воздействия на давления газовоздушной смеси
        */
		public OverPressureChartForm([NotNull] IDictionary<double, double> data)
		{
			_data = data ?? throw new ArgumentNullException(nameof(data));

			// Axis titles are looked up among the plotter's children, so the XAML must be loaded
			// before InitializePressureChart runs.
			InitializeComponent();
			InitializePressureChart();
			DisplayPressureChart();

			// The fixed 600 by 300 size is set through the settings reader rather than directly,
			// so a failure there does not stop the window from opening.
			ErrorHandler.TryReadSettings(() => {
				Width = 600;
				Height = 300;
			});
		}

		private void InitializePressureChart()
		{
			/*Подписи для горизонтальной оси графика давления.
            * В зависмости от того, какой язык выбран в программе, выводится название подписи */
			var formatStrHTitle = IoC.LanguageIsEnglish ? "Length, {0}" : "Длина, {0}";
			// First() throws if the XAML plotter lacks a HorizontalAxisTitle child; the unit text
			// follows the current unit setting for rib length.
			_cpPressureChart.Children.OfType<HorizontalAxisTitle>().First().Content = new System.Windows.Controls.TextBlock() { Text = string.Format(formatStrHTitle, IoC.UnitStr(RibLengthQuantity.IdValue)), FontSize = 10 };
			/*Подписи для вертикальной оси графика давления.
            * В зависмости от того, какой язык выбран в программе, выводится название подписи */
			var formatStrVTitle = IoC.LanguageIsEnglish ? "Pressure, {0}" : "Давление УВ, {0}";
			_cpPressureChart.Children.OfType<VerticalAxisTitle>().First().Content = new System.Windows.Controls.TextBlock() { Text = string.Format(formatStrVTitle, IoC.UnitStr(ExplosionPressureQuantity.IdValue)), FontSize = 10 };
		}

		private IList<System.Windows.Point> PressureChartPoints()
		{
			var result = new List<System.Windows.Point>();

			foreach (var data in _data)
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

		//Экспорт графика в Excel
		private void ExportToExcel(object sender, RoutedEventArgs e)
		{
			var fileExt = IoC.LanguageIsEnglish ? "Excel files|*.xlsx|All files|*.*" : "Файлы Excel|*.xlsx|Все файлы|*.*";
			var saveFileDialog = new SaveFileDialog { Filter = fileExt, FilterIndex = 0 };
			var res = saveFileDialog.ShowDialog();
			if (res != true) return;

			var task = new ExportPlotterToExcelTask(_cpPressureChart)
			{
				SmoothLines = false
			};
			// The export reads the plotter itself, so it writes whatever lines are on the chart at
			// that moment.
			task.Export(saveFileDialog.FileName);
		}

		//Сохраняет настройки графика после закрытия
		private void WindowClosing(object sender, CancelEventArgs e)
		{
			ErrorHandler.TrySaveSettings(() => Properties.Settings.Default.Save());
		}
	}
}
