/*
 * Supplies the captions for the duct property controls in Russian or English, keyed by fixed Guid
 * ids. TextIds lists all twelve ids, and Text looks one of them up for a given language id.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirRequirements
{
    internal class DuctPropsText : IUITextModule
    {
        /// <summary>
        /// Yields every id that Text recognizes, one per caption, so a caller can enumerate this
        /// module's texts.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TotalLengthId; yield return SectionLengthId; yield return DiameterId; yield return Turns90Id; yield return Turns45Id;
                yield return TypeId; yield return FlexibleId; yield return RigidId;
                yield return DeteriorationId; yield return StrongId; yield return AverageId; yield return NoneId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Only the English language id selects English; every other language id, including
            // unknown ones, gets Russian.
            var rus = languageId != EnglishUILanguage.IdValue;

            // Ids are tested one after another, and the first match returns its caption.
            if (textId == TotalLengthId) return rus ? "Общая длина:" : "Total length:";
            if (textId == SectionLengthId) return rus ? "Длина звена:" : "Section length:";
            if (textId == DiameterId) return rus ? "Диаметр:" : "Diameter:";
            if (textId == Turns90Id) return rus ? "Повороты на 90°:" : "90° turns:";
            if (textId == Turns45Id) return rus ? "Повороты на 45°:" : "45° turns:";
            if (textId == TypeId) return rus ? "Тип:" : "Type:";
            if (textId == FlexibleId) return rus ? "Гибкий" : "Flexible";
            if (textId == RigidId) return rus ? "Жесткий" : "Rigid";
            if (textId == DeteriorationId) return rus ? "Изношенность:" : "Deterioration:";
            if (textId == NoneId) return rus ? "Отсутствует" : "None";
            if (textId == StrongId) return rus ? "Сильная" : "Strong";
            if (textId == AverageId) return rus ? "Средняя" : "Average";

            // An id that is not in this module gives an empty string rather than an exception.
            return "";
        }

        #region duct text ids
        /// <summary>
        /// Fixed values, so the same caption keeps the same id on every run; each id appears both
        /// in TextIds and in Text.
        /// </summary>
        public static readonly Guid TotalLengthId = new Guid("965388d1-aff2-4fa5-8d02-cb66160a562e");
        public static readonly Guid SectionLengthId = new Guid("466c75ef-0be0-4b8a-9611-fd6afb82bb96");
        public static readonly Guid DiameterId = new Guid("883ab26f-6fc2-46c3-9d09-77db5956c4c7");
        public static readonly Guid Turns90Id = new Guid("2a844609-7def-473e-b96a-a3d2846f15a9");
        public static readonly Guid Turns45Id = new Guid("bd4da560-57ea-48f0-b59d-ebc28fdc53bd");
        public static readonly Guid TypeId = new Guid("21e9441c-f17a-453c-a249-e2a8af999a99");
        public static readonly Guid FlexibleId = new Guid("ea590fe7-158e-46b6-b7b6-1aac997dbecc");
        public static readonly Guid RigidId = new Guid("c7f7b2e0-4385-4743-8fa8-32265b81fa95");
        public static readonly Guid DeteriorationId = new Guid("949e7e7e-6c56-4809-a8d1-282e91266339");
        public static readonly Guid StrongId = new Guid("8787fd48-ad36-48c9-8ebb-4ef949cc3ab2");
        public static readonly Guid AverageId = new Guid("5967b570-3e49-4e9c-927e-3224dcd05f2f");
        public static readonly Guid NoneId = new Guid("1b29d9d9-d5e3-4c5e-bda4-0885d6b91959");
        #endregion
    }
}
