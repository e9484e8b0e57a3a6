/*
 * Supplies the English and Russian captions for the diffusion properties dialog, keyed by fixed
 * Guid ids. TextIds lists the twelve ids this module answers for. Text maps an id and a language
 * id to one string: English only when the language id equals EnglishUILanguage.IdValue, and
 * Russian for every other language id. A new caption needs its own Guid here, a yield in TextIds
 * and a branch in Text, or Text returns an empty string for it.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Источник локализованных текстов для диалога свойств диффузии.
	/// </summary>
	internal class EVDATODiffusionPropsText : IUITextModule
	{
		/// <summary>
		/// Each id is a lookup key for Text. Its value must stay distinct from the other ids in
		/// this module, because Text returns the first branch whose id matches.
		/// </summary>
		public static readonly System.Guid ThroughAirwayId = new System.Guid("d4b92c82-8ec6-4148-86a3-a26795b4f8b4");
		public static readonly System.Guid CrossSectionId = new System.Guid("c730fd1f-8d9c-4a3a-bfa1-6dc2b9345074");
		public static readonly System.Guid BlindHeadingId = new System.Guid("d8fafcb7-fb39-4dd1-b0fa-7b1725e3edfe");
		public static readonly System.Guid LengthId = new System.Guid("0d7b8558-1010-4bd6-84ed-579a87b6e939");
		public static readonly System.Guid WidthId = new System.Guid("d665c948-c9da-4247-8a36-b736a2f88676");
		public static readonly System.Guid HeightId = new System.Guid("bc62e5cc-0272-478e-9feb-1c9d35655e7a");
		public static readonly System.Guid ExplosiveId = new System.Guid("bf76cac3-f9bd-4d80-90e5-bd3ec292f289");
		public static readonly System.Guid MassId = new System.Guid("b4dbc1bf-9ace-4cbe-b51e-a8606a56b801");
		public static readonly System.Guid FumeEmissionId = new System.Guid("cd4605b7-2e27-4e10-94a6-a918c2669e73");
		public static readonly System.Guid VentilationId = new System.Guid("add993e1-f14b-46b3-81df-9bf0bcf558fc");
		public static readonly System.Guid PeriodId = new System.Guid("50eb5fe7-a79f-49cc-8bd8-a1b6befa3ad9");
		public static readonly System.Guid BevelId = new System.Guid("a30a4c81-6990-4513-ad43-527a187ebf4d");

		/// <summary>
		/// This is an iterator, so it yields the ids lazily in declaration order each time it is
		/// enumerated. It creates no stored collection.
		/// </summary>
		public IEnumerable<System.Guid> TextIds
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
			// Language selection is two-valued: any id other than the English one, including an
			// unknown or empty Guid, falls through to the Russian text.
			bool isEnglish = languageId == EnglishUILanguage.IdValue;

			// The ids are compared one after another. The cost grows with the number of captions,
			// and the order only matters if two ids were ever equal.
			if (textId == ThroughAirwayId)
				return isEnglish ? "Through airway" : "Сквозная выработка";

			if (textId == CrossSectionId)
				return isEnglish ? "Cross-section:" : "Сечение:";

			if (textId == BlindHeadingId)
				return isEnglish ? "Blind heading" : "Тупиковая выработка";

			if (textId == LengthId)
				return isEnglish ? "Length:" : "Длина:";

			if (textId == WidthId)
				return isEnglish ? "Width:" : "Ширина:";

			if (textId == HeightId)
				return isEnglish ? "Height:" : "Высота:";

			if (textId == ExplosiveId)
				return isEnglish ? "Explosive" : "Взрывчатое вещество";

			if (textId == MassId)
				return isEnglish ? "Mass:" : "Масса:";

			if (textId == FumeEmissionId)
				return isEnglish ? "Fume emission:" : "Газовость:";

			if (textId == VentilationId)
				return isEnglish ? "Ventilation" : "Проветривание";

			if (textId == PeriodId)
				return isEnglish ? "Period:" : "Время:";

			if (textId == BevelId)
				return isEnglish ? "45° corner bevel along the airflow" : "Скос угла под 45° по ходу движения воздуха";

			// An id that no branch recognizes gets an empty string rather than an exception, so a
			// missing caption shows up blank in the UI.
			return "";
		}
	}
}
