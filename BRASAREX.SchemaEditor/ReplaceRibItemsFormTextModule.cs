/*
 * Supplies the captions for the type-replacement form. TextIds lists the three text keys, and Text
 * maps a key plus a language id to a string: English when the language matches EnglishUILanguage,
 * Russian for any other language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	internal class ReplaceRibItemsFormTextModule : IUITextModule
	{
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return TitleId;
				yield return SourceTypeId;
				yield return ResultTypeId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			var english = languageId == EnglishUILanguage.IdValue;

			if (textId == TitleId) return english ? "Type Changing" : "Изменение типа";
			if (textId == SourceTypeId) return english ? "Source type:" : "Исходный тип:";
			if (textId == ResultTypeId) return english ? "Result type:" : "Новый тип:";

			// An id that is not one of the three keys gets an empty string, not an error.
			return "";
		}

		public static readonly Guid TitleId = new Guid("9ebe913a-ce4d-4b39-8750-8d1e81dc471f");
		public static readonly Guid SourceTypeId = new Guid("0992d387-2d9c-4cbf-a546-019e6c40953e");
		public static readonly Guid ResultTypeId = new Guid("eb65f706-f28f-45a6-9568-53bf0a76230e");
	}
}
