using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Provides UI text for WaterFlowCalculationParamsForm window.
	/// </summary>
	class WaterFlowCalculationParamsFormText : IUITextModule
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
				yield return WaterFlowCalculationParamsFormText.StandardCrossAlgorithmId;
				yield return WaterFlowCalculationParamsFormText.EnhancedCrossAlgorithmId;
				yield return WaterFlowCalculationParamsFormText.MaxErrorId;
				yield return WaterFlowCalculationParamsFormText.MaxIterationsId;
				yield return WaterFlowCalculationParamsFormText.FactorStepId;
				yield return WaterFlowCalculationParamsFormText.FactorStepTooltipId;
				yield return WaterFlowCalculationParamsFormText.FixedQPumpSettingsId;
				yield return WaterFlowCalculationParamsFormText.FixedQPumpMaxPressureId;
				yield return WaterFlowCalculationParamsFormText.FixedQPumpDeltaId;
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
			bool isEnglish = (languageId == EnglishUILanguage.IdValue);

			if(textId == WaterFlowCalculationParamsFormText.StandardCrossAlgorithmId) return isEnglish ? "Standard Cross's algorithm" : "Метод Кросса";
			// In Russian this entry is named the contour-flow method, matching
			// ContourFlowMethodFactorStep, and not "enhanced Cross".
			if(textId == WaterFlowCalculationParamsFormText.EnhancedCrossAlgorithmId) return isEnglish ? "Enhanced Cross's algorithm" : "Метод контурных расходов";
			if(textId == WaterFlowCalculationParamsFormText.MaxErrorId) return isEnglish ? "Max error:" : "Макс. погрешность:";
			if(textId == WaterFlowCalculationParamsFormText.MaxIterationsId) return isEnglish ? "Max iteration count:" : "Макс. число итераций:";
			if(textId == WaterFlowCalculationParamsFormText.FactorStepId) return isEnglish ? "Factor step:" : "Шаг фактора сходимости:";
			if(textId == WaterFlowCalculationParamsFormText.FixedQPumpSettingsId) return isEnglish ? "Fixed quantity pump settings:" : "Настройки насоса с фиксированным расходом:";
			if(textId == WaterFlowCalculationParamsFormText.FixedQPumpMaxPressureId) return isEnglish ? "Max pressure:" : "Максимальное давление:";
			if(textId == WaterFlowCalculationParamsFormText.FixedQPumpDeltaId) return isEnglish ? "Delta:" : "Интервал изменения напора:";
			// The limits stated in this tooltip must match _tbFactorStepMinValue and
			// _tbFactorStepMaxValue, which are 1.01 and 1.5.
			if(textId == WaterFlowCalculationParamsFormText.FactorStepTooltipId) return isEnglish ? "Min 1.01 - higher calculation accuracy. Max 1.5 - higher calculation speed." : "Минимум 1,01 - выше точность расчёта. Максимум 1,5 - выше скорость расчёта.";
			return "";
		}

		#endregion

		#region Public fields

		/// <summary>
		/// These Guids are the lookup keys that callers and markup hold, so changing one breaks
		/// every reference to it.
		/// </summary>
		public static readonly Guid StandardCrossAlgorithmId = new Guid("52b599c1-b23a-4aca-8f0d-cc9c484fd4e5");
		public static readonly Guid EnhancedCrossAlgorithmId = new Guid("f69c40aa-b952-4f4a-95b5-3e909ef74767");
		public static readonly Guid MaxErrorId = new Guid("b38a26d1-34e6-4578-9cfb-a663f378fcba");
		public static readonly Guid MaxIterationsId = new Guid("d1153ac6-9813-40c6-aaf3-99877c7bf213");
		public static readonly Guid FactorStepId = new Guid("fb4aaf7e-ffb4-45a8-84ef-b549a7bdbf0e");
		public static readonly Guid FactorStepTooltipId = new Guid("dc3c2ecd-a8a8-4164-a709-78e3748e4040");
		public static readonly Guid FixedQPumpSettingsId = new Guid("e002d340-5076-48c7-9cee-6b30a1948311");
		public static readonly Guid FixedQPumpMaxPressureId = new Guid("0a831c3a-51f2-4100-942b-b563048353d1");
		public static readonly Guid FixedQPumpDeltaId = new Guid("4810c92b-077b-4c7a-b3e5-a6e102f348b6");

		#endregion
	}
}
