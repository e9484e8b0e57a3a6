/*
 * Supplies English and Russian label strings for the rib general-properties section, keyed by
 * fixed Guid ids. TextIds lists the ten ids this module answers for, and Text maps an id plus a
 * language id to a label. Callers look texts up through the public static id fields.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    class RibGeneralPropsSectionText : IUITextModule
    {
        /// <summary>
        /// Text compares against these same fields, so a new id also needs a yield in TextIds and a
        /// branch in Text to produce a label.
        /// </summary>
        public static readonly Guid RibNameId = new Guid("109cbb32-c28c-4259-898b-758e25c7acfa");
        public static readonly Guid RibNumberId = new Guid("0172f628-0442-462d-a6b1-aeb003f85edf");
        public static readonly Guid RibThicknessId = new Guid("9beede1b-8806-4ed9-b81a-fe8a01da5979");
        public static readonly Guid RibBorderId = new Guid("346ca368-605c-4b75-a787-d5133cb5162b");
        public static readonly Guid VerticalOpeningId = new Guid("08d8d9ff-0bd0-476d-a938-7c3b85a7e79b");
        public static readonly Guid ToBeConstructedId = new Guid("59141f07-674c-49be-8417-b03d8987ff7b");
        public static readonly Guid PreserveColorsId = new Guid("e5e62c5f-1b32-46b8-9084-420aee3be0a3");
        public static readonly Guid LayerId = new Guid("272b5154-6a67-418b-939a-ba72ad242253");
        public static readonly Guid AppearanceId = new Guid("f2acc4db-f530-440f-a6ef-65038016d779");
        public static readonly Guid DisappearanceId = new Guid("c9d326fc-4a2a-4e18-9250-c2884e56785a");

        public IEnumerable<Guid> TextIds
        {
            // Yields the ids lazily, in declaration order, one for each static field above.
            get
            {
                yield return RibNameId;
                yield return RibNumberId;
                yield return RibThicknessId;
                yield return RibBorderId;
                yield return VerticalOpeningId;
                yield return ToBeConstructedId;
                yield return PreserveColorsId;
                yield return LayerId;
                yield return AppearanceId;
                yield return DisappearanceId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than English gets the Russian strings; for example, an unknown
            // language id with RibNameId returns "Название:".
            var english = languageId == EnglishUILanguage.IdValue;

            if (textId == RibNameId) return english ? "Name:" : "Название:";
            if (textId == RibNumberId) return english ? "Number:" : "Номер:";
            if (textId == RibThicknessId) return english ? "Thickness:" : "Ширина:";
            if (textId == RibBorderId) return english ? "Border:" : "Граница:";
            if (textId == VerticalOpeningId) return english ? "Vertical opening" : "Вертикальная выработка (ходок)";
            if (textId == ToBeConstructedId) return english ? "To be constructed" : "Пунктирная граница";
            if (textId == PreserveColorsId ) return english ? "Preserves default colors" : "Игнорировать цвет слоя";
            if (textId == LayerId) return english ? "Layer:" : "Слой:";
            if (textId == AppearanceId) return english ? "Appearance:" : "Появление:";
            if (textId == DisappearanceId) return english ? "Disappearance:" : "Исчезновение:";

            // An id not handled above, such as one belonging to another module, gets an empty
            // string rather than null.
            return "";
        }
    }
}
