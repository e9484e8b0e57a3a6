/*
 * Supplies four strings of the fire resistance analysis window in English or Russian, keyed by
 * fixed Guids; TextIds lists exactly these four.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.EmergencyPlan
{
	internal class FireResistanceAnalysisFormText : IUITextModule
	{
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return FireResistanceAnalysisFormText.CalculationFailedId;
				yield return FireResistanceAnalysisFormText.ElapsedTimeId;
				yield return FireResistanceAnalysisFormText.RibsCountId;
				yield return FireResistanceAnalysisFormText.OutOfId;
				yield break;
			}
		}
		
		public string Text(Guid textId, Guid languageId)
		{
			// Every language other than English receives the Russian text.
			bool isEnglish = languageId == EnglishUILanguage.IdValue;
			if (textId == FireResistanceAnalysisFormText.CalculationFailedId)
			{
				return (!isEnglish) ? "Не удалось выполнить расчет" : "Calculation failed";
			}
			
			if (textId == FireResistanceAnalysisFormText.ElapsedTimeId)
			{
				return (!isEnglish) ? "Затрачено:" : "Elapsed time:";
			}
			
			if (textId == FireResistanceAnalysisFormText.RibsCountId)
			{
				return (!isEnglish) ? "Выработок:" : "Ribs:";
			}
			
			// Unlisted ids fall through to an empty string.
			if (!(textId == FireResistanceAnalysisFormText.OutOfId))
			{
				return "";
			}
			// This is the connector the form places between the passed and total rib counts, so it
			// is returned without padding and the form adds the spaces.
			return (!isEnglish) ? "из" : "out of";
		}
		
		public static readonly Guid CalculationFailedId = new Guid("61bdfa04-8797-4343-86f3-5312c66b19f4");
		
		public static readonly Guid ElapsedTimeId = new Guid("79879367-9da0-40a3-af58-96f2cf1beab7");
		
		public static readonly Guid RibsCountId = new Guid("3c9c5fc1-82be-4301-90d3-ad84efcb8e5c");
		
		public static readonly Guid OutOfId = new Guid("289d9b07-bf9e-4e34-8a2f-f4a903f247e1");
	}
}
