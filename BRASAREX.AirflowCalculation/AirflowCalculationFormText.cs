/*
 * Supplies the labels of the airflow calculation window as Russian or English strings keyed by
 * fixed ids. TextIds yields the five ids this module answers for. Text looks the requested id up
 * in the same order and picks the language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	internal class AirflowCalculationFormText : IUITextModule
	{
		#region Public properties

		public static readonly Guid AirflowCalculationId = new Guid("499542be-b8ec-481c-a9f9-3ef3409fbba2");
		public static readonly Guid CalculationFailedId = new Guid("9d925649-9295-403a-b9b3-99fe12e48f85");
		public static readonly Guid ElapsedTimeId = new Guid("472e80c4-a01a-42a4-9083-b5fb9ce3d2b2");
		public static readonly Guid IterationCountId = new Guid("9b9dc1de-cbf8-441c-8274-612fb290c47e");
		public static readonly Guid CurrentErrorId = new Guid("c67ee94a-9a84-4428-a420-0ea27eed66db");

		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return AirflowCalculationId;
				yield return CalculationFailedId;
				yield return ElapsedTimeId;
				yield return IterationCountId;
				yield return CurrentErrorId;
			}
		}

		#endregion

		#region Public methods

		public string Text(Guid textId, Guid languageId)
		{
			// Any language id other than the English one gets the Russian text.
			var isEnglish = languageId == EnglishUILanguage.IdValue;

			if (textId == AirflowCalculationId)
				return !isEnglish ? "Моделирование проветривания" : "Simulate Airflow";

			if (textId == CalculationFailedId)
				return !isEnglish ? "Не удалось выполнить расчет" : "Calculation failed";

			if (textId == ElapsedTimeId)
				return !isEnglish ? "Затрачено:" : "Elapsed time:";

			if (textId == IterationCountId)
				return !isEnglish ? "Итераций:" : "Iterations:";

			if (textId == CurrentErrorId)
				return !isEnglish ? "Невязка:" : "Current error:";

			// Ids this module does not know yield an empty string, not null.
			return "";
		}

		#endregion
	}
}
