/*
 * Lets the user view and edit the air quantity gradient in the scene: its color scheme and its
 * min/max range, all stored in RibAirGradientOptions.Default. Initialize loads the stored
 * internal-unit values into the gradient control, converting them to display units. It runs again
 * whenever the scene reloads or the shell raises the unit-changed event. ColorSchemaChanged and
 * ValueRangeChanged write the user's edits back, converting range values to internal units, and
 * then redraw the scene.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.AirflowCalculation
{
	internal partial class AirQGradientPanel : UserControl, IShellPanel
	{
		public readonly Guid IdValue;
		private static AirQGradientPanel _default;
		public static readonly Guid UnitChangedEventId = new Guid("8f2dc4af-8c5b-4e6c-b51c-64187258738e");
		/// <summary>
		/// True only while Initialize runs; ValueRangeChanged returns early while it is set.
		/// </summary>
		private bool _panelIsInitializing;

		public Guid Id
		{
			get
			{
				return this.IdValue;
			}
		}

		public string ContainerName
		{
			get
			{
				return "LeftPanel";
			}
		}

		public static AirQGradientPanel Default
		{
			get
			{
				// Created on first access and reused after that; the constructor is public, so
				// separate instances can still be made.
				if (AirQGradientPanel._default == null)
				{
					AirQGradientPanel._default = new AirQGradientPanel();
				}
				return AirQGradientPanel._default;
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
					return "Расход воздуха";
				}
				return "Air Quantity";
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

		public AirQGradientPanel()
		{
			this.IdValue = new Guid("fea4cc6b-82d9-4e6a-baf2-9df432834976");
			this.InitializeComponent();
            this.PanelIsVisible = true;
			this._gradientControl.CanChangeColor = true;
			// Reloads from the stored options after a scene reload so the control shows the
			// current values.
			IoC.Scene.SceneReloaded += (object o, SceneReloadedArgs e) => this.Initialize();
			IoC.Shell.OnShellEvent += (object o, ShellEventArgs e) => 
			{
				// Only this id triggers a reload: a unit change alters every display value and the
				// unit label, so all of them are recomputed.
				if (e.EventId == AirQGradientPanel.UnitChangedEventId)
				{
					this.Initialize();
				}
			};
		}

		public void Activate()
		{
		}

		private void ColorSchemaChanged(object sender, EventArgs e)
		{
			// The schema is stored as it is, with no unit conversion, and the scene is redrawn so
			// the new colors apply.
			RibAirGradientOptions.Default.AirQColorSchema = this._gradientControl.ColorSchema;
			IoC.Scene.Refresh();
		}

		public void Deactivate()
		{
		}

		public void Initialize()
		{
			// If setting Max or Min below raises ValueRangeChanged, this flag keeps it from
			// writing a half-loaded range back into the options.
			this._panelIsInitializing = true;
			RibAirGradientOptions @default = RibAirGradientOptions.Default;
			this._gradientControl.ColorSchema = @default.AirQColorSchema;
			// Converts from internal units to the unit currently chosen for AirQQuantity; Max is
			// assigned before Min.
			this._gradientControl.MaxGradientValue = IoC.UnitDisplayValue(AirQQuantity.IdValue, @default.MaxAirQ, true).Value;
			this._gradientControl.MinGradientValue = IoC.UnitDisplayValue(AirQQuantity.IdValue, @default.MinAirQ, true).Value;
			this._gradientControl.UnitOfMeasure = IoC.UnitStr(AirQQuantity.IdValue);
			this._gradientControl.DigitsAfterComma = IoC.DigitsAfterComma(AirQQuantity.IdValue);
			this._gradientControl.Refresh();
			this._panelIsInitializing = false;
		}

		private void ValueRangeChanged(object sender, EventArgs e)
		{
			if (this._panelIsInitializing)
			{
				return;
			}
			// Both bounds are written back whichever one changed. Each is converted through
			// AirQQuantity, the quantity Initialize used, so a value round-trips unchanged.
			RibAirGradientOptions.Default.MaxAirQ = IoC.UnitInternalValue(AirQQuantity.IdValue, this._gradientControl.MaxGradientValue, true).Value;
			RibAirGradientOptions.Default.MinAirQ = IoC.UnitInternalValue(AirQQuantity.IdValue, this._gradientControl.MinGradientValue, true).Value;
			IoC.Scene.Refresh();
		}
	}
}
