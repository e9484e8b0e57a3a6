/*
 * Supplies bilingual captions for the air-calculation options, keyed by fixed Guid ids. TextIds
 * lists the five ids this module answers for. Text returns the English caption when the language
 * id equals the English UI language id, and the Russian caption for any other language.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirRequirements
{
	class AirOptionsText : IUITextModule
	{
		#region Text ids
		static public readonly Guid AirCalculationMethodId = new Guid("c2a032d0-d6f2-45d2-8bf4-abe93672d71b");
		static public readonly Guid FanCalculationMethodId = new Guid("77d73c39-96cc-4084-9d1b-da8e95a92c87");
		static public readonly Guid ByDutyPointId = new Guid("55e61abd-ce2a-4816-a546-8f98d350cf67");
		static public readonly Guid ByRequiredQId = new Guid("014cb87b-3a7c-414f-97ee-11114274caf7");
		static public readonly Guid HierarchyRuleId = new Guid("69d12f32-db24-4c74-81a7-6fc8f4e85a34");
		#endregion



		#region IUITextModule implementation
		/// <summary>
		/// Lists exactly the ids that Text recognises, so a new caption needs an entry here and a
		/// matching check in Text.
		/// </summary>
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return AirCalculationMethodId;
				yield return FanCalculationMethodId;
				yield return ByDutyPointId;
				yield return ByRequiredQId;
				yield return HierarchyRuleId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			// Russian is the fallback for every language id that is not English.
			bool english = languageId == EnglishUILanguage.IdValue;
			if (textId == AirCalculationMethodId) return !english ? "Методика расчета" : "Air Calculation Method";
			if (textId == FanCalculationMethodId) return !english ? "Расчет количества воздуха на вентиляторах местного проветривания:" : "Auxiliary fan air calculation method:";
			if (textId == ByDutyPointId) return !english ? "С учетом рабочих точек" : "Considering duty points";
			if (textId == ByRequiredQId) return !english ? "Без учета рабочих точек" : "Not considering duty points";
			if (textId == HierarchyRuleId) return !english ? "Учитывать правила выбора типа участка" : "Consider the rules for selecting the type of area";
			// An id outside TextIds yields an empty string rather than null.
			return "";
		}
		#endregion
	}
}
