/*
 * Abstract base for emergency plan display modes: a fixed category id, the category name from the
 * language module, and index 2.0 against the 1.0 to 1.2 of the sibling categories. Both large and
 * small icons load from pack URIs on each property read.
 */
namespace BRASAREX.WelmeRen.Common
{
	using System;
	using System.Windows.Media;

	public abstract class ErPlanDisplayMode : CommonDisplayMode
	{
		public override System.Guid CategoryId {
			get {
				return new Guid("0c1fd18c-1f66-429c-96ae-8ab34759e3e7");
			}
		}

		public override string CategoryName {
			get {
				return IoC.Language.Text(CommonUITextModule.EmergencyPlanId);
			}
		}

		public override double CategoryIndex {
			get {
				return 2.0;
			}
		}

		public override ImageSource LargeCategoryIcon
		{
			get {
				return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/emergency_response_plan_32.xaml");
			}
		}

		public override ImageSource SmallCategoryIcon
		{
			get {
				return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/emergency_response_plan_16.xaml");
			}
		}
	}
}
