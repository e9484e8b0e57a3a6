/*
 * A Fluent ribbon group box that creates its own view model as data context and reports fixed
 * name, location and order values through IExtraUIElement, returning itself as the UI.
 */
namespace BRASAREX.AirflowCalculation
{
	using System.Windows;
	using BRASAREX.WelmeRen.Common;

	partial class RibContextualTab : Fluent.RibbonGroupBox, IExtraUIElement
	{
		public RibContextualTab()
		{
			InitializeComponent();
			DataContext = new RibContextualTabVM();
		}

		public string ElementName
		{
			get { return "RibContextual"; }
		}

		public string Location
		{
			get { return "After"; }
		}

		public double OrderIndex
		{
			get { return 3; }
		}

		public FrameworkElement UI
		{
			get { return this; }
		}
	}
}
