/*
 * Supplies three labels for a calculation status display: the failure notice, the elapsed time and
 * the iteration count. Text returns English only for the English UI language id, and Russian for
 * every other id.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class VentQCalculationFormText : IUITextModule
	{
		public static readonly Guid CalculationFailedId = new Guid("d0f7390c-3a6e-4940-979e-3040e7539aea");
		public static readonly Guid ElapsedTimeId = new Guid("9ee3102d-eea8-44b8-8883-b4560a98afd6");
		public static readonly Guid IterationCountId = new Guid("670b0e3d-1588-4623-a927-649e7969e5ae");

		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return CalculationFailedId;
				yield return ElapsedTimeId;
				yield return IterationCountId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			var isEnglish = languageId == EnglishUILanguage.IdValue;

			if (textId == CalculationFailedId)
				return isEnglish ? "Calculation failed" : "Не удалось выполнить расчет";

			if (textId == ElapsedTimeId)
				return isEnglish ? "Elapsed time:" : "Затрачено:";

			if (textId == IterationCountId)
				return isEnglish ? "Iterations:" : "Итераций:";

			// Any id outside TextIds gives an empty string, so a caller gets no exception for an
			// unknown id.
			return "";
		}
	}
}
