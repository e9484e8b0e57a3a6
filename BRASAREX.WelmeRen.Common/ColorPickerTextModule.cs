/*
 * Supplies the two color-picker headings in English or Russian, keyed by fixed Guids that TextIds
 * lists.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
	public class ColorPickerTextModule : IUITextModule
	{
		public static readonly Guid ExtendedColorsId = new Guid("bd6593aa-bbde-4269-84b4-c4a6d21bbdff");
		public static readonly Guid StandardColorsId = new Guid("71cc9ba1-e194-4e2b-a6e0-595ad1f6ec0e");

		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return ExtendedColorsId;
				yield return StandardColorsId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			// Any language other than English gets the Russian text.
			var isEnglish = languageId == EnglishUILanguage.IdValue;

			if (textId == ExtendedColorsId)
			{
				return isEnglish ? "Extended colors" : "Дополнительные цвета";
			}
			if (textId == StandardColorsId)
			{
				return isEnglish ? "Standard colors" : "Стандартные цвета";
			}

			// Ids this module does not know yield an empty string.
			return "";
		}
	}
}
