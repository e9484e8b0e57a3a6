/*
 * Ribbon group box placed after the element named Air at order 1, with a new AirSurveyRibbonVM as
 * the data context of each instance.
 */
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	/// <summary>
	/// Группа команд съемки на вкладке «Воздух».
	/// </summary>
	internal partial class AirSurveyRibbon : Fluent.RibbonGroupBox, IExtraUIElement
	{
		public AirSurveyRibbon()
		{
			InitializeComponent();
			DataContext = new AirSurveyRibbonVM();
		}

		public string ElementName => "Air";

		public string Location => "After";

		public double OrderIndex => 1;

		public FrameworkElement UI => this;
	}
}
