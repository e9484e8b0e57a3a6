/*
 * Left-panel legend that lists the frostbite risk categories from
 * HeatPhysicsHelper.FrostbiteRisks. It fills the legend only when a heat model is current.
 */
using System;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal partial class HeatFrostbiteRisksPanel : IShellPanel
	{
		#region Members

		private static HeatFrostbiteRisksPanel _default;

		public readonly Guid IdValue = new Guid("26accff7-e1e0-4154-a785-23eb66a2c572");

		#endregion

		#region Constructor

		public HeatFrostbiteRisksPanel()
		{
			InitializeComponent();
			PanelIsVisible = true;
			// If no model is current when the panel is built, the legend stays empty until the
			// shell calls Initialize again. This panel has no unit-changed subscription.
			Initialize();
		}

		public static HeatFrostbiteRisksPanel Default => _default ?? (_default = new HeatFrostbiteRisksPanel());

		#endregion

		#region Implementation of IShellPanel

		public Guid Id => IdValue;

		public string ContainerName => "LeftPanel";

		public string ShortHeader => IoC.LanguageIsEnglish ? "Risks of frostbite (heat)" : "Риски обморожения (теплофизика)";

		public double OrderIndex => 20;

		public FrameworkElement UI => this;

		public bool PanelIsVisible { get; set; }

		public bool IsForEditModeOnly => false;

		public void Initialize()
		{
			if (HeatModelResults.CurrentHeatModel == null)
			{
				return;
			}

			// The legend is rebuilt from the static risk list, not from the current model's
			// values.
			_colorLegendControl.Refresh(HeatPhysicsHelper.FrostbiteRisks);
		}

		public void Activate()
		{
		}

		public void Deactivate()
		{
		}
		#endregion
	}
}
