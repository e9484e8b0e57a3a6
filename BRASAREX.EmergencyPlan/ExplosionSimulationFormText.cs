/*
 * Supplies the four strings of the explosion simulation window in English or Russian, keyed by
 * fixed Guids that differ from the ids used by the other forms' text modules; TextIds lists
 * exactly those four.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.EmergencyPlan
{
	internal class ExplosionSimulationFormText : IUITextModule
	{
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return ExplosionSimulationFormText.CalculationFailedId;
				yield return ExplosionSimulationFormText.ElapsedTimeId;
				// Labels for the counters whose numbers the form's status loop fills in.
				yield return ExplosionSimulationFormText.ExplosionsCountId;
				yield return ExplosionSimulationFormText.PathsCountId;
				yield break;
			}
		}
		
		public string Text(Guid textId, Guid languageId)
		{
			// Any language id other than English selects Russian.
			bool isEnglish = languageId == EnglishUILanguage.IdValue;
			if (textId == ExplosionSimulationFormText.CalculationFailedId)
			{
				return (!isEnglish) ? "Не удалось выполнить расчет" : "Calculation failed";
			}
			
			if (textId == ExplosionSimulationFormText.ElapsedTimeId)
			{
				return (!isEnglish) ? "Затрачено:" : "Elapsed time:";
			}
			
			if (textId == ExplosionSimulationFormText.ExplosionsCountId)
			{
				return (!isEnglish) ? "Взрывов:" : "Explosions:";
			}
			
			// Ids outside the four listed fall through to an empty string.
			if (!(textId == ExplosionSimulationFormText.PathsCountId))
			{
				return "";
			}
			return (!isEnglish) ? "Путей:" : "Paths:";
		}
		
		public static readonly Guid CalculationFailedId = new Guid("d775e106-ca5a-40df-9a87-5e73e57678fa");
		
		public static readonly Guid ElapsedTimeId = new Guid("9f95c4a0-6585-41c1-a07b-d3f7e12731a4");
		
		public static readonly Guid ExplosionsCountId = new Guid("cc1816fe-8e6d-431f-b75d-b773e3f65cba");
		
		public static readonly Guid PathsCountId = new Guid("0e09a97a-5bf5-4a94-9243-145af1a40d8b");
	}
}
