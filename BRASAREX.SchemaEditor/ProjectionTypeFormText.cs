/*
 * Supplies the English and Russian captions of the projection type form, keyed by fixed GUIDs.
 * TextIds lists every key this module handles, and Text returns the caption for a given key and
 * language. It returns the English string when the language id equals EnglishUILanguage.IdValue,
 * the Russian one for any other id, and an empty string for an unknown key.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
	/// <summary>
	/// Текст формы "Вид проекции".
	/// </summary>
	internal class ProjectionTypeFormText : IUITextModule
	{
		/// <summary>
		/// Text matches on these exact values, so each id must keep its value. Each one also needs
		/// both an entry in TextIds and a branch in Text.
		/// </summary>
		public static readonly Guid ProjectionTypeId = new Guid("fc4446b4-3afa-4bc8-b2d8-fe892af00ca8");
		public static readonly Guid OverheadAngleId = new Guid("2a8887b7-85e1-4026-9077-a19d024904e9");
		public static readonly Guid OZDistortionId = new Guid("aebd239c-778c-4b16-bbfb-d7c69b32b3fe");
		public static readonly Guid LayerElevationDisplayId = new Guid("a50aa3cb-cb7b-420f-a21b-f840fad64c4a");

        public static readonly Guid NextId = new Guid("ece4aebe-e0e0-41bb-bfef-306b08d843ac");
		public static readonly Guid BackId = new Guid("f25b0923-553c-416d-a1ff-1b4673ee8351");

		public static readonly Guid ParallelProjectionId = new Guid("7da5b31f-c70d-48b4-bfb5-3669b07b7293");
        public static readonly Guid ObliqueProjectionId = new Guid("9d552872-67c3-4e61-97d5-629bfd2138c3");

        public static readonly Guid AngleBetweenOYAndOXId = new Guid("bdd3cd46-77e7-4d1c-95ed-77abb58dfc3f");
        public static readonly Guid OYDistortionId = new Guid("0678279d-c168-4733-8e16-e46e7156ab14");

        public static readonly Guid RotateAirwaysId = new Guid("5fe08003-e9be-46ba-98b5-5757d021580c");
        public static readonly Guid AirwaysId = new Guid("ac6e43de-4b82-4d87-b543-2a406eeeb2d5");

        /// <summary>
        /// Yields all twelve ids declared above, each exactly once. They are grouped in an order
        /// that differs from the order of declaration.
        /// </summary>
        public IEnumerable<Guid> TextIds
		{
			get
			{
				yield return ProjectionTypeId;
                yield return OverheadAngleId;
                yield return OZDistortionId;

                yield return NextId;
                yield return BackId;

                yield return ParallelProjectionId;
                yield return ObliqueProjectionId;

                yield return AngleBetweenOYAndOXId;
                yield return OYDistortionId;

                yield return RotateAirwaysId;
                yield return AirwaysId;

                yield return LayerElevationDisplayId;
			}
		}

		public string Text(Guid textId, Guid languageId)
		{
			// Any language id other than English falls through to the Russian text.
			bool isEng = languageId == EnglishUILanguage.IdValue;
			// The branches are checked in order, one per id, and the chain ends with an empty
			// string for any id not listed.
			if (textId == ProjectionTypeId) return isEng ? @"Projection Type" : @"Тип проекции";
			else if (textId == OverheadAngleId) return isEng ? @"Overhead angle:" : @"Угол наклона:";
			else if (textId == NextId) return isEng ? @"Next" : @"Далее";
			else if (textId == BackId) return isEng ? @"Back" : @"Назад";
			else if (textId == ParallelProjectionId) return isEng ? @"Parallel projection" : @"Прямоугольная проекция";
            else if (textId == ObliqueProjectionId) return isEng ? @"Oblique projection" : @"Косоугольная проекция";
            else if (textId == AngleBetweenOYAndOXId) return isEng ? @"Angle between OY and OX:" : @"Угол между OY и OX:";
            else if (textId == OYDistortionId) return isEng ? @"Distortion along OY:" : @"Искажение вдоль OY:";
            else if (textId == RotateAirwaysId) return isEng ? "Rotate existing airways" : "Повернуть сущест-ие выработки";
            else if (textId == AirwaysId) return isEng ? @"Airways" : @"Выработки";
            else if (textId == OZDistortionId) return isEng ? @"Distortion along OZ:" : @"Искажение вдоль оси OZ:";
            else if (textId == LayerElevationDisplayId) return isEng ? @"Align the display of elevation markers" : @"Выравнивать отображение высотных отметок";
            else return "";
		}
	}
}
