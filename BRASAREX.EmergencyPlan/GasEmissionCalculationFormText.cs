/*
 * Supplies the four strings of the gas emission calculation window in English or Russian, keyed by
 * fixed Guids; TextIds lists exactly these four.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.EmergencyPlan
{
	internal class GasEmissionCalculationFormText : IUITextModule
	{
		public IEnumerable<Guid> TextIds
		{
			get
			{
				// The order of the yields is only the enumeration order; Text checks each id on
				// its own.
				yield return GasEmissionCalculationFormText.GasDistributionId;
				yield return GasEmissionCalculationFormText.CalculationFailedId;
				yield return GasEmissionCalculationFormText.ElapsedTimeId;
				yield return GasEmissionCalculationFormText.GasEmissionsCountId;
				yield break;
			}
		}
		
		public string Text(Guid textId, Guid languageId)
		{
			// Any language id other than English selects Russian.
			bool isEnglish = languageId == EnglishUILanguage.IdValue;
			if (textId == GasEmissionCalculationFormText.GasDistributionId)
			{
				return (!isEnglish) ? "Распределение газа" : "Gas distribution";
			}
			
			if (textId == GasEmissionCalculationFormText.CalculationFailedId)
			{
				return (!isEnglish) ? "Не удалось выполнить расчет" : "Calculation failed";
			}
			
			if (textId == GasEmissionCalculationFormText.ElapsedTimeId)
			{
				return (!isEnglish) ? "Затрачено:" : "Elapsed time:";
			}
			
			// An id not among the four returns an empty string.
			if (!(textId == GasEmissionCalculationFormText.GasEmissionsCountId))
			{
				return "";
			}
			// Labels the count that the form's status loop writes from the task's
			// GasEmissionsCount.
			return (!isEnglish) ? "Источников:" : "Gas emissions:";
		}
		
		public static readonly Guid GasDistributionId = new Guid("0d934337-f709-4c42-a7b7-959fbd05cd7e");
		
		public static readonly Guid CalculationFailedId = new Guid("245465dc-c067-489f-ae1b-6541dee22015");
		
		public static readonly Guid ElapsedTimeId = new Guid("6145dae9-83b1-41d5-b15f-eee7d64b7281");
		
		public static readonly Guid GasEmissionsCountId = new Guid("d815a3f1-41c1-46e8-be09-4508ecaeab51");
	}
}
