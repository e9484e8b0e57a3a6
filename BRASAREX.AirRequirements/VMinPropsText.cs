/*
 * Supplies the panel's three label texts by id. Text returns English when the language id is the
 * English UI language, and Russian for any other language id. TextIds lists exactly the ids that
 * Text recognizes.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class VMinPropsText : IUITextModule
	{
		public static readonly Guid PerimeterId = new Guid("37dd266e-293a-4090-8a75-a4ab93c015df");
		public static readonly Guid CrossSectionTypeId = new Guid("edbc5846-875c-4d63-89e3-bd5da15e5661");
		public static readonly Guid CrossSectionId = new Guid("ec843a03-f839-4029-8a05-aa9f290e4838");

		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return PerimeterId;
				yield return CrossSectionTypeId;
				yield return CrossSectionId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			var isEnglish = languageId == EnglishUILanguage.IdValue;

			if (textId == PerimeterId)
				return isEnglish ? "Perimeter:" : "Периметр:";

			if (textId == CrossSectionTypeId)
				return isEnglish ? "Section type:" : "Тип сечения:";

			if (textId == CrossSectionId)
				return isEnglish ? "Cross-section:" : "Сечение:";

			// Ids not listed in TextIds yield an empty string rather than an exception.
			return "";
		}
	}
}
