/*
 * Supplies English and Russian captions for two display-settings text IDs, which TextIds lists for
 * the language service. An unknown text ID yields an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;
namespace BRASAREX
{
	internal sealed class DisplayOptionsFormTextModule : IUITextModule
	{
		public static readonly Guid DisplaySettingsId = new Guid("16CF5265-1CB9-4F84-80B2-B141A17D2BF1");
		public static readonly Guid UseProjectionSettingsId = new Guid("041E0FCD-D693-41AB-AFF6-C9FDE5650A20");
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return DisplaySettingsId;
				yield return UseProjectionSettingsId;
			}
		}
		public string Text(Guid textId, Guid languageId)
		{
			// Only an exact match with the English language ID selects English; every other
			// language ID gets the Russian text.
			bool isEnglish = languageId == EnglishUILanguage.IdValue;
			if (textId == DisplaySettingsId)
			{
				if (!isEnglish)
				{
					return "Настройки отображения";
				}
				return "Display settings";
			}
			if (textId == UseProjectionSettingsId)
			{
				if (!isEnglish)
				{
					return "Учитывать проекцию при смене настроек отображения";
				}
				return "Use projection when changing the display settings";
			}
			return "";
		}
	}
}
