using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.PointMarkers;
using Microsoft.Research.DynamicDataDisplay.DataSources;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;


namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Representing a view model of pump editing dialog
	/// </summary>
	class PumpPropsVM: ViewModelBase
	{
		public const double QStepCount = 50;

		/// <summary>
		/// Static so expander state is kept between dialog openings.
		/// </summary>
		public static bool SpecsAreExpanded { get; set; } = true;
		public static bool ChartsAreExpanded { get; set; } = true;

		private List<IRibItem> _editedPumps = new List<IRibItem>();
		private List<PumpTemplateVM> _templates = new List<PumpTemplateVM>();

		public ChartPlotter PressureChart { get; private set; } = new ChartPlotter()
		{
			LegendVisibility = Visibility.Collapsed,
			Background = IoC.RenderCache?.SolidColorBrush(Color.FromRgb(232, 235, 240)),
			Focusable = false
		};

		/// <summary>
		/// Creates view model instance for editing one or several pumps
		/// </summary>
		/// <param name="pumps"> Pumps to edit </param>
		public PumpPropsVM(params IRibItem[] pumps)
		{
			if (pumps == null)
				throw new ArgumentNullException(nameof(pumps));

			// Pumps are held by reference; changes apply directly to the edited items.
			_editedPumps.AddRange(pumps);

			PopulateTemplates();
			ConfigurePressureChart();
			// The chart is drawn once at construction, and only for a single edited pump.
			DisplayPressureChart();
		}

		#region Pump type

		/// <summary>
		/// Pump type index
		/// </summary>
		public int? PumpType
		{
			// Null when the edited pumps have different types, so the bound selector shows no
			// choice.
			get => ForAllPumps(pump => (int?)(int)pump.PumpType(), (t1, t2) => t1 == t2);
			set
			{
				// A null value from a mixed selection is ignored so pumps keep their own values;
				// the same rule holds for every setter here.
				if (!value.HasValue)
					return;

				PumpTypes pumpType = (PumpTypes)value.Value;

				UpdateAllPumps(pump => pump.SetPumpType(pumpType));

				RaisePropertyChanged(nameof(PumpType));
				// The panel visibilities depend on PumpType and must be re-raised after it
				// changes.
				RaisePropertyChanged(nameof(FixedPPumpProps));
				RaisePropertyChanged(nameof(PCurvePumpProps));
				RaisePropertyChanged(nameof(FixedQPumpProps));
			}
		}

		/// <summary>
		/// Edited pump rib water flow
		/// </summary>
		public double? RibQ
		{
			get
			{
				// Flows within 0.001 internal units count as equal; fixed pressure and flow use
				// 0.1, speed 1.0.
				double? intQ = ForAllRibs(r => (double?)r.WaterFlow(), (q1, q2) => Math.Abs(q1.Value - q2.Value) < 0.001);

				return IoC.UnitDisplayValue(WaterFlowQuantity.IdValue, intQ, roundValue: true);
			}
		}

		/// <summary>
		/// Edited pump(s) pressure (calculated from performance)
		/// </summary>
		public double? CalculatedPumpPressure
		{
			get
			{
				double? intPressure =
					ForAllPumps(
						pump => pump.Rib == null ? (double?)null : pump.PumpPressure()?.Pressure(pump.Rib.Q),
						(p1, p2) => p1.HasValue && p2.HasValue && Math.Abs(p1.Value - p2.Value) < 0.001);

				return IoC.UnitDisplayValue(PumpPressureQuantity.IdValue, intPressure, roundValue: true);
			}
		}

		/// <summary>
		/// Unit string of pump flow parameter
		/// </summary>
		public string RibQUnit => IoC.UnitStr(WaterFlowQuantity.IdValue);

		/// <summary>
		/// Decimal digits after comma for pump flow parameter
		/// </summary>
		public int RibQDigits => IoC.DigitsAfterComma(WaterFlowQuantity.IdValue);



		/// <summary>
		/// Indexes 0, 1 and 2 must match the integer values of PumpTypes used by the selector.
		/// </summary>
		public Visibility FixedPPumpProps => PumpType == 0 ? Visibility.Visible : Visibility.Collapsed;
		public Visibility PCurvePumpProps => PumpType == 1 ? Visibility.Visible : Visibility.Collapsed;
		public Visibility FixedQPumpProps => PumpType == 2 ? Visibility.Visible : Visibility.Collapsed;

		/// <summary>
		/// Pump fixed pressure
		/// </summary>
		public double? FixedPressure
		{
			get
			{
				double? intPressure =
					ForAllPumps(
						pump => (double?)pump.PumpFixedPressure(),
						(p1, p2) => Math.Abs(p1.Value - p2.Value) < 0.1);

				return IoC.UnitDisplayValue(PumpPressureQuantity.IdValue, intPressure, roundValue: true);
			}
			set
			{
				if (!value.HasValue)
					return;

				// The display value is converted back to internal units before being stored on
				// each pump.
				double pressure = IoC.UnitInternalValue(PumpPressureQuantity.IdValue, value, roundValue: true).Value;

				UpdateAllPumps(pump => pump.SetPumpFixedPressure(pressure));

				RaisePropertyChanged(nameof(FixedPressure));
			}
		}

		/// <summary>
		/// Unit string of pump fixed pressure
		/// </summary>
		public string PressureUnit => IoC.UnitStr(PumpPressureQuantity.IdValue);

		/// <summary>
		/// Decimal digits after comma for pump fixed pressure
		/// </summary>
		public int PressureDigits => IoC.DigitsAfterComma(PumpPressureQuantity.IdValue);

		/// <summary>
		/// Pump fixed flow
		/// </summary>
		public double? FixedQ
		{
			get
			{
				double? intFlow =
					ForAllPumps(
						pump => (double?)pump.PumpFixedQ(),
						(p1, p2) => Math.Abs(p1.Value - p2.Value) < 0.1);

				return IoC.UnitDisplayValue(WaterFlowQuantity.IdValue, intFlow, roundValue: true);
			}
			set
			{
				if (!value.HasValue)
					return;

				double pressure = IoC.UnitInternalValue(WaterFlowQuantity.IdValue, value, roundValue: true).Value;

				UpdateAllPumps(pump => pump.SetPumpFixedQ(pressure));

				RaisePropertyChanged(nameof(FixedQ));
			}
		}

		/// <summary>
		/// Unit string of pump fixed flow
		/// </summary>
		public string QUnit => IoC.UnitStr(WaterFlowQuantity.IdValue);

		/// <summary>
		/// Decimal digits after comma for pump fixed flow
		/// </summary>
		public int QDigits => IoC.DigitsAfterComma(WaterFlowQuantity.IdValue);

		/// <summary>
		/// Available pump selector templates
		/// </summary>
		public IEnumerable<PumpTemplateVM> Templates => _templates;

		/// <summary>
		/// Populates list of view models from available templates
		/// </summary>
		private void PopulateTemplates()
		{
			_templates.Clear();

			_templates.AddRange(
				(from t in PumpTemplateService.Default.Templates
				 orderby t.DisplayName
				 select new PumpTemplateVM(t)).ToList());
		}
		#endregion

		#region Selector template

		/// <summary>
		/// Identifier of pump selector template
		/// </summary>
		public Guid? PumpTemplateId
		{
			// Pumps without a template never compare equal, so any pump lacking one makes the
			// shared value null.
			get => ForAllPumps(pump => pump.PumpTemplateId(), (id1, id2) =>
			{
				return
					id1.HasValue == false ? false :
					id2.HasValue == false ? false :
					id1.Value == id2.Value;
			});

			set
			{
				if (!value.HasValue)
					return;

				UpdateAllPumps(pump => pump.SetPumpTemplateId(value.Value));

				// Set speed to maximum
				var template = PumpTemplate();

				if (template != null)
				{
					// Selecting a template resets every pump to the template's maximum speed.
					UpdateAllPumps(pump => pump.SetPumpSpeed(template.MaxSpeed));
					RaisePropertyChanged(nameof(PumpSpeed));
				}

				RaisePropertyChanged(nameof(PumpTemplateId));
				RaisePropertyChanged(nameof(PumpSpeedRangeStr));
			}
		}

		/// <summary>
		/// Same rule as ForAllPumps, applied to each pump's rib.
		/// </summary>
		protected T ForAllRibs<T>(Func<IRib, T> propertyValue, Func<T, T, bool> equality)
		{
			if (_editedPumps.Count == 0)
				return default(T);

			IRib firstPump = _editedPumps[0].Rib;
			T firstValue = propertyValue(firstPump);

			if (_editedPumps.All(f => equality(propertyValue(f.Rib), firstValue)))
				return firstValue;

			return default(T);
		}

		/// <summary>
		/// Returns currently selected pump template
		/// </summary>
		/// <returns> Currently selected pump template </returns>
		private PumpTemplate PumpTemplate()
		{
			Guid? templateId = PumpTemplateId;
			if (!templateId.HasValue)
				return null;
			return PumpTemplateService.Default.Template(templateId.Value);
		}

		/// <summary>
		/// Pump speed range string
		/// </summary>
		public string PumpSpeedRangeStr
		{
			get
			{
				PumpTemplate template = PumpTemplate();
				if (template == null)
					return "";

				double maxS = template.MaxSpeed;
				double minS = template.MinSpeed;

				// Speed range text follows the UI language; an empty string means no template is
				// resolved.
				return string.Format(IoC.LanguageIsEnglish ? "from {0} to {1} {2}" : "от {0} до {1} {2}",
						IoC.UnitDisplayValueStr(PumpSpeedQuantity.IdValue, minS, roundValue: true),
						IoC.UnitDisplayValueStr(PumpSpeedQuantity.IdValue, maxS, roundValue: true),
						IoC.UnitStr(PumpSpeedQuantity.IdValue));
			}
		}

		/// <summary>
		/// Speed of pump
		/// </summary>
		public double? PumpSpeed
		{
			get
			{
				double? speed =
					ForAllPumps(
						pump => (double?)pump.PumpSpeed(),
						(s1, s2) => Math.Abs(s1.Value - s2.Value) < 1.0);

				return IoC.UnitDisplayValue(PumpSpeedQuantity.IdValue, speed, roundValue: true);
			}
			set
			{
				if (!value.HasValue)
					return;

				double speed = IoC.UnitInternalValue(PumpSpeedQuantity.IdValue, value, roundValue: true).Value;

				UpdateAllPumps(pump => pump.SetPumpSpeed(speed));

				RaisePropertyChanged(nameof(PumpSpeed));
			}
		}

		/// <summary>
		/// Unit string of pump speed
		/// </summary>
		public string PumpSpeedUnit => IoC.UnitStr(PumpSpeedQuantity.IdValue);

		/// <summary>
		/// Decimal digits after comma for pump speed
		/// </summary>
		public int PumpSpeedDigits => IoC.DigitsAfterComma(PumpSpeedQuantity.IdValue);
		#endregion

		/// <summary>
		/// Number of pumps working in parallel
		/// </summary>
		public int? PumpsInParallel
		{
			get
			{
				return ForAllPumps(pump => (int?)pump.PumpsInParallel(), (n1, n2) => n1 == n2);
			}
			set
			{
				if (!value.HasValue)
					return;

				UpdateAllPumps(pump => pump.SetPumpsInParallel(value.Value));

				RaisePropertyChanged(nameof(PumpsInParallel));
			}
		}

		private void ConfigurePressureChart()
		{
			ChartPlotter chart = PressureChart;

			chart.Children.Add(new HorizontalAxisTitle { Content = null });
			chart.Children.Add(new VerticalAxisTitle { Content = null });
		}

		/// <summary>
		/// Charts panel is visible only in a case of one editing pump
		/// </summary>
		public Visibility ChartsVisibility => _editedPumps.Count == 1 ? Visibility.Visible : Visibility.Collapsed;

		/// <summary>
		/// Displays pressure chart of the single edited pump
		/// </summary>
		private void DisplayPressureChart()
		{
			if (_editedPumps.Count == 1)
				DisplayPressureChart(_editedPumps[0], PressureChart);
		}

		/// <summary>
		/// Displays a pump pressure character
		/// </summary>
		internal static void DisplayPressureChart(IRibItem pump, ChartPlotter chart, bool currentCurveOnly = false)
		{
			// Can be in design mode
			if (IoC.RenderCache == null)
				return;

			// Only pumps with a performance curve get a chart.
			if (pump.PumpType() != PumpTypes.PressureCurve)
				return;

			// Horizontal axis title
			string flowTitle = IoC.LanguageIsEnglish ? "Water Flow, {0}" : "Расход воды, {0}";
			var horizontaL = chart.Children.OfType<HorizontalAxisTitle>().FirstOrDefault();
			if (horizontaL != null)
				horizontaL.Content = new TextBlock { Text = string.Format(flowTitle, IoC.UnitStr(WaterFlowQuantity.IdValue)), FontSize = 10.0 };

			// Vertical axis title
			string pressTitle = IoC.LanguageIsEnglish ? "Pressure, {0}" : "Напор, {0}";
			var vertical = chart.Children.OfType<VerticalAxisTitle>().FirstOrDefault();
			if (vertical != null)
				vertical.Content = new TextBlock { Text = string.Format(pressTitle, IoC.UnitStr(PumpPressureQuantity.IdValue)), FontSize = 10.0 };

			// Remove lines
			var linesToRemove = chart.Children.OfType<LineGraph>().ToList();
			// Only the first marker graph is removed; the method adds one marker graph per call.
			var markersToRemove = chart.Children.OfType<ElementMarkerPointsGraph>().FirstOrDefault();
			if (markersToRemove != null)
				chart.Children.Remove(markersToRemove);

			// A pump without a rib gets its duty point at zero flow.
			double actualQ = pump.Rib?.WaterFlow() ?? 0.0;

			// Add new lines
			List<Point> pointsData = new List<Point>();

			FanPressure p = pump.PumpPressure();
			// Axis titles and marker removal above still take effect when there is no curve.
			if (p == null)
				return;

			// A reversed pump plots the mirrored range: MinQ 10, MaxQ 80 becomes -80 to -10.
			double QBegin = !pump.IsReversed ? p.MinQ : -p.MaxQ;
			double QEnd = !pump.IsReversed ? p.MaxQ : -p.MinQ;

			// Step is clamped to (0.001..1.0] in internal flow units, so a wide range yields more
			// than QStepCount points. Example: MinQ 0, MaxQ 200 gives 200/50 = 4, clamped to 1, so
			// 200 points.
			double qStep = (QEnd - QBegin) / QStepCount;
			if (qStep <= 0.0)
				qStep = 0.001;
			if (qStep > 1.0)
				qStep = 1.0;

			// Work points
			double q = QBegin;
			// At least one point is always plotted, even when the range is empty; the last point
			// can fall short of QEnd by up to one step.
			do
			{
				double P = p.Pressure(q);

				pointsData.Add(new Point(IoC.UnitDisplayValue(WaterFlowQuantity.IdValue, q).Value,
										 IoC.UnitDisplayValue(PumpPressureQuantity.IdValue, P).Value));

				q += qStep;
			}
			while (q < QEnd);

			const byte WR = 75, WG = 125, WB = 175;
			Color workColor = Color.FromRgb(WR, WG, WB);

			chart.AddLineGraph(new RawDataSource(pointsData), workColor, 2.0);



			// Duty point
			const byte RR = 210, RG = 70, RB = 40;

			double actualH = p.Pressure(actualQ);

			List<Point> dutyPoints = new List<Point>();
			dutyPoints.Add(new Point(
				IoC.UnitDisplayValue(WaterFlowQuantity.IdValue, actualQ).Value,
				IoC.UnitDisplayValue(PumpPressureQuantity.IdValue, actualH).Value));

			var render = IoC.RenderCache;
			Brush mainBrush;
			// The duty point is drawn in the warning colour when the actual flow lies outside the
			// plotted curve range, otherwise in the curve colour.
			if (actualQ < QBegin || actualQ > QEnd)
				mainBrush = render.SolidColorBrush(Color.FromRgb(RR, RG, RB));
			else
				mainBrush = render.SolidColorBrush(Color.FromRgb(WR, WG, WB));

			string tooltipFormat = IoC.LanguageIsEnglish ? 
				"Duty point (P = {0} {1}, Q = {2} {3})" :
				"Рабочая точка (H = {0} {1}, Q = {2} {3})";
			chart.AddLineGraph(new RawDataSource(dutyPoints),
							   render.Pen(render.SolidColorBrush(Colors.Black), 1.0),
							   new CircleElementPointMarker { Size = 10.0, Brush = mainBrush, Fill = Brushes.White,
							   ToolTipText = string.Format(tooltipFormat,
							   IoC.UnitDisplayValueStr(PumpPressureQuantity.IdValue, Math.Abs(actualH), roundValue: true), IoC.UnitStr(PumpPressureQuantity.IdValue),
								IoC.UnitDisplayValueStr(WaterFlowQuantity.IdValue, Math.Abs(actualQ), roundValue: true), IoC.UnitStr(WaterFlowQuantity.IdValue)) },
							   new PenDescription());

			// Remove other lines
			foreach (var old in linesToRemove)
				chart.Children.Remove(old);
		}

		/// <summary>
		/// Returns the common value when every edited pump agrees under the given equality,
		/// otherwise default(T), which a nullable binding shows as an empty field. Empty selection
		/// also gives default(T).
		/// </summary>
		protected T ForAllPumps<T>(Func<IRibItem, T> propertyValue, Func<T, T, bool> equality)
		{
			if (_editedPumps.Count == 0)
				return default(T);

			IRibItem firstPump = _editedPumps[0];
			T firstValue = propertyValue(firstPump);

			if (_editedPumps.All(f => equality(propertyValue(f), firstValue)))
				return firstValue;

			return default(T);
		}

		protected void UpdateAllPumps(Action<IRibItem> updateAction)
		{
			for (int i = 0; i < _editedPumps.Count; i++)
			{
				IRibItem fan = _editedPumps[i];
				updateAction(fan);
			}

			// Every update re-raises the derived flow and pressure, since they may change with any
			// pump setting.
			RefreshAll();
		}

		private void RefreshAll()
		{
			RaisePropertyChanged(nameof(RibQ));
			RaisePropertyChanged(nameof(CalculatedPumpPressure));
		}
	}

	/// <summary>
	/// Representing view model for selecting of particular pump template
	/// </summary>
	class PumpTemplateVM : ViewModelBase
	{
		/// <summary>
		/// Creates a view model with current pump template data
		/// </summary>
		/// <param name="template"> Pump template </param>
		public PumpTemplateVM(PumpTemplate template)
		{
			if (template == null)
				throw new ArgumentNullException(nameof(template));

			Template = template;
		}

		/// <summary>
		/// Associated pump template
		/// </summary>
		public PumpTemplate Template { get; private set; }

		/// <summary>
		/// Identifier of the template
		/// </summary>
		public Guid Id { get => Template.Id; }

		/// <summary>
		/// Display name of template
		/// </summary>
		public string DisplayName => Template.DisplayName;
	}
}
