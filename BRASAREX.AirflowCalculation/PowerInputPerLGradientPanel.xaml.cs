/*
 * Lets the user edit the color scheme and min/max range of the power-input-per-length gradient,
 * stored in RibAirGradientOptions.Default. Initialize loads those values into the gradient control
 * in display units and builds a unit label from an energy unit and a length unit. It runs again
 * after a scene reload or a unit-changed shell event. ColorSchemaChanged and ValueRangeChanged
 * write the user's edits back, converting range values to internal units, and then redraw the
 * scene.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.AirflowCalculation
{
	internal partial class PowerInputPerLGradientPanel : UserControl, IShellPanel
	{
		public static PowerInputPerLGradientPanel Default
		{
			get
			{
				// Lazily creates a single shared panel on first access.
				if (PowerInputPerLGradientPanel._default == null)
				{
					PowerInputPerLGradientPanel._default = new PowerInputPerLGradientPanel();
				}
				return PowerInputPerLGradientPanel._default;
			}
		}

		/// <summary>
		/// Fixed id returned by Id for this panel.
		/// </summary>
		public readonly Guid IdValue = new Guid("6e315479-54b6-483d-8717-ac541fcc6672");

		public PowerInputPerLGradientPanel()
		{
			InitializeComponent();
			this.PanelIsVisible = true;
			this._gradientControl.CanChangeColor = true;
			// Reloads after every scene reload so the control matches the stored options.
			IoC.Scene.SceneReloaded += (object o, SceneReloadedArgs e) => this.Initialize();
			IoC.Shell.OnShellEvent += (object o, ShellEventArgs e) => 
			{
				// Only the unit-changed id triggers a reload, since the label and the converted
				// bounds depend on the chosen units.
				if (e.EventId == UnitChangedEventId)
				{
					this.Initialize();
				}
			};
		}

		public Guid Id
		{
			get
			{
				return IdValue;
			}
		}

		public string ContainerName
		{
			get
			{
				return "LeftPanel";
			}
		}

		public bool IsForEditModeOnly
		{
			get
			{
				return false;
			}
		}

		public double OrderIndex
		{
			get
			{
				return 12;
			}
		}

		public string ShortHeader
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Энергозатраты на единицу длины";
				}
				return "Power Input Per Unit Length";
			}
		}

		public FrameworkElement UI
		{
			get
			{
				return this;
			}
		}

		public bool PanelIsVisible
		{
			get;
			set;
		}

		public void Activate()
		{
		}

		private void ColorSchemaChanged(object sender, EventArgs e)
		{
			// Stores the schema as it is; no conversion applies, and the scene redraws with the
			// new colors.
			RibAirGradientOptions.Default.PowerInputPerLColorSchema = this._gradientControl.ColorSchema;
			IoC.Scene.Refresh();
		}

		public void Deactivate()
		{
		}

		public void Initialize()
		{
			// Keeps ValueRangeChanged from saving while the bounds below are being loaded.
			this._panelIsInitializing = true;
			RibAirGradientOptions @default = RibAirGradientOptions.Default;
			this._gradientControl.ColorSchema = @default.PowerInputPerLColorSchema;
			// Bounds are converted with RibEnergyInputQuantity only; the length unit affects the
			// label but not the numbers.
			this._gradientControl.MaxGradientValue = IoC.UnitDisplayValue(RibEnergyInputQuantity.IdValue, RibAirGradientOptions.Default.MaxPowerInputPerL, true).Value;
			this._gradientControl.MinGradientValue = IoC.UnitDisplayValue(RibEnergyInputQuantity.IdValue, RibAirGradientOptions.Default.MinPowerInputPerL, true).Value;
			string energyUnit = IoC.UnitStr(RibEnergyInputQuantity.IdValue);
			string lengthUnit = IoC.UnitStr(RibLengthQuantity.IdValue);
			// Joins the two unit strings with a slash; for example, energy unit "kWh" and length
			// unit "m" give "kWh/m".
			this._gradientControl.UnitOfMeasure = string.Concat(energyUnit, "/", lengthUnit);
			this._gradientControl.DigitsAfterComma = IoC.DigitsAfterComma(RibEnergyInputQuantity.IdValue);
			this._gradientControl.Refresh();
			this._panelIsInitializing = false;
		}

		private void ValueRangeChanged(object sender, EventArgs e)
		{
			if (this._panelIsInitializing)
			{
				return;
			}
			// Converts back with RibEnergyInputQuantity, the quantity Initialize used, so stored
			// values round-trip; both bounds are saved on any change.
			RibAirGradientOptions.Default.MaxPowerInputPerL = IoC.UnitInternalValue(RibEnergyInputQuantity.IdValue, this._gradientControl.MaxGradientValue, true).Value;
			RibAirGradientOptions.Default.MinPowerInputPerL = IoC.UnitInternalValue(RibEnergyInputQuantity.IdValue, this._gradientControl.MinGradientValue, true).Value;
			IoC.Scene.Refresh();
		}
		/// <summary>
		/// Shared with the other gradient panels, so one unit-changed shell event refreshes all of
		/// them.
		/// </summary>
		public static readonly Guid UnitChangedEventId = new Guid("8f2dc4af-8c5b-4e6c-b51c-64187258738e");
        private static PowerInputPerLGradientPanel _default;
        /// <summary>
        /// Checked by ValueRangeChanged; true only inside Initialize.
        /// </summary>
        private bool _panelIsInitializing;
    }
}
