/*
 * Defines a display mode that fills the inside of airways with the color of their mine section. It
 * is a descriptor only: localized name and description, the ribs subcategory and two fixed
 * identifiers.
 */
using System;
using System.ComponentModel;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Окраска внутренности выработок в цвет того участка рудника, к которому они относятся.
	/// </summary>
	internal class DisplayMineSectionColorOnRibsMode : AirwaysDisplayMode
	{
		public override Guid Id { get { return ModeId; } }
		public override string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish)
				{
					return @"Mine section's color inside";
				}
				else
				{
					return @"Цвет участка рудника внутри";
				}
			}
		}
		public override string Description
		{
			get
			{
				if (IoC.LanguageIsEnglish)
				{
					return @"Paints airways in the colors of their mine sections.";
				}
				else
				{
					return @"Внутренняя закраска выработок в цвет того участка рудника, к которому они относятся.";
				}
			}
		}
		public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibsId); } }
		/// <summary>
		/// This token has the same value as the one in DisplaySubnetColorOnRibsMode, so both
		/// interior-fill modes report one shared token.
		/// </summary>
		public override Guid ExclusiveTokenId { get { return ModeExclusiveTokenId; } }
		public override bool IsForIndicator { get { return false; } }

		/// <summary>
		/// ModeId is the value other code passes to the scene to refer to this mode.
		/// </summary>
		public static readonly Guid ModeId = new Guid("d8b12848-4fce-48a0-a23b-4ecfd658cc05");
		public static readonly Guid ModeExclusiveTokenId = new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");
	}
}
