/*
 * Defines the polygon display mode by overriding NodesDisplayMode members with fixed values: two
 * Guids, texts picked by IoC.LanguageIsEnglish, a subcategory name from the language service,
 * enabled by default and not for the indicator.
 */
using System;
using System.ComponentModel;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Polygon
{
	/// <summary>
	/// Режим размещения полигонов.
	/// </summary>
	internal class PolygonDisplayMode : NodesDisplayMode
	{
		public static readonly Guid IdValue = new Guid("e91b07b4-8404-46aa-90ba-4f3d15d2d04f");
		public static readonly Guid ModeExclusiveTokenId = new Guid("0208c677-5664-49cc-a5ed-32e0d69dd2f9");


		public override bool IsEnabledByDefault
		{
			get { return true; }
		}

		public override Guid Id
		{
			get { return IdValue; }
		}

		public override string DisplayName
		{
			// The text is chosen on every read, so a language switch shows at the next read.
			get { return IoC.LanguageIsEnglish ? "Polygons" : "Полигоны"; }
		}

		public override string Description
		{
			get { return IoC.LanguageIsEnglish ? "Displays all polygons." : "Включение или отключение отображения полигонов."; }
		}

		public override string SubCategoryName
		{
			get { return IoC.Language.Text(CommonUITextModule.NodesId); }
		}

		/// <summary>
		/// Returns its own fixed Guid, separate from Id.
		/// </summary>
		public override Guid ExclusiveTokenId
		{
			get { return ModeExclusiveTokenId; }
		}

		public override bool IsForIndicator
		{
			get { return false; }
		}
	}
}
