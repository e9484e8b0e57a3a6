/*
 * Supplies labels and tooltips in two languages for the airflow calculation settings. Each text
 * has a fixed Guid key: TextIds lists the keys, and Text maps a key plus a language id to a
 * string. English is returned only when the language id equals EnglishUILanguage.IdValue, and
 * every other language gets the Russian wording. An id that Text does not recognise returns an
 * empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Every Guid declared here is yielded by TextIds and has a matching branch in Text, 17 in all.
	/// A new text needs a field, a yield and a branch, or lookups for it return "".
	/// </summary>
	internal class AirCalculationParamsFormText : IUITextModule
	{
		/// <summary>
		/// These Guid values are the lookup keys that Text compares against. Changing one breaks
		/// any lookup that uses the old value.
		/// </summary>
		public static readonly Guid StandardCrossAlgorithmId = new Guid("1a5a986b-cffb-42df-9dc7-e4fecf5c6499");

		public static readonly Guid EnhancedCrossAlgorithmId = new Guid("2c32b566-3099-4571-8da6-a6c6b788f5b8");

		public static readonly Guid MaxErrorId = new Guid("3903e858-3a92-4fb7-88dc-2a81c1e7d59d");

		public static readonly Guid MaxIterationsId = new Guid("bbb777f8-ffd2-4a9c-9849-cb4952b98358");

		public static readonly Guid CalculationBySelectMilestoneId = new Guid("00d85648-fa2b-4650-9d32-784120ac762d");

		public static readonly Guid CheckingRecirculationId = new Guid("44b4f4a4-6a15-4d04-8d71-64ce2adc53eb");

		public static readonly Guid CalculateGasEmissionId = new Guid("a121cb06-2604-4015-9630-9f15c8f05285");

		public static readonly Guid UseVisibleRibsOnlyId = new Guid("37e20b9a-503d-41fb-8034-1525baf2414c");

		public static readonly Guid UseSealsId = new Guid("5a889b4d-34a4-4d83-9bb8-bb0cd7d3f99f");

		public static readonly Guid UseRegulatorsId = new Guid("3c44e7a9-97e9-478c-9c71-fa9a24fd9336");

		public static readonly Guid UseHeatersId = new Guid("5bc1939e-f8b5-402c-9521-841ca3bd166d");

		public static readonly Guid CalculateLocalResistancesId = new Guid("4da08aab-37c4-44ab-9ed8-e8fdde207da5");

		public static readonly Guid CalculateLocalResistancesTooltipId = new Guid("cf746f02-9552-44e3-9871-9a1a3db2b98f");

		public static readonly Guid UseNaturalVentilationPressuresId = new Guid("4618764e-a885-49ee-9af4-51c1046de8db");

		public static readonly Guid UseNaturalVentilationPressuresTooltipId = new Guid("7311c8ea-2c73-421e-8d50-77981742acce");

		public static readonly Guid FactorStepId = new Guid("69c2f4d7-0b35-45c0-9150-e8ad6901e65d");

		public static readonly Guid FactorStepTooltipId = new Guid("a53950c3-b174-4782-bf14-146b7ded6683");

		/// <summary>
		/// Yields the 17 ids lazily, in the same order as the fields are declared. The iterator
		/// runs again each time the sequence is enumerated.
		/// </summary>
		public IEnumerable<Guid> TextIds
		{
			get
			{
				{
					yield return StandardCrossAlgorithmId;
					yield return EnhancedCrossAlgorithmId;
					yield return MaxErrorId;
					yield return MaxIterationsId;
					yield return CalculationBySelectMilestoneId;
					yield return CheckingRecirculationId;
					yield return CalculateGasEmissionId;
					yield return UseVisibleRibsOnlyId;
					yield return UseSealsId;
					yield return UseRegulatorsId;
					yield return UseHeatersId;
					yield return CalculateLocalResistancesId;
					yield return CalculateLocalResistancesTooltipId;
					yield return UseNaturalVentilationPressuresId;
					yield return UseNaturalVentilationPressuresTooltipId;
					yield return FactorStepId;
					yield return FactorStepTooltipId;
				}
			}
		}

		/// <summary>
		/// Compares textId against each known id in turn. The ids are distinct, so the order of the
		/// branches does not change the result. For example, Text(MaxErrorId,
		/// EnglishUILanguage.IdValue) returns "Max error:", and the same call with any other
		/// language id returns "Макс. погрешность:".
		/// </summary>
		public string Text(Guid textId, Guid languageId)
		{
			// Only an exact match with the English language id selects English. Every other
			// language, including an unknown one, falls back to the Russian strings.
			var isEnglish = (languageId == EnglishUILanguage.IdValue);
			if (textId == StandardCrossAlgorithmId)
				return isEnglish ? "Standard Cross's algorithm" : "Метод Кросса";
			else if (textId == EnhancedCrossAlgorithmId)
				return isEnglish ? "Enhanced Cross's algorithm" : "Метод контурных расходов";
			else if (textId == MaxErrorId)
				return isEnglish ? "Max error:" : "Макс. погрешность:";
			else if (textId == MaxIterationsId)
				return isEnglish ? "Max iteration count:" : "Макс. число итераций:";
			else if (textId == UseVisibleRibsOnlyId)
				return isEnglish ? "Use visible airways only" : "Использовать только видимые выработки";
			else if (textId == UseSealsId)
				return isEnglish ? "Use seals' resistances" : "Учитывать глухие перемычки";
			else if (textId == UseRegulatorsId)
				return isEnglish ? "Use regulators' resistances" : "Учитывать перемычки с вент. окном";
			else if (textId == UseHeatersId)
				return isEnglish ? "Use heaters" : "Учитывать калориферы";
			else if (textId == CalculateLocalResistancesId) 
				return isEnglish ? "Use local resistances" : "Вычислять местные сопротивления";
			else if (textId == CalculateLocalResistancesTooltipId) 
				return isEnglish ?
					"Local resistances can occur when airflow changes its direction or contracts/expands." :
					"Учет дополнительных местных аэродинамических сопротивлений, которые возникают в процессе смешивания воздушных потоков в узлах выработок. Так, например, подобным образом можно учесть дополнительные аэродинамические сопротивления, возникающие при расширении и сжатии воздуха в выработках-камерах с большой площадью поперечного сечения.";
			else if (textId == UseNaturalVentilationPressuresId) 
				return isEnglish ? "Use natural ventilation pressures" : "Вычислять естественную тягу";
			else if (textId == UseNaturalVentilationPressuresTooltipId) 
				return isEnglish ?
					"Natural ventilation pressures can be important when air temperature changes significantly going through inclined airways. The actual air temperatures and elevations are set in the properties of the corresponding end nodes." :
					"Учет естественной тяги позволяет оценить то, как сильно меняется картина воздухораспределения вследствие изменения температуры воздуха в разных участках рудника. Температура воздуха в выработках при этом вычисляется по температуре воздуха в узлах выработок. Кроме того, нужно задать высотные отметки у всех узлов выработок.";
			else if (textId == FactorStepId)
				return isEnglish ? "Factor step:" : "Шаг фактора сходимости:";
			else if (textId == FactorStepTooltipId)
				return isEnglish ? "Min 1.01 - higher calculation accuracy. Max 1.5 - higher calculation speed." : "Min 1,01 - выше точность расчёта. Max 1,5 - выше скорость расчёта.";
			else if (textId == CalculationBySelectMilestoneId)
				return isEnglish ? "Calculation by select milestone" : "Запускать расчет при нажатии на этапы развития";
			else if (textId == CheckingRecirculationId)
				return isEnglish ? "Checking recirculation" : "Проверка рециркуляции";
			else if (textId == CalculateGasEmissionId)
				return isEnglish ? "Start the gas distribution calculation" : "Запускать расчет газораспределения";
			else
				return "";
		}
	}
}
