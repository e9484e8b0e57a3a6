/*
 * Abstract base that fixes the category metadata for airway display modes: a constant category id,
 * a Russian or English name chosen by the language flag, index 1.0, no large icon, and a small
 * icon loaded from a pack URI on each read.
 */
namespace BRASAREX.WelmeRen.Common
{
	using System;
	using System.Windows.Media;

	public abstract class AirwaysDisplayMode : CommonDisplayMode
	{
		public override Guid CategoryId
		{
			get {
				return new Guid("d2b60820-f61d-462a-b454-417f37ff72dc");
			}
		}

		public override string CategoryName
		{
			get {
				if (!IoC.LanguageIsEnglish)
					return "Выработки";
				return "Airways";
			}
		}

		public override double CategoryIndex
		{
			get {
				return 1.0;
			}
		}

		public override ImageSource LargeCategoryIcon
		{
			get {
				return null;
			}
		}

		public override ImageSource SmallCategoryIcon
		{
			get {
				return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/display_airways_new_16.xaml");
			}
		}

		public override string CategorySizeDefinition
		{
			get {
				return "Middle, Middle, Small";
			}
		}
	}
}
