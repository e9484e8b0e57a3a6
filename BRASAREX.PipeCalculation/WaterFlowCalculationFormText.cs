using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Provides UI text for WaterFlowCalculationForm window.
	/// </summary>
	class WaterFlowCalculationFormText : IUITextModule
	{
		#region IUITextModule members

		/// <summary>
		/// Gets the list of text Ids that are supported by the module.
		/// </summary>
		/// <value>Enumerable list of text Ids.</value>
		public IEnumerable<Guid> TextIds
		{
			get
			{
				// Every Id that Text answers must also be yielded here, or the shell will not
				// route it to this module.
				yield return WaterFlowCalculationFormText.CalculationFailedId;
				yield return WaterFlowCalculationFormText.ElapsedTimeId;
				yield return WaterFlowCalculationFormText.IterationCountId;
				yield return WaterFlowCalculationFormText.CurrentErrorId;
				yield return WaterFlowCalculationFormText.CalculationCountId;
			}
		}

		/// <summary>
		/// Gets the string which corresponds to the specified text Id and language Id.
		/// </summary>
		/// <param name="textId">Text Id.</param>
		/// <param name="languageId">Language Id.</param>
		/// <returns>Localised text string corresponding to the specified text Id and language Id.</returns>
		/// <remarks>If the module does not support a text Id, empty string is returned.</remarks>
		public string Text(Guid textId, Guid languageId)
		{
			// Any language Id other than English falls through to the Russian strings.
			bool isEnglish = (languageId == EnglishUILanguage.IdValue);

			if (textId == WaterFlowCalculationFormText.CalculationFailedId) return isEnglish ? "Calculation failed" : "Не удалось выполнить расчет";
			if (textId == WaterFlowCalculationFormText.ElapsedTimeId) return isEnglish ? "Elapsed time:" : "Затрачено:";
			if (textId == WaterFlowCalculationFormText.IterationCountId) return isEnglish ? "Iterations:" : "Итераций:";
			if (textId == WaterFlowCalculationFormText.CurrentErrorId) return isEnglish ? "Current error:" : "Невязка:";
			if (textId == WaterFlowCalculationFormText.CalculationCountId) return isEnglish 	? "Calculations:" : "Расчет:";
			// Ids this module does not own produce an empty string.
			return "";
		}

		#endregion

		#region Public fields

		/// <summary>
		/// These Guids are the lookup keys that callers and markup hold, so changing one breaks
		/// every reference to it.
		/// </summary>
		public static readonly Guid CalculationFailedId = new Guid("477eed32-e8a6-407f-aa5f-6f25fb0d32e6");
		public static readonly Guid ElapsedTimeId = new Guid("20d7560e-c3d6-4e86-a82d-27d90cb288f8");
		public static readonly Guid IterationCountId = new Guid("95718a86-6690-44dc-b14f-93254b030718");
		public static readonly Guid CurrentErrorId = new Guid("5c2557bf-d21d-46ea-adcb-6bc42165acd7");
		public static readonly Guid CalculationCountId = new Guid("5241f620-a1f7-4442-b39c-7d75d8a0a0f0");

		#endregion
	}
}
