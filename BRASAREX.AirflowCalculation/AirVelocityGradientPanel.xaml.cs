/*
 * Lets the user edit the color scheme and min/max range of the air velocity gradient shown in the
 * scene, stored in RibAirGradientOptions.Default. Initialize fills the gradient control from those
 * options, converting to display units. It is rerun after a scene reload or when the shell raises
 * the unit-changed event. ColorSchemaChanged and ValueRangeChanged save the user's edits,
 * converting range values back to internal units, and then refresh the scene.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.AirflowCalculation
{
	internal partial class AirVelocityGradientPanel : UserControl, IShellPanel
	{
		public static AirVelocityGradientPanel Default
		{
			get
			{
				// One shared instance is created on first access and returned afterward.
				if (AirVelocityGradientPanel._default == null)
				{
					AirVelocityGradientPanel._default = new AirVelocityGradientPanel();
				}
				return AirVelocityGradientPanel._default;
			}
		}

		/// <summary>
		/// Fixed id returned by Id, so this panel has the same identity in every instance.
		/// </summary>
		public readonly Guid IdValue = new Guid("1c28ee80-4916-4799-822d-4c84db36daa8");

		public AirVelocityGradientPanel()
		{
			InitializeComponent();
			this.PanelIsVisible = true;
			this._gradientControl.CanChangeColor = true;
			// Reloads the control from the options after each scene reload.
			IoC.Scene.SceneReloaded += (object o, SceneReloadedArgs e) => this.Initialize();
			IoC.Shell.OnShellEvent += (object o, ShellEventArgs e) => 
			{
				// Compares against the id declared at the end of this class; any other shell event
				// is ignored.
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
					return "Скорость воздуха";
				}
				return "Air Velocity";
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
			// The color schema needs no unit conversion, so it is stored directly.
			RibAirGradientOptions.Default.AirVelocityColorSchema = this._gradientControl.ColorSchema;
			IoC.Scene.Refresh();
		}

		public void Deactivate()
		{
		}

		public void Initialize()
		{
			// While true, ValueRangeChanged skips writing, so loading the control does not
			// overwrite the stored range.
			this._panelIsInitializing = true;
			RibAirGradientOptions @default = RibAirGradientOptions.Default;
			this._gradientControl.ColorSchema = @default.AirVelocityColorSchema;
			// Converts from internal units to display units for AirVelocityQuantity; Max is
			// assigned first, then Min.
			this._gradientControl.MaxGradientValue = IoC.UnitDisplayValue(AirVelocityQuantity.IdValue, @default.MaxAirVelocity, true).Value;
			this._gradientControl.MinGradientValue = IoC.UnitDisplayValue(AirVelocityQuantity.IdValue, @default.MinAirVelocity, true).Value;
			this._gradientControl.UnitOfMeasure = IoC.UnitStr(AirVelocityQuantity.IdValue);
			this._gradientControl.DigitsAfterComma = IoC.DigitsAfterComma(AirVelocityQuantity.IdValue);
			this._gradientControl.Refresh();
			this._panelIsInitializing = false;
		}

		private void ValueRangeChanged(object sender, EventArgs e)
		{
			if (this._panelIsInitializing)
			{
				return;
			}
			// Both bounds are stored together in internal units, converted through
			// AirVelocityQuantity to match Initialize.
			RibAirGradientOptions.Default.MaxAirVelocity = IoC.UnitInternalValue(AirVelocityQuantity.IdValue, this._gradientControl.MaxGradientValue, true).Value;
			RibAirGradientOptions.Default.MinAirVelocity = IoC.UnitInternalValue(AirVelocityQuantity.IdValue, this._gradientControl.MinGradientValue, true).Value;
			IoC.Scene.Refresh();
		}
		/// <summary>
		/// The same id value appears in each gradient panel here, so one shell event with it
		/// reinitializes every panel that has been constructed.
		/// </summary>
		public static readonly Guid UnitChangedEventId = new Guid("8f2dc4af-8c5b-4e6c-b51c-64187258738e");
        private static AirVelocityGradientPanel _default;
        private bool _panelIsInitializing;
    }
}
