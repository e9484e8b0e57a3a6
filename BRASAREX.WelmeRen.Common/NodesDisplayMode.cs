/*
 * Abstract base that fixes the category metadata for node display modes: a constant category id, a
 * Russian or English name chosen by the language flag, index 1.2, no large icon, and a small icon
 * loaded from a pack URI on each read.
 */
namespace BRASAREX.WelmeRen.Common
{
	using System;
	using System.Windows.Media;

	public abstract class NodesDisplayMode : CommonDisplayMode
	{
		public override Guid CategoryId
		{
			get {
				return new Guid("9bc873a2-34a1-486e-9089-1940c736f0af");
			}
		}

		public override string CategoryName
		{
			get {
				if (!IoC.LanguageIsEnglish)
					return "Объекты";
				return "Objects";
			}
		}

		public override double CategoryIndex
		{
			get {
				return 1.2;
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
				return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/display_nodes_new_16.xaml");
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
