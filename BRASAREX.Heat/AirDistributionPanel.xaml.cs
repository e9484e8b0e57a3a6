/*
 * Shows a gradient legend for the current heat model's AirQ values and lets the user edit its
 * range and color scheme. Initialize reads the model's tolerable minimum and maximum AirQ,
 * converts them from internal units to display units, and passes them to the gradient control
 * along with the unit label and precision. The two handlers do the reverse: they convert the
 * user's edits back to internal units, write them into the model and redraw the scene. Initialize
 * reruns whenever the shell raises the unit-changed event, so the numbers follow the active units.
 * If no heat model is current, every method returns without changing anything.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal partial class AirDistributionPanel : IShellPanel
	{
		#region Members

		/// <summary>
		/// GasConcentrationPanel declares the same value, so one raised unit-changed event
		/// refreshes both panels.
		/// </summary>
		public static readonly Guid UnitChangedEventId = new Guid("8f2dc4af-8c5b-4e6c-b51c-64187258738e");

		/// <summary>
		/// Backing field for Default, created on first access with no locking.
		/// </summary>
		private static AirDistributionPanel _default;

		public readonly Guid IdValue = new Guid("c052bf50-9f29-4e73-8e70-ee4642169d99");

		#endregion

		#region Constructor

		public AirDistributionPanel()
		{
			InitializeComponent();
			PanelIsVisible = true;
			_gradientControl.CanChangeColor = true;

			// Each constructed instance adds its own handler to the shell event.
			IoC.Shell.OnShellEvent += (o, e) =>
			{
				if (e.EventId == UnitChangedEventId)
				{
					Initialize();
				}
			};
		}

		/// <summary>
		/// Lazily creates the shared instance on first use and returns that same instance
		/// afterwards.
		/// </summary>
		public static AirDistributionPanel Default => _default ?? (_default = new AirDistributionPanel());

		#endregion

		#region Implementation of IShellPanel

		public Guid Id => IdValue;

		public string ContainerName => "LeftPanel";

		public string ShortHeader => IoC.LanguageIsEnglish ? "Air distribution" : "Распределение воздуха";

		public double OrderIndex => 20;

		public FrameworkElement UI => this;

		public bool PanelIsVisible { get; set; }

		public bool IsForEditModeOnly => false;

		public void Initialize()
		{
			var model = HeatModelResults.CurrentHeatModel;
			// With no current model there is nothing to show, and the control keeps whatever
			// values it had.
			if (model == null)
			{
				return;
			}

			_gradientControl.ColorSchema = model.AirQColorSchema;

			var maxTolerableAirQ = model.MaxTolerableAirQ;
			// The model stores the value in internal units, and UnitDisplayValue converts it to
			// the user's selected unit before Value unwraps it.
			_gradientControl.MaxGradientValue = IoC.UnitDisplayValue(AirQQuantity.IdValue, maxTolerableAirQ, true).Value;

			var minTolerableAirQ = model.MinTolerableAirQ;
			_gradientControl.MinGradientValue = IoC.UnitDisplayValue(AirQQuantity.IdValue, minTolerableAirQ, true).Value;

			_gradientControl.UnitOfMeasure = IoC.UnitStr(AirQQuantity.IdValue);
			_gradientControl.DigitsAfterComma = IoC.DigitsAfterComma(AirQQuantity.IdValue);
			// Refresh comes last, after the range, unit and precision have all been set.
			_gradientControl.Refresh();
		}

		public void Activate()
		{
		}

		public void Deactivate()
		{
		}
		#endregion

		#region Other handlers

		/// <summary>
		/// Converts both bounds from display units back to internal units before storing them, so
		/// the model never holds display-unit numbers. The scene refresh then recolors with the new
		/// range.
		/// </summary>
		private void ValueRangeChanged(object sender, EventArgs e)
		{
			var model = HeatModelResults.CurrentHeatModel;
			if (model == null)
			{
				return;
			}

			model.MaxTolerableAirQ = IoC.UnitInternalValue(AirQQuantity.IdValue, _gradientControl.MaxGradientValue, true).Value;
			model.MinTolerableAirQ = IoC.UnitInternalValue(AirQQuantity.IdValue, _gradientControl.MinGradientValue, true).Value;
			IoC.Scene.Refresh();
		}

		private void ColorSchemaChanged(object sender, EventArgs e)
		{
			var model = HeatModelResults.CurrentHeatModel;
			if (model == null)
			{
				return;
			}

			// The new scheme is stored on the model, so it is read back by the next Initialize.
			model.AirQColorSchema = _gradientControl.ColorSchema;
			IoC.Scene.Refresh();
		}
		#endregion
	}
}
