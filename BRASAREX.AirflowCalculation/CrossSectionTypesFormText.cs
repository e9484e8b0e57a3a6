/*
 * Supplies the English and Russian captions for the cross-section types form, each keyed by a
 * fixed Guid. TextIds enumerates every key this module serves, and Text maps a key and a language
 * to its caption.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class CrossSectionTypesFormText : IUITextModule
    {
        /// <summary>
        /// Each key is listed once in TextIds and has its own branch in Text.
        /// </summary>
        public static readonly Guid TitleId = new Guid("86366aec-fc82-4ac9-a671-b6bad92862eb");
        public static readonly Guid DeleteTooltipId = new Guid("7adc11a3-5099-4fe1-b9b7-eeff1a837471");
        public static readonly Guid DisplayNameId = new Guid("4cd7d77a-5444-4f42-965e-dd3bee69db81");
        public static readonly Guid SpecifyNameId = new Guid("76834e40-89c3-4fa4-bed3-82d6af74bee0");
        public static readonly Guid PSquareSTooltipId = new Guid("56e02652-8425-4a7e-b2ed-0e3e95b8e52e");
        public static readonly Guid MinAreaId = new Guid("b46c46e9-ccc1-4747-a174-76d4ca2bbb5b");
        public static readonly Guid MaxAreaId = new Guid("e66b7ce4-31d1-4c43-8dd2-9bab36f2c8a4");
        public static readonly Guid AddId = new Guid("22179ab8-ead4-418e-ad34-5c918dc948c2");

        /// <summary>
        /// Yields lazily in declaration order, and each enumeration starts over.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return DeleteTooltipId;
                yield return DisplayNameId;
                yield return SpecifyNameId;
                yield return PSquareSTooltipId;
                yield return MinAreaId;
                yield return MaxAreaId;
                yield return AddId;
            }
        }

        /// <summary>
        /// Checks the keys one by one and returns at the first match.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English, including an unknown one, falls back to the Russian
            // text.
            var isEnglish = languageId == EnglishUILanguage.IdValue;
            if (textId == TitleId) return isEnglish ? "Cross-Section Types" : "Типы поперечных сечений";
            if (textId == DeleteTooltipId) return isEnglish ? "Delete this cross-section type" : "Удалить тип поперечного сечения";
            if (textId == DisplayNameId) return isEnglish ? "Display Name" : "Название";
            if (textId == SpecifyNameId) return isEnglish ? "Type the name of a new cross-section type" : "Укажите название нового типа";
            // Tooltip for the P/√S value, the perimeter divided by the square root of the area.
            if (textId == PSquareSTooltipId) return isEnglish ? "Ratio of the perimeter to the square root of the area" : "Отношение периметра к корню из площади поперечного сечения";
            if (textId == MinAreaId) return isEnglish ? "Minimum allowable area" : "Минимальная допустимая площадь поперечного сечения";
            if (textId == MaxAreaId) return isEnglish ? "Maximum allowable area" : "Максимальная допустимая площадь поперечного сечения";
            if (textId == AddId) return isEnglish ? "Import" : "Импорт";

            // An id not handled here gets an empty string, not null.
            return "";
        }
    }
}
