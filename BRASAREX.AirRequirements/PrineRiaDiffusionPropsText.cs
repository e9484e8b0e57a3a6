/*
 * Supplies the English and Russian labels used by the diffusion ventilation property section
 * through IUITextModule. TextIds lists its 12 Guid keys, and Text maps a key plus a language Guid
 * to a label. Only the English UI language gets English. Any other language Guid gets Russian, and
 * an unknown key gets an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	///   <para>Текстовые ресурсы для интерфейса &quot;Диффузионное проветривание&quot;.</para>
	/// </summary>
	class PrineRiaDiffusionPropsText : IUITextModule
	{
		#region Public classification members

		/// <summary>
		/// Fixed keys for the labels. Callers pass these exact values to Text, so changing one
		/// stops that label from being found.
		/// </summary>
		public static readonly Guid ThroughAirwayId = new Guid("d4b92c82-8ec6-4148-86a3-a26795b4f8b4");
		public static readonly Guid CrossSectionId = new Guid("c730fd1f-8d9c-4a3a-bfa1-6dc2b9345074");
		public static readonly Guid BlindHeadingId = new Guid("d8fafcb7-fb39-4dd1-b0fa-7b1725e3edfe");
		public static readonly Guid LengthId = new Guid("0d7b8558-1010-4bd6-84ed-579a87b6e939");
		public static readonly Guid WidthId = new Guid("d665c948-c9da-4247-8a36-b736a2f88676");
		public static readonly Guid HeightId = new Guid("bc62e5cc-0272-478e-9feb-1c9d35655e7a");
		public static readonly Guid ExplosiveId = new Guid("bf76cac3-f9bd-4d80-90e5-bd3ec292f289");
		public static readonly Guid MassId = new Guid("b4dbc1bf-9ace-4cbe-b51e-a8606a56b801");
		public static readonly Guid FumeEmissionId = new Guid("cd4605b7-2e27-4e10-94a6-a918c2669e73");
		public static readonly Guid VentilationId = new Guid("add993e1-f14b-46b3-81df-9bf0bcf558fc");
		public static readonly Guid PeriodId = new Guid("50eb5fe7-a79f-49cc-8bd8-a1b6befa3ad9");
		public static readonly Guid BevelId = new Guid("a30a4c81-6990-4513-ad43-527a187ebf4d");

		#endregion

		#region IUITextModule

		/// <summary>
		/// Yields the keys in declaration order. Each has a matching branch in Text, so adding a
		/// label takes a new field, a yield here and a branch there.
		/// </summary>
		public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return ThroughAirwayId;
				yield return CrossSectionId;
				yield return BlindHeadingId;
				yield return LengthId;
				yield return WidthId;
				yield return HeightId;
				yield return ExplosiveId;
				yield return MassId;
				yield return FumeEmissionId;
				yield return VentilationId;
				yield return PeriodId;
				yield return BevelId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			// The only comparison is against the English language Guid, so every branch returns
			// Russian for any other value.
			bool isEngLanguage = languageId == EnglishUILanguage.IdValue;

			if (textId == ThroughAirwayId)
			{
				return isEngLanguage ? "Through airway" : "Сквозная выработка";
			}

			if (textId == CrossSectionId)
			{
				return isEngLanguage ? "Cross-section:" : "Сечение:";
			}

			if (textId == BlindHeadingId)
			{
				return isEngLanguage ? "Blind heading" : "Тупиковая выработка";
			}

			if (textId == LengthId)
			{
				return isEngLanguage ? "Length:" : "Длина:";
			}

			if (textId == WidthId)
			{
				return isEngLanguage ? "Width:" : "Ширина:";
			}

			if (textId == HeightId)
			{
				return isEngLanguage ? "Height:" : "Высота:";
			}

			if (textId == ExplosiveId)
			{
				return isEngLanguage ? "Explosive" : "Взрывчатое вещество";
			}

			if (textId == MassId)
			{
				return isEngLanguage ? "Mass:" : "Масса:";
			}

			if (textId == FumeEmissionId)
			{
				return isEngLanguage ? "Fume emission:" : "Газовость:";
			}

			if (textId == VentilationId)
			{
				return isEngLanguage ? "Ventilation" : "Проветривание";
			}

			if (textId == PeriodId)
			{
				return isEngLanguage ? "Period:" : "Время:";
			}

			if (textId == BevelId)
			{
				return isEngLanguage ? "45° corner bevel along the airflow" : "Скос угла под 45° по ходу движения воздуха";
			}

			// Keys not listed in TextIds fall through to an empty string rather than null.
			return "";
		}

		#endregion
	}
}
