/*
 * Hosts the engine exhaust view as a left-hand shell panel that is offered only in edit mode and
 * is visible from construction. Each instance creates its own view model in the constructor and
 * uses it as its data context.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Interaction logic for EngineExhaustPanel.xaml
	/// </summary>
	partial class EngineExhaustPanel : UserControl, IShellPanel
	{
		#region IShellPanel implementation
		public static readonly Guid IdValue = new Guid("f807ec05-367e-4521-b98b-92f4e7a48fed");

		static private EngineExhaustPanel _default = null;
		/// <summary>
		/// Builds one instance on the first read and returns that same instance on later reads. The
		/// public constructor can still create separate panels, each with its own view model.
		/// </summary>
		static public EngineExhaustPanel Default
		{
			get
			{
				if (_default is null)
				{
					_default = new EngineExhaustPanel();
				}
				return _default;
			}
		}

		public EngineExhaustPanel()
		{
			InitializeComponent();
			PanelIsVisible = true;
			// Creating the view model immediately fills the engine list and subscribes it to scene
			// events.
			this.DataContext = new EngineExhaustPanelVM();
		}

		public Guid Id => IdValue;
		public string ContainerName => "LeftPanel";

		public string ShortHeader
		{
			get
			{
				if (!IoC.LanguageIsEnglish) return "Выхлопы ДВС";
				else return "Engines Exhaust";
			}
		}

		public double OrderIndex => 25;
		public FrameworkElement UI => this;

		public bool PanelIsVisible { get; set; }
		public bool IsForEditModeOnly => true;

		/// <summary>
		/// The lifecycle hooks do nothing; all setup happens in the constructor.
		/// </summary>
		public void Initialize()
		{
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
