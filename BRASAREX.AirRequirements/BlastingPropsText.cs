/*
 * Supplies the English and Russian labels for the blasting and airflow inputs through the
 * IUITextModule contract. Each label has a fixed GUID key held in a static field. TextIds
 * enumerates all forty keys, and Text maps one key plus a UI language id to its string. Text
 * chooses English only when the language id equals EnglishUILanguage.IdValue, and Russian for
 * every other id. Keys and the branches in Text must stay paired, because a key with no branch
 * yields an empty string.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Holds no instance state, and every member reads only the static GUID fields, so any instance
	/// behaves the same.
	/// </summary>
	internal class BlastingPropsText : IUITextModule
	{
		/// <summary>
		/// Each GUID below is the lookup key for one label. TextIds and Text both refer to the
		/// field rather than to the literal, so a value needs changing only here, but a new key
		/// needs both a yield in TextIds and a branch in Text.
		/// </summary>
		public static readonly Guid DensityId = new Guid("46ceeac4-1575-4096-aa54-ac2df8c1f6b9");

		public static readonly Guid OreDischargePeriodId = new Guid("c4a16072-90c2-49db-aa1a-8ab0e9c9e687");

		public static readonly Guid OreDailyProductionId = new Guid("5a120d31-f579-43f2-8c87-c855fc739667");

		public static readonly Guid CameraId = new Guid("890eceb6-1860-44c8-ab04-cadbd9f6a973");

		public static readonly Guid AirflowTypeId = new Guid("4e7ab8e2-da3a-4b90-8a5d-7ca0e06c85e4");

		public static readonly Guid RestrictedId = new Guid("8401cb22-06ac-4a88-8060-ec4a71f88b6c");

		public static readonly Guid FreeId = new Guid("512323e5-46ad-4c5f-94e8-8ee4ccd6477d");

		public static readonly Guid MixedId = new Guid("aee3a789-be28-4505-9a5c-e2b35049f673");

		public static readonly Guid CameraTypeId = new Guid("340e84d9-b61c-458b-a0a2-ae8ca4e55ce6");

		public static readonly Guid LongwallFaceId = new Guid("1f8e5e37-c28d-4c5d-b964-d6b449326c28");

		public static readonly Guid ElongatedCameraId = new Guid("a809cac8-7861-44e4-88c1-e649c1cd3506");

		public static readonly Guid CameraVolumeId = new Guid("00f8e1e5-5aff-4d40-9e1f-a7a1abb873ea");

		public static readonly Guid BlastingMethodId = new Guid("69a3a03c-bd9b-41c8-8f7f-be6b0577de03");

		public static readonly Guid ExternalChargeId = new Guid("81ac8332-aa92-40ef-931a-f3ee66b81f13");

		public static readonly Guid BlastholeWithoutWaterTampingId = new Guid("cf767db1-5a0f-4197-8103-fb2f945fb5f3");

		public static readonly Guid BlastholeWithWaterTampingId = new Guid("2b22f180-b9c2-47bb-b4bf-b41110fb5ad8");

		/// <summary>
		/// Ore2Id and OreId share the English text "Ore" but differ in Russian: this key returns
		/// the noun form, while OreId returns the adjective listed next to MineTypeId, so the two
		/// keys are not interchangeable.
		/// </summary>
		public static readonly Guid Ore2Id = new Guid("cd385bfb-90fc-4fc2-83c9-18daf68f9375");

		public static readonly Guid MineTypeId = new Guid("ef632493-c8e6-4672-8100-367ce59a3ef2");

		public static readonly Guid OreId = new Guid("b3dca434-debd-4d93-b049-55f30f947abc");

		public static readonly Guid RockSaltId = new Guid("23fe4021-5728-4d3f-b500-5cb2a4d68023");

		public static readonly Guid OtherId = new Guid("1b641281-6b2b-45cd-b298-43db3ccea604");

        public static readonly Guid ByPassingFlowId = new Guid("96489689-75a3-4c5d-88e4-b9fde7f2a02b");

		public static readonly Guid FlatRib25Id = new Guid("254a829c-4e6b-4038-a837-cb03c02a6054");

		public static readonly Guid FlatRib2Id = new Guid("95c933f0-3683-42a0-a24f-eff15782180f");

		public static readonly Guid FlatRib3035Id = new Guid("c33538fe-669b-4ce6-90ec-68bcef5729c6");

		public static readonly Guid FreeFlowTypeId = new Guid("e5986fa6-0c3d-4578-9409-f67a0dfcecd0");

		public static readonly Guid RoundDuct04Id = new Guid("66d01eb4-340f-493d-9928-bcc98dc807bf");

		public static readonly Guid RoundDuct0506Id = new Guid("27004fc8-d230-4779-a662-4e1e25aa3363");

		public static readonly Guid RoundDuct08Id = new Guid("73d52e31-b41d-411e-94ef-a319ae34c720");

		public static readonly Guid RoundRib12Id = new Guid("5d23e1de-0fbd-4ae9-be33-57119e8ef965");

		public static readonly Guid RoundRib5Id = new Guid("1717748a-16c4-4648-9d65-1cdf09946c33");

		public static readonly Guid RoundRib79Id = new Guid("c391486c-6f70-47c2-b7f6-f9d1e7cf8abc");

		public static readonly Guid DrillingRigId = new Guid("910c1c56-e808-4c9e-a2a0-e023c782ab66");

		public static readonly Guid ExhaustDuctStopeLId = new Guid("71cc5651-3802-4136-ad9a-fccf3201bb29");

		public static readonly Guid IrrigationId = new Guid("2f57fd63-e21c-4e42-9a7c-dfefd3e0592d");

		public static readonly Guid LeakageId = new Guid("39b14499-aab9-4fdd-8b7c-955002f32fe5");

		public static readonly Guid NoneId = new Guid("6e12f751-6a94-4d15-89a9-75ddd02cd450");

		public static readonly Guid StrongId = new Guid("f29280df-23e7-40e5-91b0-729e231aefe0");

		public static readonly Guid WaterContentId = new Guid("0c554f83-12d3-41e2-8760-974295eadfab");

		public static readonly Guid VolumeId = new Guid("4fe24d83-ede8-4709-8b30-fb8f029042e0");

		/// <summary>
		/// Each enumeration restarts from the first yield and produces the same forty keys, one per
		/// static field, with none repeated. The blank lines group them as blasting and ore inputs,
		/// camera and airflow choices, free-flow geometries, and drilling, leakage and water
		/// options, in an order that differs from the field order.
		/// </summary>
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return BlastholeWithWaterTampingId;
				yield return BlastholeWithoutWaterTampingId;
				yield return ExternalChargeId;
				yield return DensityId;
				yield return OreDischargePeriodId;
				yield return OreDailyProductionId;

                yield return CameraId;
                yield return AirflowTypeId;
				yield return RestrictedId;
				yield return FreeId;
				yield return MixedId;
				yield return CameraTypeId;
				yield return LongwallFaceId;
				yield return ElongatedCameraId;
				yield return MineTypeId;
				yield return OreId;
				yield return RockSaltId;
				yield return OtherId;
				yield return CameraVolumeId;

                yield return FreeFlowTypeId;
				yield return RoundDuct04Id;
				yield return RoundDuct0506Id;
				yield return RoundDuct08Id;
				yield return RoundRib5Id;
				yield return RoundRib79Id;
				yield return RoundRib12Id;
				yield return FlatRib2Id;
				yield return FlatRib25Id;
				yield return FlatRib3035Id;
				yield return ByPassingFlowId;

				yield return DrillingRigId;
				yield return LeakageId;
				yield return ExhaustDuctStopeLId;
				yield return WaterContentId;
				yield return NoneId;
				yield return StrongId;
				yield return IrrigationId;
				yield return VolumeId;
                yield return Ore2Id;
                yield return BlastingMethodId;
			}
		}

		/// <summary>
		/// Compares textId against each key in turn and returns at the first match; because all
		/// keys differ, branch order does not change the result. For example, Text(FreeId,
		/// EnglishUILanguage.IdValue) returns "Free", while the same key with any other language id
		/// returns the Russian string.
		/// </summary>
		public string Text(Guid textId, Guid languageId)
		{
			// Computed once so every branch shares the same language decision; any language other
			// than English, including an unrecognised id, falls through to the Russian text.
			bool isEnglish = languageId == EnglishUILanguage.IdValue;
			if (textId == CameraId)
			{
				if (!isEnglish)
				{
					return "Камера";
				}
				return "Camera";
			}
			if (textId == AirflowTypeId)
			{
				if (!isEnglish)
				{
					return "Тип воздушного потока:";
				}
				return "Airflow type:";
			}
			if (textId == RestrictedId)
			{
				if (!isEnglish)
				{
					return "Ограниченный";
				}
				return "Restricted";
			}
			if (textId == FreeId)
			{
				if (!isEnglish)
				{
					return "Свободный";
				}
				return "Free";
			}
			if (textId == MixedId)
			{
				if (!isEnglish)
				{
					return "Комбинированный";
				}
				return "Mixed";
			}
			if (textId == CameraTypeId)
			{
				if (!isEnglish)
				{
					return "Тип камеры:";
				}
				return "Camera type:";
			}
			if (textId == LongwallFaceId)
			{
				if (!isEnglish)
				{
					return "Лавообразная камера";
				}
				return "Longwall face";
			}
			if (textId == ElongatedCameraId)
			{
				if (!isEnglish)
				{
					return "Протяженная камера";
				}
				return "Elongated camera";
			}
			if (textId == MineTypeId)
			{
				if (!isEnglish)
				{
					return "Тип месторождения:";
				}
				return "Mine type:";
			}
			if (textId == OreId)
			{
				if (!isEnglish)
				{
					return "Рудное";
				}
				return "Ore";
			}
			if (textId == RockSaltId)
			{
				if (!isEnglish)
				{
					return "Каменносоляное";
				}
				return "Rock salt";
			}
			if (textId == OtherId)
			{
				if (!isEnglish)
				{
					return "Другое";
				}
				return "Other";
			}
			// The Russian text names the ventilated chamber's volume in full while the English is
			// only "Camera volume", so the two languages are not word-for-word translations.
			if (textId == CameraVolumeId)
			{
				if (!isEnglish)
				{
					return "Объем проветриваемой камеры";
				}
				return "Camera volume";
			}
			if (textId == FreeFlowTypeId)
			{
				if (!isEnglish)
				{
					return "Тип свободного потока:";
				}
				return "Free flow type:";
			}
            if (textId == ByPassingFlowId)
            {
                if (!isEnglish)
                {
                    return "Проветривание мимо проходящей струей";
                }
                return "By passing flow";
            }
            // Flat-flow entries name an airway width, and round entries name a cross-section area
            // or a duct diameter. Each language is a separate literal, so editing one does not
            // change the other.
            if (textId == FlatRib3035Id)
			{
				if (!isEnglish)
				{
					return "Плоская струя, выработка шириной 3-3.5 м";
				}
				return "Flat flow, airway, width of 3-3.5 m";
			}
			if (textId == FlatRib25Id)
			{
				if (!isEnglish)
				{
					return "Плоская струя, выработка шириной 2.5 м";
				}
				return "Flat flow, airway, width of 2.5 m";
			}
			if (textId == FlatRib2Id)
			{
				if (!isEnglish)
				{
					return "Плоская струя, выработка шириной 2 м";
				}
				return "Flat flow, airway, width of 2 m";
			}
			if (textId == RoundRib12Id)
			{
				if (!isEnglish)
				{
					return "Круглая струя, выработка площадью 12 м2";
				}
				return "Round flow, airway, cross-section of 12 m2";
			}
			if (textId == RoundRib79Id)
			{
				if (!isEnglish)
				{
					return "Круглая струя, выработка площадью 7-9 м2";
				}
				return "Round flow, airway, cross-section of 7-9 m2";
			}
			if (textId == RoundRib5Id)
			{
				if (!isEnglish)
				{
					return "Круглая струя, выработка площадью 5 м2";
				}
				return "Round flow, airway, cross-section of 5 m2";
			}
			// The duct entries are tested in descending diameter order, the reverse of their order
			// in TextIds; since the keys are distinct, this has no effect on results.
			if (textId == RoundDuct08Id)
			{
				if (!isEnglish)
				{
					return "Круглая струя, труба диаметром 0.8 м";
				}
				return "Round flow, duct, diameter of 0.8 m2";
			}
			if (textId == RoundDuct0506Id)
			{
				if (!isEnglish)
				{
					return "Круглая струя, труба диаметром 0.5-0.6 м";
				}
				return "Round flow, duct, diameter of 0.5-0.6 m2";
			}
			if (textId == RoundDuct04Id)
			{
				if (!isEnglish)
				{
					return "Круглая струя, труба диаметром 0.4 м";
				}
				return "Round flow, duct, diameter of 0.4 m2";
			}
			if (textId == DrillingRigId)
			{
				if (!isEnglish)
				{
					return "Проходческий комплекс";
				}
				return "Drilling rig";
			}
			if (textId == LeakageId)
			{
				if (!isEnglish)
				{
					return "Утечки:";
				}
				return "Leakage:";
			}
			// This is the only label here that describes a distance, and unlike most input
			// headings its text has no trailing colon.
			if (textId == ExhaustDuctStopeLId)
			{
				if (!isEnglish)
				{
					return "Расстояние от конца всасывающего трубопровода до забоя";
				}
				return "Distance from the exhaust duct end to the stope face";
			}
			if (textId == WaterContentId)
			{
				if (!isEnglish)
				{
					return "Обводненность:";
				}
				return "Water content:";
			}
			// Heading labels such as WaterContentId and LeakageId end with a colon, while option
			// labels such as NoneId and StrongId do not, so a new key should follow the convention
			// for its role.
			if (textId == NoneId)
			{
				if (!isEnglish)
				{
					return "Отсутствует";
				}
				return "None";
			}
			if (textId == StrongId)
			{
				if (!isEnglish)
				{
					return "Сильная";
				}
				return "Strong";
			}
			if (textId == IrrigationId)
			{
				if (!isEnglish)
				{
					return "Орошение";
				}
				return "Irrigation";
			}
			if (textId == VolumeId)
			{
				if (!isEnglish)
				{
					return "Объем:";
				}
				return "Volume:";
			}
			if (textId == Ore2Id)
			{
				if (!isEnglish)
				{
					return "Руда";
				}
				return "Ore";
			}
			if (textId == OreDailyProductionId)
			{
				if (!isEnglish)
				{
					return "Добыча:";
				}
				return "Production:";
			}
			if (textId == OreDischargePeriodId)
			{
				if (!isEnglish)
				{
					return "Суточное время выпуска";
				}
				return "Daily discharge period";
			}
			if (textId == DensityId)
			{
				if (!isEnglish)
				{
					return "Плотность:";
				}
				return "Density:";
			}
			if (textId == BlastingMethodId)
			{
				if (!isEnglish)
				{
					return "Способ ведения взрывных работ:";
				}
				return "Blasting method:";
			}
			if (textId == ExternalChargeId)
			{
				if (!isEnglish)
				{
					return "Накладной заряд";
				}
				return "External charge";
			}
			if (textId == BlastholeWithoutWaterTampingId)
			{
				if (!isEnglish)
				{
					return "Шпур без водяной забойки";
				}
				return "Blasthole without water tamping";
			}
			if (textId == BlastholeWithWaterTampingId)
			{
				if (!isEnglish)
				{
					return "Шпур с водяной забойкой";
				}
				return "Blasthole with water tamping";
			}
			// Reached for any id not matched above, including Guid.Empty, so callers get an empty
			// label rather than an exception.
			return "";
		}
	}
}
