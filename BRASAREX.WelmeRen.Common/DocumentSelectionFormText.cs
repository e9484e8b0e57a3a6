/*
 * Supplies the title and import-tooltip strings for the document selection form, looked up by
 * fixed Guid ids listed in TextIds.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
	public class DocumentSelectionFormText : IUITextModule
	{
		public static readonly Guid TitleId = new Guid("6784aae7-00be-4098-b02a-8abde0cea661");
		public static readonly Guid ImportTooltipId = new Guid("96d13e54-f1b6-48af-b3f9-0f1c68ec3ed8");

		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return TitleId;
				yield return ImportTooltipId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			// Any language other than English falls back to Russian; unknown ids yield an empty
			// string.
			var isRussian = languageId != EnglishUILanguage.IdValue;

			if (textId == TitleId)
				return isRussian ? "Выберите документ" : "Document Selection";
			if (textId == ImportTooltipId)
				return isRussian ? "Импортировать новый документ" : "Import a new document";

			return "";
		}
	}
}
