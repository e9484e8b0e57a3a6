/*
 * Defines a display mode that shows the directions of airways. Besides its localized name,
 * subcategory and identifiers, it offers one default two-key keyboard shortcut for the mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
	/// <summary>
	/// Режим для отображения направлений выработок.
	/// </summary>
	internal class DisplayRibDirectionsMode : AirwaysDisplayMode
	{
		public override Guid Id { get { return ModeId; } }
		public override string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish)
				{
					return @"Directions";
				}
				else
				{
					return @"Направления";
				}
			}
		}
		public override string Description
		{
			get
			{
				if (IoC.LanguageIsEnglish)
				{
					return @"Displays the airway directions.";
				}
				else
				{
					return @"Подсветка направлений выработок.";
				}
			}
		}
		public override string SubCategoryName { get { return IoC.Language.Text(CommonUITextModule.RibsId); } }
		public override Guid ExclusiveTokenId { get { return ModeExclusiveTokenId; } }
		public override bool IsForIndicator { get { return false; } }

		/// <summary>
		/// Yields exactly one shortcut: D followed by R. The shortcut is bound through
		/// ShellCommandId = ModeId, so the shell links the key sequence to this mode's identifier.
		/// </summary>
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield return new KeyboardShortcut
			{
				ShellCommandId = ModeId,
				FirstKey = Key.D,
				SecondKey = Key.R
			};
		}

		/// <summary>
		/// ModeId serves both as this mode's identity and as the shell command id of the shortcut
		/// above.
		/// </summary>
		public static readonly Guid ModeId = new Guid("aa49912e-32b1-48c7-b979-acc0385583b0");
		public static readonly Guid ModeExclusiveTokenId = new Guid("a63cbdc6-1944-4b1c-8ca9-66a0b6ffa3d6");
	}
}
