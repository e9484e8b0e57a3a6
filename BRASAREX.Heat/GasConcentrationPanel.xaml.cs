/*
 * Shows a gradient legend for gas concentration and lets the user edit its range and color scheme.
 * Unlike the air distribution panel, the values live in the shared RibHeatGradientOptions.Default
 * rather than in a heat model, so nothing depends on a current model and Initialize always updates
 * the control. Initialize converts the stored internal values to display units. The handlers
 * convert edits back to internal units, store them and refresh the scene. A unit-changed shell
 * event reruns Initialize.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal partial class GasConcentrationPanel : IShellPanel
	{
		#region Members

		/// <summary>
		/// This is the same value as AirDistributionPanel's id, so both panels react to the same
		/// event.
		/// </summary>
		public static readonly Guid UnitChangedEventId = new Guid("8f2dc4af-8c5b-4e6c-b51c-64187258738e");

		private static GasConcentrationPanel _default;

		public readonly Guid IdValue = new Guid("9342e309-071e-4c39-b0f8-bb38f8eafd04");

		#endregion

		#region Constructor

		public GasConcentrationPanel()
		{
			InitializeComponent();
			PanelIsVisible = true;
			_gradientControl.CanChangeColor = true;

			IoC.Shell.OnShellEvent += (o, e) =>
			{
				if (e.EventId == UnitChangedEventId)
				{
					Initialize();
				}
			};
		}

		public static GasConcentrationPanel Default => _default ?? (_default = new GasConcentrationPanel());

		#endregion

		#region Implementation of IShellPanel

		public Guid Id => IdValue;

		public string ContainerName => "LeftPanel";

		public string ShortHeader => IoC.LanguageIsEnglish ? "Gas Concentration" : "Концентрация газа";

		public double OrderIndex => 20;

		public FrameworkElement UI => this;

		public bool PanelIsVisible { get; set; }

		public bool IsForEditModeOnly => false;

		public void Initialize()
		{
			// Options are global, so the range and scheme are shared across all heat models.
			var options = RibHeatGradientOptions.Default;
			_gradientControl.ColorSchema = options.GasConcentrationColorSchema;

			var maxGasConcentration = options.MaxGasConcentration;
			_gradientControl.MaxGradientValue = IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, maxGasConcentration, true).Value;

			var minGasConcentration = options.MinGasConcentration;
			_gradientControl.MinGradientValue = IoC.UnitDisplayValue(GasConcentrationQuantity.IdValue, minGasConcentration, true).Value;

			_gradientControl.UnitOfMeasure = IoC.UnitStr(GasConcentrationQuantity.IdValue);
			_gradientControl.DigitsAfterComma = IoC.DigitsAfterComma(GasConcentrationQuantity.IdValue);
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

		private void ValueRangeChanged(object sender, EventArgs e)
		{
			var options = RibHeatGradientOptions.Default;
			// Stored in internal units, so changing units later only affects how the values are
			// displayed.
			options.MaxGasConcentration = IoC.UnitInternalValue(GasConcentrationQuantity.IdValue, _gradientControl.MaxGradientValue, true).Value;
			options.MinGasConcentration = IoC.UnitInternalValue(GasConcentrationQuantity.IdValue, _gradientControl.MinGradientValue, true).Value;
			IoC.Scene.Refresh();
		}

		private void ColorSchemaChanged(object sender, EventArgs e)
		{
			var options = RibHeatGradientOptions.Default;
			// The next scene refresh colors gas concentration with this scheme.
			options.GasConcentrationColorSchema = _gradientControl.ColorSchema;
			IoC.Scene.Refresh();
		}
		#endregion
	}
}
