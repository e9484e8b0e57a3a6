/*
 * Defines the scene display mode that switches image nodes on and off. VisualImage reports ModeId
 * as its DisplayModeId, and VisualImage.IsVisible asks the scene whether this mode is enabled. The
 * mode starts enabled, shows English or Russian text depending on the host language, and is filed
 * under the nodes subcategory.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Image
{
	internal class DisplayImageMode : NodesDisplayMode
	{
		public static readonly Guid ModeId = new Guid("21555a72-5037-4a58-a25f-343415a5216e");
		/// <summary>
		/// Shared token used by the host to group modes that exclude one another.
		/// </summary>
		public static readonly Guid ModeExclusiveTokenId = new Guid("D5CAB48C-2837-4621-9D63-96A0C4F13D23");

		public override bool IsEnabledByDefault
		{
			// Being on by default means images are drawn until the user turns this mode off.
			get { return true; }
		}

		public override Guid Id
		{
			get { return ModeId; }
		}

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Images" : "Изображения"; }
		}

		public override string Description
		{
			get { return IoC.LanguageIsEnglish ? "Displays all images." : "Включение или отключение отображения изображений."; }
		}

		public override string SubCategoryName
		{
			get { return IoC.Language.Text(CommonUITextModule.NodesId); }
		}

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
