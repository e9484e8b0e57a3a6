/*
 * Shows a left-side shell panel with a colour legend of frostbite risks taken from
 * HeatPhysicsHelper.FrostbiteRisks. The constructor fills the legend through Initialize, and
 * Default lazily creates one shared instance on first read.
 */
using System;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal partial class FrostbiteRisksPanel : IShellPanel
	{
		#region Members

		private static FrostbiteRisksPanel _default;

		public readonly Guid IdValue = new Guid("70b4d145-aa72-4699-8880-d4d396e4cf05");

		#endregion

		#region Constructor

		/// <summary>
		/// The legend is filled once at creation. It does not depend on a current heat model.
		/// </summary>
		public FrostbiteRisksPanel()
		{
			InitializeComponent();
			PanelIsVisible = true;
			Initialize();
		}

		/// <summary>
		/// The first read creates the panel, which also fills its legend; later reads return that
		/// same instance.
		/// </summary>
		public static FrostbiteRisksPanel Default => _default ?? (_default = new FrostbiteRisksPanel());

		#endregion

		#region Implementation of IShellPanel

		public Guid Id => IdValue;

		public string ContainerName => "LeftPanel";

		public string ShortHeader => IoC.LanguageIsEnglish ? "Risks of frostbite" : "Риски обморожения";

		public double OrderIndex => 20;

		public FrameworkElement UI => this;

		public bool PanelIsVisible { get; set; }

		public bool IsForEditModeOnly => false;

		public void Initialize()
		{
			// No heat model is read here, so the legend can be drawn before any model exists.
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
