/*
 * Supplies the frostbite index label for the UI text registry. Every language other than English
 * gets the Russian text, and any unrecognised id gets an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	#region UI texts
	internal class RibFrostbitePropsText : IUITextModule
	{
		public static readonly Guid IndexId = new Guid("1054ec57-335e-40af-afaa-2bb9a2ad3e77");

		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return IndexId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			bool isRus = languageId != EnglishUILanguage.IdValue;
			if (textId == IndexId) return isRus ?
				"Интегральный показатель условий охлаждения (обморожения) (ИПУОО):" :
				"Frostbite index:";
			return "";
		}
	}
	#endregion
}
