/*
 * Concrete display mode in the equipment category for fire protection objects. It is enabled by
 * default and marked for indicators. Its id and exclusive token are static fields, so other code
 * can refer to them without an instance. The name and description follow the language flag, and
 * the subcategory name comes from the language module.
 */
namespace BRASAREX.WelmeRen.Common
{
	using System;

	public class DisplayCoalFireProtectionMode : RibItemsDisplayMode
	{
		public static readonly System.Guid ModeId = new System.Guid("e2d31ed7-d640-4a5f-afea-f7909c2429b6");

		public static readonly System.Guid ModeExclusiveTokenId = new System.Guid("7bbdbb91-971f-4cbe-adfe-c2984c1f2555");

		public override bool IsEnabledByDefault {
			get {
				return true;
			}
		}

		public override System.Guid Id {
			get {
				return ModeId;
			}
		}

		public override string DisplayName {
			get {
				if (!IoC.LanguageIsEnglish)
					return "Противопожарная защита";
				return "Fire protection";
			}
		}

		public override string Description {
			get {
				if (!IoC.LanguageIsEnglish)
					return "Включение или отключение отображения всех объектов на выработках из категории 'Противопожарная защита'.";
				return "Displays fire protection on the schema.";
			}
		}

		public override string SubCategoryName {
			get {
				return IoC.Language.Text(CommonUITextModule.CoalFireProtectionId);
			}
		}

		public override System.Guid ExclusiveTokenId {
			get {
				return ModeExclusiveTokenId;
			}
		}

		public override bool IsForIndicator {
			get {
				return true;
			}
		}
	}
}
