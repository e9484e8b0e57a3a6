/*
 * Supplies the rename dialog's title and its name label, which RenameForm reads through
 * IoC.Language. English is used for the English UI language and Russian for any other language.
 * Unknown ids give an empty string.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	/// Captions of the rename dialog.
	/// </summary>
	public class RenameFormTextModule : IUITextModule
	{
		public static readonly Guid TitleId = new Guid("3c0f6a52-8d1e-4b7a-9f35-2a6e4c1d7b90");
		public static readonly Guid NameId = new Guid("8e2b7d14-5a9c-4f63-b0d8-71c3e5a2f946");

		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return TitleId;
				yield return NameId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			var isEnglish = languageId == EnglishUILanguage.IdValue;

			if (textId == TitleId)
			{
				return isEnglish ? "Rename" : "Переименование";
			}
			if (textId == NameId)
			{
				return isEnglish ? "Name:" : "Имя:";
			}

			return "";
		}
	}
}
