/*
 * Concrete display mode in the airways category for showing airway indicators without reference
 * lines. Its id and exclusive token are static fields, the subcategory text comes from the
 * language module's ribs id, and IsForIndicator is false. IsEnabledByDefault is not overridden, so
 * it keeps the base value.
 */
namespace BRASAREX.WelmeRen.Common
{
	using System;

	public class DisplayIndicatorsInAutoLocationsMode : AirwaysDisplayMode
	{
		public static readonly System.Guid ModeId = new System.Guid("79ba8180-3c37-4f10-9402-cf4cc671c379");

		public static readonly System.Guid ModeExclusiveTokenId = new System.Guid("020c69a4-9830-4864-8b2d-5071c6f39bd0");

		public override System.Guid Id {
			get {
				return ModeId;
			}
		}

		public override string DisplayName {
			get {
				if (!IoC.LanguageIsEnglish)
					return "Индикаторы без выносок";
				return "Indicators without ref lines";
			}
		}

		public override string Description {
			get {
				if (!IoC.LanguageIsEnglish)
					return "Отображение индикаторов выработок без выносок.";
				return "Displays airways' indicators without reference lines.";
			}
		}

		public override string SubCategoryName {
			get {
				return IoC.Language.Text(CommonUITextModule.RibsId);
			}
		}

		public override System.Guid ExclusiveTokenId {
			get {
				return ModeExclusiveTokenId;
			}
		}

		public override bool IsForIndicator {
			get {
				return false;
			}
		}
	}
}
