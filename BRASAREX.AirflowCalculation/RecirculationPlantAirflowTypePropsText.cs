/*
 * Supplies the English and Russian labels for the airflow type panel. TextIds lists the three ids
 * this module answers for, and Text resolves one of them for a language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	internal class RecirculationPlantAirflowTypePropsText : IUITextModule
	{
		public static readonly Guid AirflowTypeId = new Guid("1f94e1b7-a203-4983-ace2-76af8498100b");
		public static readonly Guid AutoDetectedId = new Guid("2970213a-aed0-4742-b316-31ded6df4248");
		public static readonly Guid AlwaysFreshId = new Guid("9fc3debe-9ed8-4c57-87fb-3f5a3ebe71cd");

		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return AirflowTypeId;
				yield return AutoDetectedId;
				yield return AlwaysFreshId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			// Any language id other than English gets the Russian text.
			var isEnglish = languageId == EnglishUILanguage.IdValue;

			if (textId == AirflowTypeId)
				return isEnglish ? "Type:" : "Тип:";

			if (textId == AutoDetectedId)
				return isEnglish ? "Auto-detected" : "По умолчанию";

			if (textId == AlwaysFreshId)
				return isEnglish ? "Always fresh" : "Всегда свежая";

			// Ids not listed in TextIds resolve to an empty string.
			return "";
		}
	}
}
