using System;
using System.Collections.Generic;

namespace BRASAREX.AirRequirements {

	/// <summary>
	/// Contains the UI text in English and local languages
	/// </summary>
	internal class PrineRiaDrillingPropsText : BRASAREX.WelmeRen.Common.IUITextModule {

		/// <summary>
		/// Water content
		/// </summary>
		public static readonly Guid WaterContentId = new Guid("65a68600-4dbd-47bd-8a73-3808d6588e29");

		/// <summary>
		/// Drilling
		/// </summary>
		public static readonly Guid DrillingId = new Guid("2d38b355-7a74-4657-9fc2-68da8e5a5c5e");

		/// <summary>
		/// Drilling direction
		/// </summary>
		public static readonly Guid DirectionId = new Guid("d49d840a-0cc0-4b50-9691-da2843e0629e");

		/// <summary>
		/// None
		/// </summary>
		public static readonly Guid NoneId = new Guid("c477d6ec-87bd-4f81-aea3-21d5bdceb862");

		/// <summary>
		/// Irrigation
		/// </summary>
		public static readonly Guid IrrigationId = new Guid("da86830a-9bd6-48ef-ad47-c916b1f07436");

		/// <summary>
		/// Strong
		/// </summary>
		public static readonly Guid StrongId = new Guid("ac10ca2c-16bd-4b1c-9c30-3a81b35587ce");

		/// <summary>
		/// Horizontal
		/// </summary>
		public static readonly Guid HorizontalId = new Guid("24117fe7-7f80-4a44-9709-de968d7a3265");

		/// <summary>
		/// Up
		/// </summary>
		public static readonly Guid UpId = new Guid("1903ff22-2e60-4a3d-9405-f345a9316077");

		/// <summary>
		/// Down
		/// </summary>
		public static readonly Guid DownId = new Guid("03339cdb-6cf5-4c97-8c88-b264ecca8a56");

		/// <summary>
		/// Rig count
		/// </summary>
		public static readonly Guid RigCountId = new Guid("c57767a4-f604-4eb6-a9e7-f11ad0ac78a3");

		/// <summary>
		/// The UI text Ids defined here
		/// </summary>
		public IEnumerable<Guid> TextIds {
			// Only the ids listed here are offered for lookup, so a new id needs an entry here as
			// well as a branch in Text.
			get {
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

		/// <summary>
		/// Returns display text based on Id of the text and Id of the current language.
		/// </summary>
		/// <param name="textId">Id of the text</param>
		/// <param name="languageId">Id of the language</param>
		/// <returns>Display text of the specified language</returns>
		public string Text(Guid textId, Guid languageId) {

			// Any language other than English gets the Russian text.
			var english = languageId == BRASAREX.WelmeRen.Common.EnglishUILanguage.IdValue;

			if (textId == WaterContentId) {

				return english ? "Water content:" : "Обводненность:";

			} else if (textId == DrillingId) {

				// DrillingId and DirectionId are the two halves of one label, shown in that order.
				// Each Russian half is worded to fit that order, so it does not translate the
				// English half on its own.
				return english ? "Drilling" : "Направление";

			} else if (textId == DirectionId) {

				return english ? "direction:" : "бурения:";

			} else if (textId == NoneId) {

				return english ? "None" : "Отсутствует";

			} else if (textId == IrrigationId) {

				return english ? "Irrigation" : "Орошение";

			} else if (textId == StrongId) {

				return english ? "Strong" : "Сильная";

			} else if (textId == HorizontalId) {

				return english ? "Horizontal" : "Горизонтальное";

			} else if (textId == UpId) {

				return english ? "Up" : "Восходящее";

			} else if (textId == DownId) {

				return english ? "Down" : "Нисходящее";

			} else if (textId == RigCountId) {

				return english ? "Rig count:" : "Число буров:";

			} else {

				// An unknown id gives empty text rather than an error.
				return "";
			}
		}
	}
}
