/*
 * Supplies the English and Russian captions for the drilling properties panel, keyed by fixed Guid
 * ids. TextIds yields the ten ids in declaration order, and Text returns English only for
 * EnglishUILanguage.IdValue and Russian otherwise. An id that Text does not recognize gets an
 * empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Источник локализованных текстов для диалога свойств секции "Буровые работы".
	/// </summary>
	internal class EVDATODrillingPropsText : IUITextModule
	{
		public static readonly System.Guid WaterContentId = new System.Guid("65a68600-4dbd-47bd-8a73-3808d6588e29");
		public static readonly System.Guid DrillingId = new System.Guid("2d38b355-7a74-4657-9fc2-68da8e5a5c5e");
		public static readonly System.Guid DirectionId = new System.Guid("d49d840a-0cc0-4b50-9691-da2843e0629e");
		/// <summary>
		/// The None, Irrigation and Strong ids label the water content choices. Horizontal, Up and
		/// Down label the drilling direction choices.
		/// </summary>
		public static readonly System.Guid NoneId = new System.Guid("c477d6ec-87bd-4f81-aea3-21d5bdceb862");
		public static readonly System.Guid IrrigationId = new System.Guid("da86830a-9bd6-48ef-ad47-c916b1f07436");
		public static readonly System.Guid StrongId = new System.Guid("ac10ca2c-16bd-4b1c-9c30-3a81b35587ce");
		public static readonly System.Guid HorizontalId = new System.Guid("24117fe7-7f80-4a44-9709-de968d7a3265");
		public static readonly System.Guid UpId = new System.Guid("1903ff22-2e60-4a3d-9405-f345a9316077");
		public static readonly System.Guid DownId = new System.Guid("03339cdb-6cf5-4c97-8c88-b264ecca8a56");
		public static readonly System.Guid RigCountId = new System.Guid("c57767a4-f604-4eb6-a9e7-f11ad0ac78a3");

		public IEnumerable<System.Guid> TextIds
		{
			get
			{
				yield return WaterContentId;
				yield return DrillingId;
				yield return DirectionId;
				yield return NoneId;
				yield return IrrigationId;
				yield return StrongId;
				yield return HorizontalId;
				yield return UpId;
				yield return DownId;
				yield return RigCountId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			bool isEnglish = languageId == EnglishUILanguage.IdValue;

			if (textId == WaterContentId)
				return isEnglish ? "Water content:" : "Обводненность:";

			// DrillingId and DirectionId are two halves of one caption. Because Russian reverses
			// the word order, the first half in Russian is the word for "direction" and the second
			// half is "of drilling".
			if (textId == DrillingId)
				return isEnglish ? "Drilling" : "Направление";

			if (textId == DirectionId)
				return isEnglish ? "direction:" : "бурения:";

			if (textId == NoneId)
				return isEnglish ? "None" : "Отсутствует";

			if (textId == IrrigationId)
				return isEnglish ? "Irrigation" : "Орошение";

			if (textId == StrongId)
				return isEnglish ? "Strong" : "Сильная";

			if (textId == HorizontalId)
				return isEnglish ? "Horizontal" : "Горизонтальное";

			if (textId == UpId)
				return isEnglish ? "Up" : "Восходящее";

			if (textId == DownId)
				return isEnglish ? "Down" : "Нисходящее";

			// This is the last recognized id; anything after it falls through to the empty-string
			// return.
			if (textId == RigCountId)
				return isEnglish ? "Rig count:" : "Число буров:";

			return "";
		}
	}
}
