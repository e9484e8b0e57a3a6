/*
 * Lets the user view and edit the air temperature gradient: its color scheme and its min/max
 * range, kept in RibAirGradientOptions.Default. Initialize pushes the stored values into the
 * gradient control in display units. It runs again after a scene reload or when the shell raises
 * the unit-changed event. ColorSchemaChanged and ValueRangeChanged store the user's edits,
 * converting range values back to internal units, and then redraw the scene.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.AirflowCalculation
{
	internal partial class AirTGradientPanel : UserControl, IShellPanel
	{
		public readonly Guid IdValue;
		private static AirTGradientPanel _default;
		public static readonly Guid UnitChangedEventId = new Guid("8f2dc4af-8c5b-4e6c-b51c-64187258738e");
		/// <summary>
		/// Set for the duration of Initialize so ValueRangeChanged ignores changes made while
		/// loading.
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

		public static AirTGradientPanel Default
		{
			get
			{
				// Created lazily on first access; the public constructor still allows other
				// instances.
				if (AirTGradientPanel._default == null)
				{
					AirTGradientPanel._default = new AirTGradientPanel();
				}
				return AirTGradientPanel._default;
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
					return "Температура воздуха";
				}
				return "Air Temperature";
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

		public AirTGradientPanel()
		{
			this.IdValue = new Guid("324bd007-efae-4d4e-b076-cf8e7d00b818");
			this.InitializeComponent();
			this.PanelIsVisible = true;
			this._gradientControl.CanChangeColor = true;
			// Resyncs the control with the stored options whenever the scene is reloaded.
			IoC.Scene.SceneReloaded += (object o, SceneReloadedArgs e) => this.Initialize();
			IoC.Shell.OnShellEvent += (object o, ShellEventArgs e) => 
			{
				// A unit change alters the displayed bounds and the unit label, so the whole panel
				// is reloaded.
				if (e.EventId == AirTGradientPanel.UnitChangedEventId)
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
			// Only the schema is copied; the range is left untouched, and the scene is refreshed
			// to recolor it.
			RibAirGradientOptions.Default.AirTColorSchema = this._gradientControl.ColorSchema;
			IoC.Scene.Refresh();
		}

		public void Deactivate()
		{
		}

		public void Initialize()
		{
			// Guards the assignments below so that any range-change notification they cause is not
			// written back to the options.
			this._panelIsInitializing = true;
			RibAirGradientOptions @default = RibAirGradientOptions.Default;
			this._gradientControl.ColorSchema = @default.AirTColorSchema;
			// Stored MaxAirT and MinAirT are in internal units; AirTemperatureQuantity converts
			// them into the unit the user picked.
			this._gradientControl.MaxGradientValue = IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue, @default.MaxAirT, true).Value;
			this._gradientControl.MinGradientValue = IoC.UnitDisplayValue(AirTemperatureQuantity.IdValue, @default.MinAirT, true).Value;
			this._gradientControl.UnitOfMeasure = IoC.UnitStr(AirTemperatureQuantity.IdValue);
			this._gradientControl.DigitsAfterComma = IoC.DigitsAfterComma(AirTemperatureQuantity.IdValue);
			this._gradientControl.Refresh();
			this._panelIsInitializing = false;
		}

		private void ValueRangeChanged(object sender, EventArgs e)
		{
			if (this._panelIsInitializing)
			{
				return;
			}
			// Converts both control bounds back to internal units with the same quantity used in
			// Initialize before storing them, then redraws.
			RibAirGradientOptions.Default.MaxAirT = IoC.UnitInternalValue(AirTemperatureQuantity.IdValue, this._gradientControl.MaxGradientValue, true).Value;
			RibAirGradientOptions.Default.MinAirT = IoC.UnitInternalValue(AirTemperatureQuantity.IdValue, this._gradientControl.MinGradientValue, true).Value;
			IoC.Scene.Refresh();
		}
	}
}
