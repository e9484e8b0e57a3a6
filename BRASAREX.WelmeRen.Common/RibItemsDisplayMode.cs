/*
 * Abstract base that fixes the category metadata for equipment display modes: a constant category
 * id, a Russian or English name chosen by the language flag, index 1.1, no large icon, and a small
 * icon loaded from a pack URI on each read.
 */
namespace BRASAREX.WelmeRen.Common
{
	using System;
	using System.Windows.Media;

	public abstract class RibItemsDisplayMode : CommonDisplayMode
	{
		public override Guid CategoryId {
			get {
				return new Guid("7cd09707-b763-4c9c-9a49-667c5da9f6e8");
			}
		}

		public override string CategoryName {
			get {
				if (!IoC.LanguageIsEnglish)
					return "Объекты на выработках";
				return "Equipment";
			}
		}

		public override double CategoryIndex {
			get {
				return 1.1;
			}
		}

		public override ImageSource LargeCategoryIcon {
			get {
				return null;
			}
		}

		public override ImageSource SmallCategoryIcon {
			get {
				return UIHelpers.LoadDrawing("pack://application:,,,/BRASAREX;component/Images/display_rib_items_new_16.xaml");
			}
		}

		public override string CategorySizeDefinition {
			get {
				return "Middle, Middle, Small";
			}
		}
	}
}
