/*
 * Left-panel gradient control that lets the user view and edit the range and color scheme used to
 * color ribs by guaranteed air quantity. Initialize loads the shared gradient options into the
 * control, converting them into display units. It runs again after a scene reload and after the
 * unit-changed shell event. User edits convert the values back to internal units, store them in
 * the shared options and refresh the scene.
 */
using System;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Логика взаимодействия для GuaranteedQGradientPanel.xaml
	/// </summary>
	internal partial class GuaranteedQGradientPanel: UserControl, IShellPanel
	{
		public static readonly Guid UnitChangedEventId = new Guid("8f2dc4af-8c5b-4e6c-b51c-64187258738e");

		public readonly Guid IdValue = new Guid("c794bf73-0c24-4011-afcf-9538d585658f");

		private static GuaranteedQGradientPanel _default;

		/// <summary>
		/// Set only while Initialize is filling the control, so that range-change events raised by
		/// that fill are not written back to the options.
		/// </summary>
		private bool _panelIsInitializing;

		public GuaranteedQGradientPanel()
		{
			InitializeComponent();

			PanelIsVisible = true;

			_gradientControl.CanChangeColor = true;		// разрешаем менять цветовую схему градиента

			// These subscriptions are made once per instance and are never removed.
			IoC.Scene.SceneReloaded += (o, e) => Initialize();
			IoC.Shell.OnShellEvent += (o, e) =>
			{
				if (e.EventId == UnitChangedEventId)
				{
					Initialize();
				}
			};
		}

		/// <summary>
		/// Created lazily on first access, and the same instance is returned afterwards.
		/// </summary>
		public static GuaranteedQGradientPanel Default => _default ?? (_default = new GuaranteedQGradientPanel());

		public Guid Id => IdValue;
		public string ContainerName => "LeftPanel";
		public string ShortHeader => IoC.LanguageIsEnglish ? "Guaranteed Air Quantity" : "Гарантированный расход воздуха";

		public double OrderIndex => 12.0;
		public System.Windows.FrameworkElement UI => this;
		public bool PanelIsVisible { get; set; }

		public bool IsForEditModeOnly => false;

		public void Initialize()
		{
			_panelIsInitializing = true;

			RibAirGradientOptions options = RibAirGradientOptions.Default;
			_gradientControl.ColorSchema = options.GuaranteedQColorSchema;
			// The options hold internal units, while the control shows display units.
			_gradientControl.MaxGradientValue = IoC.UnitDisplayValue(AirQQuantity.IdValue, options.MaxGuaranteedQ).Value;
			_gradientControl.MinGradientValue = IoC.UnitDisplayValue(AirQQuantity.IdValue, options.MinGuaranteedQ).Value;
			_gradientControl.UnitOfMeasure = IoC.UnitStr(AirQQuantity.IdValue);
			_gradientControl.DigitsAfterComma = IoC.DigitsAfterComma(AirQQuantity.IdValue);

			_gradientControl.Refresh();

			_panelIsInitializing = false;
		}

		private void ValueRangeChanged(object sender, EventArgs e)
		{
			if (_panelIsInitializing)
			{
				return;
			}

			// меняем настройки
			RibAirGradientOptions.Default.MaxGuaranteedQ = IoC.UnitInternalValue(AirQQuantity.IdValue, _gradientControl.MaxGradientValue).Value;
			// Both bounds are converted back to internal units before the scene redraws with them.
			RibAirGradientOptions.Default.MinGuaranteedQ = IoC.UnitInternalValue(AirQQuantity.IdValue, _gradientControl.MinGradientValue).Value;

			IoC.Scene.Refresh();
		}

		private void ColorSchemaChanged(object sender, EventArgs e)
		{
			// The scheme is stored directly without the initializing check, so the scene is
			// redrawn with the new colors.
			RibAirGradientOptions.Default.GuaranteedQColorSchema = _gradientControl.ColorSchema;
			IoC.Scene.Refresh();
		}

		public void Activate()
		{
		}

		public void Deactivate()
		{
		}
	}
}
