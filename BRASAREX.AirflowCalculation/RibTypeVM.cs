using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Значения параметров типа выработки из справочников.
	/// </summary>
	internal class RibTypeVM
	{
		/// <summary> Справочник максимальных скоростей воздуха </summary>
		public static readonly Guid MaxAirVelocityDictionaryId = new Guid("65c1e41d-29c3-45f6-b0d0-0031b663cc05");

		/// <summary> Максимальная скорость воздуха из справочника </summary>
		public static double? MaxAirVelocityFromDictionary() =>
			ElementDictionaryForm.DoubleValue(
				IoC.LanguageIsEnglish ? "Maximum air velocity" : "Максимальная скорость воздуха",
				MaxAirVelocityDictionaryId,
				ModuleInfoBase.ModuleLicenseKey(AirflowViewerModule.IdValue),
				new QuantityDictionaryElementFormatter(AirVelocityQuantity.IdValue));

		/// <summary> Площадь поперечного сечения из справочника сечений </summary>
		public static double? CrossSectionAreaFromDictionary() =>
			ElementDictionaryForm.DoubleValue(
				IoC.LanguageIsEnglish ? "Cross-section area" : "Площадь поперечного сечения",
				CrossSectionTypesFormVM.CrossSectionTypeDictionaryId,
				ModuleInfoBase.ModuleLicenseKey(AirflowViewerModule.IdValue),
				new QuantityDictionaryElementFormatter(RibCrossAreaQuantity.IdValue));
	}
}
