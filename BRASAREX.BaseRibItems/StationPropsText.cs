/*
 * Supplies the single UI text used by the station colour section, with an English and a Russian
 * form. Any language id other than the English one receives the Russian text.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.BaseRibItems
{
	internal class StationPropsText : IUITextModule
	{
		public static readonly Guid ColorId = new Guid("7359d693-4847-4a87-9c08-2f16b5e27fb4");

		#region IUITextModule Members

		public System.Collections.Generic.IEnumerable<Guid> TextIds
		{
			get
			{
				yield return ColorId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			bool isEnglish = languageId == EnglishUILanguage.IdValue;

			if (textId == ColorId)
			{
				return isEnglish ? "Color:" : "Цвет:";
			}
			// An unknown text id yields an empty string rather than an error.
			return string.Empty;
		}
		#endregion
	}
}
