/*
 * Supplies the English and Russian labels for an engine properties panel through the IUITextModule
 * contract. Each label has a fixed Guid key. TextIds lists every key the module serves, and Text
 * maps a key plus a language Guid to its string. Only the English UI language gets English; any
 * other language Guid gets Russian, and an unknown key returns an empty string. Three labels are
 * split across two keys each (fuel consumption, mixing chamber, exhaust pipe), with each key
 * holding one half of the phrase.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirRequirements
{
	class EVDATOEnginePropsText : IUITextModule
	{
		#region Public classification members

		/// <summary>
		/// Guid keys for the labels. They are the values yielded by TextIds and matched in Text, so
		/// callers must pass these exact values to get a label back.
		/// </summary>
		public static readonly Guid DescriptionId = new Guid("c1c0350b-123e-4d84-ac4f-dd0f93807274");
		public static readonly Guid PowerId = new Guid("8534e415-b5bc-413c-b9d8-5ebf82d08158");
		/// <summary>
		/// First half of a two-part label: Text returns "Fuel" or "Расход" here, and
		/// FuelConsumption2Id supplies the rest of the phrase.
		/// </summary>
		public static readonly Guid FuelConsumption1Id = new Guid("19c459a6-a058-462c-8889-5afa4811075f");
		public static readonly Guid FuelConsumption2Id = new Guid("342ce322-c4e1-4b5c-a642-2e8ec1469213");
		public static readonly Guid DutyCycleId = new Guid("38019685-4b03-4576-8892-d5cf303451ee");
		public static readonly Guid TotalId = new Guid("9268e9ae-5d11-4fa2-857f-20a8621f4739");
		public static readonly Guid InsideSectionId = new Guid("9c3296df-2877-4ecd-8d00-db493e9d10bd");
		public static readonly Guid ExhaustFumesDefinitionTypeId = new Guid("9e857b4a-4669-4915-a77d-548dc0c1cc79");
		public static readonly Guid ByMeasurementId = new Guid("1ba79189-e649-4fb5-b4ef-6d92055f2f33");
		public static readonly Guid ByDesignId = new Guid("3a1865d6-a9e4-46a4-a2e3-48a82f6ec67e");
		public static readonly Guid ExhaustSpecificEmissionId = new Guid("c7d2a41b-2273-4509-9da0-f88995a68ff8");
		public static readonly Guid TotalVolumeOfCylindersId = new Guid("7fc5c0a8-6c08-41b3-99a1-d6c1f3118eef");
		public static readonly Guid CrankshaftRotationSpeedId = new Guid("6ab881d9-13e1-4554-8e51-30ad5451d529");
		public static readonly Guid EjectorScrubberId = new Guid("f25cd2a2-a20b-4e17-a16c-aa720da78f2d");
		public static readonly Guid CrossSectionalAreaId = new Guid("26c4aeae-4eb9-48eb-834f-6ac1a87639e6");
		/// <summary>
		/// Mixing chamber label split in two: this key gives the first word and MixingChamber2Id
		/// the second with its colon.
		/// </summary>
		public static readonly Guid MixingChamber1Id = new Guid("c9444d57-4cc1-40d2-9f12-f7e917f6afba");
		public static readonly Guid MixingChamber2Id = new Guid("0109be92-4dc0-4b73-8a60-410d3a6f29cc");
		/// <summary>
		/// Exhaust pipe label split the same way, with ExhaustPipe2Id holding the second word and
		/// colon.
		/// </summary>
		public static readonly Guid ExhaustPipe1Id = new Guid("cf60aa61-6986-4806-98b7-1b48c001d281");
		public static readonly Guid ExhaustPipe2Id = new Guid("9af8dede-6aad-4ef7-bf17-698b5267230c");
		public static readonly Guid ConcentrationInExhaustId = new Guid("eb5b929a-7292-459c-82f8-6f36671d409f");
		public static readonly Guid InitialO2CId = new Guid("16bd3c93-23df-4bff-83fe-68ed8954d186");
		public static readonly Guid SelectModelId = new Guid("32f44d8f-9c37-49f5-865b-dd6abed4b196");

		#endregion

		#region IUITextModule

		/// <summary>
		/// Yields all 22 keys in declaration order. Each has a matching branch in Text, so a new
		/// label needs a field, a yield here and a branch there.
		/// </summary>
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return DescriptionId;
				yield return PowerId;
				yield return FuelConsumption1Id;
				yield return FuelConsumption2Id;
				yield return DutyCycleId;
				yield return TotalId;
				yield return InsideSectionId;
				yield return ExhaustFumesDefinitionTypeId;
				yield return ByMeasurementId;
				yield return ByDesignId;
				yield return ExhaustSpecificEmissionId;
				yield return TotalVolumeOfCylindersId;
				yield return CrankshaftRotationSpeedId;
				yield return EjectorScrubberId;
				yield return CrossSectionalAreaId;
				yield return MixingChamber1Id;
				yield return MixingChamber2Id;
				yield return ExhaustPipe1Id;
				yield return ExhaustPipe2Id;
				yield return ConcentrationInExhaustId;
				yield return InitialO2CId;
				yield return SelectModelId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			// The only comparison is against the English language Guid, so every branch below
			// returns Russian for any other value, including an unrecognised one.
			bool isEngLanguage = languageId == EnglishUILanguage.IdValue;

			// Branches are tested in order and each returns at once. The keys are distinct Guids,
			// so at most one branch can match and the order does not change the result.
			if (textId == DescriptionId)
			{
				return isEngLanguage ? "Description:" : "Описание:";
			}

			if (textId == PowerId)
			{
				return isEngLanguage ? "Power:" : "Мощность:";
			}

			if (textId == FuelConsumption1Id)
			{
				return isEngLanguage ? "Fuel" : "Расход";
			}

			if (textId == FuelConsumption2Id)
			{
				return isEngLanguage ? "consumption:" : "топлива:";
			}

			if (textId == DutyCycleId)
			{
				return isEngLanguage ? "Duration of duty cycle" : "Продожительность цикла работы";
			}

			if (textId == TotalId)
			{
				return isEngLanguage ? "Total:" : "Полная:";
			}

			if (textId == InsideSectionId)
			{
				return isEngLanguage ? "Inside section:" : "Внутри участка:";
			}

			if (textId == ExhaustFumesDefinitionTypeId)
			{
				return isEngLanguage ? "Exhaust fumes are defined:" : "Выхлопные газы заданы на основе:";
			}

			if (textId == ByMeasurementId)
			{
				return isEngLanguage ? "By measurement" : "Замеров";
			}

			if (textId == ByDesignId)
			{
				return isEngLanguage ? "By design" : "Проектных данных";
			}

			if (textId == ExhaustSpecificEmissionId)
			{
				return isEngLanguage ? "Exhaust specific emission" : "Удельное количество выхлопов";
			}

			if (textId == TotalVolumeOfCylindersId)
			{
				return isEngLanguage ? "Total volume of cylinders" : "Суммарный рабочий объем цилиндров";
			}

			if (textId == CrankshaftRotationSpeedId)
			{
				return isEngLanguage ? "Crankshaft rotation speed" : "Скорость вращения коленчатого вала";
			}

			if (textId == EjectorScrubberId)
			{
				return isEngLanguage ? "Ejector scrubber" : "Эжекторный газоочиститель";
			}

			if (textId == CrossSectionalAreaId)
			{
				return isEngLanguage ? "Cross-sectional area" : "Площадь поперечного сечения";
			}

			if (textId == MixingChamber1Id)
			{
				return isEngLanguage ? "Mixing" : "Камера";
			}

			if (textId == MixingChamber2Id)
			{
				return isEngLanguage ? "chamber:" : "смешения:";
			}

			if (textId == ExhaustPipe1Id)
			{
				return isEngLanguage ? "Exhaust" : "Выхлопная";
			}

			if (textId == ExhaustPipe2Id)
			{
				return isEngLanguage ? "pipe:" : "труба:";
			}

			if (textId == ConcentrationInExhaustId)
			{
				return isEngLanguage ? "Concentration in the exhaust" : "Концентрация на выхлопе";
			}

			if (textId == InitialO2CId)
			{
				return isEngLanguage ? "Initial O2:" : "Начальный O2:";
			}

			if (textId == SelectModelId)
			{
				return isEngLanguage ? "Select Equipment" : "Выбрать оборудование";
			}

			// A key this module does not serve yields an empty string rather than null or an
			// exception.
			return "";
		}

		#endregion
	}
}
