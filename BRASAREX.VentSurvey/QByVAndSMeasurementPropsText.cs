/*
 * Supplies the Russian and English captions of the velocity and cross-section panel: its field
 * labels and the names of the five cross-section types. The type names are also exposed as an
 * ordered array, which the panel turns into its combo box items, so that array's order decides
 * which index means which type. English is chosen only for the English UI language id; every other
 * language gets Russian.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    internal class QByVAndSMeasurementPropsText : IUITextModule
    {
        public static readonly Guid AirVelocityId = new Guid("c62c3907-0872-457f-9a33-439f13fc3907");
        /// <summary>
        /// The label caption of the cross-section type combo box, distinct from the type names
        /// listed below.
        /// </summary>
        public static readonly Guid CrossSectionTypeId = new Guid("7562572e-22fb-4bd3-9fc4-7f048dc4bb4a");
        public static readonly Guid CrossSectionAreaId = new Guid("d87b260b-fea8-4425-8ff9-dc7ed51becb9");
        public static readonly Guid DiameterId = new Guid("9f6da5f1-7349-4fb0-b123-d9ab3aef9b10");
        public static readonly Guid UserDefinedId = new Guid("afc69a3e-9ada-4cfa-af8c-66778a724ffb");
        public static readonly Guid CircleId = new Guid("b5211c2a-b3b4-4d1c-b275-5562e741fae7");
        public static readonly Guid RectangleId = new Guid("dacced8d-909b-44a9-ada6-82d342ba9743");
        public static readonly Guid TrapeziumId = new Guid("31771000-9804-4c6e-a39c-18829d2dfb1e");
        public static readonly Guid ArcId = new Guid("6ee499de-4b39-4340-b774-dd786e65a12d");

        /// <summary>
        /// Names of the cross-section types in the order of StationCrossSectionTypes.
        /// </summary>
        public static readonly Guid[] CrossSectionTypeIds = { UserDefinedId, CircleId, RectangleId, TrapeziumId, ArcId };

        /// <summary>
        /// The type ids are announced through the array, so a name added there is registered here
        /// without a separate yield.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return AirVelocityId;
                yield return CrossSectionTypeId;
                yield return CrossSectionAreaId;
                yield return DiameterId;
                foreach (var id in CrossSectionTypeIds)
                    yield return id;
            }
        }

        /// <summary>
        /// Each label and each type name is a separate id comparison returning one of two literals.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            bool is_eng = (languageId == EnglishUILanguage.IdValue);

            if (textId == AirVelocityId)
                return is_eng ? "Air velocity:" : "Скорость воздуха:";
            if (textId == CrossSectionTypeId)
                return is_eng ? "Cross-section:" : "Сечение:";
            if (textId == CrossSectionAreaId)
                return is_eng ? "Area:" : "Площадь:";
            if (textId == DiameterId)
                return is_eng ? "Diameter:" : "Диаметр:";
            if (textId == UserDefinedId)
                return is_eng ? "By area" : "По площади";
            if (textId == CircleId)
                return is_eng ? "Circle" : "Круглое";
            if (textId == RectangleId)
                return is_eng ? "Rectangle" : "Прямоугольное";
            if (textId == TrapeziumId)
                return is_eng ? "Trapezium" : "Трапециевидное";
            // The id named Arc maps to the English caption "Arch".
            if (textId == ArcId)
                return is_eng ? "Arch" : "Арочное";

            // An id this module does not own yields an empty string.
            return "";
        }
    }
}
