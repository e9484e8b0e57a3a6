/*
 * A ribbon group box offered as an extra UI element with ElementName "RibItemContextual", Location
 * "After" and itself as UI, each instance bound to its own new AirSurveyRibbonVM.
 */
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	/// <summary>
	/// Группа съемки на контекстной вкладке оборудования выработки.
	/// </summary>
	internal partial class RibItemContextualTab : Fluent.RibbonGroupBox, IExtraUIElement
	{
		public RibItemContextualTab()
		{
			InitializeComponent();
			DataContext = new AirSurveyRibbonVM();
		}

		public string ElementName => "RibItemContextual";

		public string Location => "After";

		public double OrderIndex => 1;

		public FrameworkElement UI => this;
	}
}
