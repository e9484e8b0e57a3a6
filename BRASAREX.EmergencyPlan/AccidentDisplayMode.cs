/*
 * Supplies the shared category data for the accident display modes that derive from this abstract
 * base: category id, a localized category name, sort index 4.5, and large and small icons.
 * Subclasses only add their own mode identity and text.
 */
using System;
using System.Windows.Media;

using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	internal abstract class AccidentDisplayMode : VentilationGroupDisplayMode
	{
		public override Guid CategoryId => new Guid("a32aca21-67e5-4990-8dec-9acb666adb91");

		public override string CategoryName
		{
			get
			{
				// Any setting other than English returns the Russian label.
				if (!IoC.LanguageIsEnglish)
					return "Аварии";
				else
					return "Accidents";
			}
		}

		public override double CategoryIndex => 4.5;

		public override ImageSource LargeCategoryIcon => UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/model_data_accident32.xaml");

		public override ImageSource SmallCategoryIcon => UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/model_data_accident16.xaml");
	}
}
