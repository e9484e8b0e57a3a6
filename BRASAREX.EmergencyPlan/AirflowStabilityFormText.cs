/*
 * Supplies the three strings of the fire airflow stability window in English or Russian, keyed by
 * fixed Guids; TextIds lists the ids that Text answers.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.EmergencyPlan
{
	internal class AirflowStabilityFormText : IUITextModule
	{
		public IEnumerable<Guid> TextIds
		{
			get
			{
				// The order of the yields is only the enumeration order; Text checks each id on
				// its own.
				yield return AirflowStabilityFormText.FireStabilityId;
				yield return AirflowStabilityFormText.CalculationFailedId;
				yield return AirflowStabilityFormText.ElapsedTimeId;
				yield break;
			}
		}
		
		public string Text(Guid textId, Guid languageId)
		{
			// Any language other than English gets the Russian text.
			bool isEnglish = languageId == EnglishUILanguage.IdValue;
			if (textId == AirflowStabilityFormText.FireStabilityId)
			{
				return (!isEnglish) ? "Устойчивость при пожаре" : "Fire airflow stability";
			}
			
			if (textId == AirflowStabilityFormText.CalculationFailedId)
			{
				return (!isEnglish) ? "Не удалось выполнить расчет" : "Calculation failed";
			}
			
			// An id this module does not list yields an empty string rather than an error.
			if (!(textId == AirflowStabilityFormText.ElapsedTimeId))
			{
				return "";
			}
			return (!isEnglish) ? "Затрачено:" : "Elapsed time:";
		}
		
		public static readonly Guid FireStabilityId = new Guid("ab1bfb04-46aa-472a-9a71-6d172d6d1472");
		
		public static readonly Guid CalculationFailedId = new Guid("bbcd696f-1f3c-445c-8984-ba8a89823da0");
		
		public static readonly Guid ElapsedTimeId = new Guid("6d2243c8-d5e5-417a-962d-3c02e0016494");
	}
}
