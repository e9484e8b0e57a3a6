/*
 * Supplies the fan panel's max-pressure caption: English when the language id equals
 * EnglishUILanguage.IdValue, Russian for any other language, and an empty string for any other
 * text id.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.OptimalControl
{
	internal class FanPropsText : IUITextModule
	{
		public static readonly Guid MaxPressureId = new Guid("FCB8DB13-3760-421D-8EBA-12F781AF1E14");
		
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return MaxPressureId;
			}
		}
		
		public string Text(Guid textId, Guid languageId)
		{
			bool isEnglish = languageId == EnglishUILanguage.IdValue;
			string result;
			if (textId == MaxPressureId)
			{
				if (isEnglish)
				{
					result = "Max pressure:";
					return result;
				}
				result = "Максимальный напор:";
				return result;
			}
			else
			{
				result = "";
			}
			return result;
		}
	}
}
