/*
 * Defines the heat display modes that can be switched on while heat results are viewed.
 * HeatDisplayModeBase carries four events with their raise methods, and its constructor makes
 * activation and deactivation refresh the scene whenever the heat view mode is on. The relative
 * humidity, gas concentration, sensible air temperature and frostbite modes also add a legend
 * panel to the shell when shown and remove it when hidden. That panel appears only while both the
 * heat view mode and the mode itself are on. Part counts and smoke add nothing beyond the base
 * behaviour.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.Heat
{
	/// <summary>
	/// Subclasses supply the ids, names and description, and hook their panel logic onto the events
	/// this base raises.
	/// </summary>
	internal abstract class HeatDisplayModeBase : IHeatDisplayMode
	{
		public abstract Guid Id { get; }

		public abstract Guid ExclusiveModeId { get; }

		public abstract string DiplayName { get; }

		public abstract string Description { get; }

		/// <summary>
		/// No mode in this file overrides this, so it returns false for all of them.
		/// </summary>
		public virtual bool IsEnabledByDefault => false;

		public event EventHandler OnActivation;

		/// <summary>
		/// The null check lets each raise method be called when nobody has subscribed. OnActivation
		/// and OnDeactivation always get a handler from the constructor, while the two heat view
		/// events get one only in the panel-showing subclasses.
		/// </summary>
		public void RaiseOnActivation()
		{
			if (OnActivation != null)
			{
				OnActivation(this, EventArgs.Empty);
			}
		}

		public event EventHandler OnDeactivation;

		public void RaiseOnDeactivation()
		{
			if (OnDeactivation != null)
			{
				OnDeactivation(this, EventArgs.Empty);
			}
		}

		public event EventHandler OnHeatViewModeActivation;

		public void RaiseOnHeatViewModeActivation()
		{
			if (OnHeatViewModeActivation != null)
			{
				OnHeatViewModeActivation(this, EventArgs.Empty);
			}
		}

		public event EventHandler OnHeatViewModeDeactivation;

		public void RaiseOnHeatViewModeDeactivation()
		{
			if (OnHeatViewModeDeactivation != null)
			{
				OnHeatViewModeDeactivation(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// These handlers are attached before any subclass constructor runs. Multicast delegates
		/// run in subscription order, so on activation the scene refresh happens before a subclass
		/// shows its panel.
		/// </summary>
		protected HeatDisplayModeBase()
		{
			OnActivation += delegate
			{
				if (IoC.Scene.HasDisplayModeEnabled(HeatModelViewMode.ModeId))
				{
					IoC.Scene.Refresh();
				}
			};
			OnDeactivation += delegate
			{
				if (IoC.Scene.HasDisplayModeEnabled(HeatModelViewMode.ModeId))
				{
					IoC.Scene.Refresh();
				}
			};
		}
	}

	internal class DisplayPartCountMode : HeatDisplayModeBase
	{
		/// <summary>
		/// ModeId is the key that the scene and HeatDisplayModeService use for this mode.
		/// ExclusiveTokenId holds the same value as in the humidity, gas, temperature and frostbite
		/// modes.
		/// </summary>
		public static readonly Guid ModeId = new Guid("81eb5b42-9611-4620-acc3-269da371da9f");

		public static readonly Guid ExclusiveTokenId = new Guid("d50d7560-8065-4fe2-868c-eb0cebeaca6a");

		public override Guid Id => ModeId;

		public override Guid ExclusiveModeId => ExclusiveTokenId;

		public override string DiplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Число участков";
				}
				return "Part counts";
			}
		}

		public override string Description
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "В этом режиме у выработок будет отображаться число участков, на которые они делятся в ходе моделирования в текущий момент времени.";
				}
				return "Paints airways in such colors that denote the corresponding counts of parts that are used for heat simulation.";
			}
		}
	}

	internal class DisplayRelativeHumidityMode : HeatDisplayModeBase
	{
		public static readonly Guid ModeId = new Guid("7621d691-9c4e-43fc-b39c-b371d6e287ff");

		/// <summary>
		/// Shares its exclusive token with the part-count mode and three other modes.
		/// </summary>
		public static readonly Guid ExclusiveTokenId = new Guid("d50d7560-8065-4fe2-868c-eb0cebeaca6a");

		public override Guid Id => ModeId;

		public override Guid ExclusiveModeId => ExclusiveTokenId;

		public override string DiplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Относительная влажность воздуха";
				}
				return "Relative humidity";
			}
		}

		public override string Description
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Отображение относительной влажности воздуха в процентах в выработках в виде цветной градиентной заливки.";
				}
				return "Paints airways in such colors that denote the corresponding relative humidity.";
			}
		}

		/// <summary>
		/// Two paths show the legend panel, and each needs the other switch. When the heat view
		/// mode turns on, the panel appears only if this display mode is enabled in
		/// HeatDisplayModeService. When this mode activates, it appears only if the heat view mode
		/// is on in the scene. Either switch turning off removes the panel without checking the
		/// other.
		/// </summary>
		public DisplayRelativeHumidityMode()
		{
			OnHeatViewModeActivation += delegate
			{
				if (HeatDisplayModeService.Default.DisplayModeIsEnabled(ModeId))
				{
					DisplayGradientPanel();
				}
			};
			OnHeatViewModeDeactivation += delegate
			{
				HideGradientPanel();
			};
			OnActivation += delegate
			{
				if (IoC.Scene.HasDisplayModeEnabled(HeatModelViewMode.ModeId))
				{
					DisplayGradientPanel();
				}
			};
			OnDeactivation += delegate
			{
				HideGradientPanel();
			};
		}

		/// <summary>
		/// Adds the shared RelativeHumidityPanel instance and then selects it by id, so the
		/// selected id refers to a panel already in the container.
		/// </summary>
		private void DisplayGradientPanel()
		{
			var panelContainer = IoC.Shell.PanelContainer;

			panelContainer.AddPanel(RelativeHumidityPanel.Default);
			panelContainer.SetCurrentPanel(RelativeHumidityPanel.Default.Id);
		}

		/// <summary>
		/// Removes, by id, the same shared instance that DisplayGradientPanel added.
		/// </summary>
		private void HideGradientPanel()
		{
			var panelContainer = IoC.Shell.PanelContainer;
			panelContainer.RemovePanel(RelativeHumidityPanel.Default.Id);
		}
	}

	internal class DisplaySmokeMode : HeatDisplayModeBase
	{
		public static readonly Guid ModeId = new Guid("5121281e-81a8-4923-9af6-0ccd3bd61983");

		/// <summary>
		/// Unlike the other five modes, smoke has an exclusive token of its own.
		/// </summary>
		public static readonly Guid ExclusiveTokenId = new Guid("de313e6b-244c-4c80-b4b8-0e0aac17cbe9");

		public override Guid Id => ModeId;

		public override Guid ExclusiveModeId => ExclusiveTokenId;

		public override string DiplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Задымление";
				}
				return "Smoke";
			}
		}

		/// <summary>
		/// The Russian description ties this mode to places where the gas concentration at the
		/// current model time is non-zero.
		/// </summary>
		public override string Description
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "В этом режиме поверх выработок будет рисоваться полупрозрачный шлейф в тех местах, в которых концентрация газа в данный момент модельного времени отличается от нуля.";
				}
				return "Highlights those airway areas that contain non-zero gas concentrations.";
			}
		}
	}

	internal class DisplayGasConcentrationMode : HeatDisplayModeBase
	{
		public static readonly Guid ModeId = new Guid("5768dc97-b59a-4810-956a-9d83fc3d78c2");

		public static readonly Guid ExclusiveTokenId = new Guid("d50d7560-8065-4fe2-868c-eb0cebeaca6a");

		public override Guid Id => ModeId;

		public override Guid ExclusiveModeId => ExclusiveTokenId;

		public override string DiplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Концентрация газа";
				}
				return "Gas concentrations";
			}
		}

		public override string Description
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Отображение концентрации газа в выработках в виде цветной градиентной заливки.";
				}
				return "Paints airways in such colors that denote the corresponding gas concentrations.";
			}
		}

		/// <summary>
		/// Same two-path wiring as the relative humidity mode, driving HeatGasConcentrationPanel
		/// instead.
		/// </summary>
		public DisplayGasConcentrationMode()
		{
			OnHeatViewModeActivation += delegate
			{
				if (HeatDisplayModeService.Default.DisplayModeIsEnabled(ModeId))
				{
					DisplayGradientPanel();
				}
			};
			OnHeatViewModeDeactivation += delegate
			{
				HideGradientPanel();
			};
			OnActivation += delegate
			{
				if (IoC.Scene.HasDisplayModeEnabled(HeatModelViewMode.ModeId))
				{
					DisplayGradientPanel();
				}
			};
			OnDeactivation += delegate
			{
				HideGradientPanel();
			};
		}

		private void DisplayGradientPanel()
		{
			var panelContainer = IoC.Shell.PanelContainer;

			panelContainer.AddPanel(HeatGasConcentrationPanel.Default);
			panelContainer.SetCurrentPanel(HeatGasConcentrationPanel.Default.Id);
		}

		private void HideGradientPanel()
		{
			var panelContainer = IoC.Shell.PanelContainer;
			panelContainer.RemovePanel(HeatGasConcentrationPanel.Default.Id);
		}
	}

	internal class DisplayApparentAirTMode : HeatDisplayModeBase
	{
		public static readonly Guid ModeId = new Guid("8a3b09a0-7eb9-4b3a-8170-0ce410ec43c9");

		public static readonly Guid ExclusiveTokenId = new Guid("d50d7560-8065-4fe2-868c-eb0cebeaca6a");

		public override Guid Id => ModeId;

		public override Guid ExclusiveModeId => ExclusiveTokenId;

		public override string DiplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Ощущаемая температура воздуха";
				}
				return "Sensible air temperatures";
			}
		}

		public override string Description
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Отображение ощущаемой температуры воздуха в выработках в виде цветной градиентной заливки.";
				}
				return "Paints airways in such colors that denote the corresponding sensible air temperatures.";
			}
		}

		/// <summary>
		/// Same wiring again, using TemperaturePanel as the legend.
		/// </summary>
		public DisplayApparentAirTMode()
		{
			OnHeatViewModeActivation += delegate
			{
				if (HeatDisplayModeService.Default.DisplayModeIsEnabled(ModeId))
				{
					DisplayGradientPanel();
				}
			};
			OnHeatViewModeDeactivation += delegate
			{
				HideGradientPanel();
			};
			OnActivation += delegate
			{
				if (IoC.Scene.HasDisplayModeEnabled(HeatModelViewMode.ModeId))
				{
					DisplayGradientPanel();
				}
			};
			OnDeactivation += delegate
			{
				HideGradientPanel();
			};
		}

		private void DisplayGradientPanel()
		{
			var panelContainer = IoC.Shell.PanelContainer;
			panelContainer.AddPanel(TemperaturePanel.Default);
			panelContainer.SetCurrentPanel(TemperaturePanel.Default.Id);
		}

		private void HideGradientPanel()
		{
			var panelContainer = IoC.Shell.PanelContainer;
			panelContainer.RemovePanel(TemperaturePanel.Default.Id);
		}
	}

	internal class DisplayFrostbiteRisksMode : HeatDisplayModeBase
	{
		public static readonly Guid ModeId = new Guid("8e1c54cd-c824-4058-8bba-a4a4c0c420d3");

		public static readonly Guid ExclusiveTokenId = new Guid("d50d7560-8065-4fe2-868c-eb0cebeaca6a");

		public override Guid Id => ModeId;

		public override Guid ExclusiveModeId => ExclusiveTokenId;

		public override string DiplayName
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Риски обморожения";
				}
				return "Risks of frostbite";
			}
		}

		public override string Description
		{
			get
			{
				if (!IoC.LanguageIsEnglish)
				{
					return "Отображение интегрального показателя условий охлаждения (обморожения) (ИПУОО) в выработках в виде цветной заливки.";
				}
				return "Paints airways in such colors that denote the corresponding index of frostbite.";
			}
		}

		/// <summary>
		/// Same wiring, but the show and hide helpers are static because they touch only shared
		/// panel instances.
		/// </summary>
		public DisplayFrostbiteRisksMode()
		{
			OnHeatViewModeActivation += delegate
			{
				if (HeatDisplayModeService.Default.DisplayModeIsEnabled(ModeId))
				{
					DisplayPanel();
				}
			};
			OnHeatViewModeDeactivation += delegate
			{
				HidePanel();
			};
			OnActivation += delegate
			{
				if (IoC.Scene.HasDisplayModeEnabled(HeatModelViewMode.ModeId))
				{
					DisplayPanel();
				}
			};
			OnDeactivation += delegate
			{
				HidePanel();
			};
		}

		private static void DisplayPanel()
		{
			var panelContainer = IoC.Shell.PanelContainer;
			panelContainer.AddPanel(HeatFrostbiteRisksPanel.Default);
			panelContainer.SetCurrentPanel(HeatFrostbiteRisksPanel.Default.Id);
		}

		private static void HidePanel()
		{
			var panelContainer = IoC.Shell.PanelContainer;
			panelContainer.RemovePanel(HeatFrostbiteRisksPanel.Default.Id);
		}
	}
}
