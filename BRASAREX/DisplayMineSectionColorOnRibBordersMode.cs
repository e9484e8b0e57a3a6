/*
 * Defines a display mode that paints airway borders in the colors of the mine sections they belong
 * to. It has no behaviour of its own beyond identifying itself. It exposes localized names, the
 * ribs subcategory and two fixed identifiers.
 */
using System;
using System.ComponentModel;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Закраска границ выработок в цвет тех участков рудника, к которым они относятся.
	/// </summary>
	internal class DisplayMineSectionColorOnRibBordersMode : AirwaysDisplayMode
	{
		public override Guid Id { get { return ModeId; } }
		public override string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish)
				{
					return @"Mine section's color on borders";
				}
				else
				{
					return @"Цвет участка рудника на границах";
				}
			}
		}
		public override string Description
		{
			get
			{
				if (IoC.LanguageIsEnglish)
				{
					return @"Paints airway borders in the colors of their mine sections.";
				}
				else
				{
					return @"Закраска границ выработок в цвет тех участков рудника, к которым они относятся.";
				}
			}
		}
		public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibsId); } }
		/// <summary>
		/// This token has the same value as the one in DisplaySubnetColorOnRibBordersMode, so both
		/// border-coloring modes report one shared token.
		/// </summary>
		public override Guid ExclusiveTokenId { get { return ModeExclusiveTokenId; } }
		public override bool IsForIndicator { get { return false; } }

		/// <summary>
		/// ModeId is the key the scene uses to enable or disable this mode.
		/// </summary>
		public static readonly Guid ModeId = new Guid("6755cccb-1330-471d-bbe7-d8f240a04ca2");
		public static readonly Guid ModeExclusiveTokenId = new Guid("77e868c6-14eb-4938-a917-0a5b33554c5a");
	}
}
