/*
 * Gives the English or Russian captions for the name and number fields of the rib end node panel,
 * looked up by fixed ids. Any non-English language gets Russian, and an unknown id gets an empty
 * string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	public class RibEndNodeGeneralPropsText : IUITextModule
	{
		public static readonly Guid RibEndNodeNameId = new Guid("d7238fa8-e63d-44e6-9fdc-df5dfc1ebf64");
		public static readonly Guid RibEndNodeNumberId = new Guid("0b120380-fb64-445a-a598-0cfe56e11e0d");

		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return RibEndNodeNameId;
				yield return RibEndNodeNumberId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			bool isRussian = languageId != EnglishUILanguage.IdValue;

			if (textId == RibEndNodeNameId)
			{
				return isRussian ? "Название:" : "Name:";
			}
			else if (textId == RibEndNodeNumberId)
			{
				return isRussian ? "Номер:" : "Number:";
			}

			return "";
		}
	}
}
