/*
 * Supplies Russian and English captions for the dust panel's labels and airway-type options, keyed
 * by fixed GUIDs. TextIds announces the five ids this module answers, and Text turns an id plus a
 * language id into a string.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirRequirements
{
    internal class DustPropsText : IUITextModule
    {
        public static readonly Guid CrossSectionAreaId = new Guid("a01a5ad4-8328-4a73-894e-5509616b9413");
        public static readonly Guid RibTypeId = new Guid("9697379e-adb5-4087-8725-9d79677c663c");
        public static readonly Guid StopeId = new Guid("7cbe8cb1-7353-4d9b-80a3-0f6fbe678f5e");
        public static readonly Guid HeadingId = new Guid("fbe2f963-167d-413d-8fbb-1edcf0b50f1e");
        public static readonly Guid PermanentId = new Guid("c6aa88ea-20e3-45e2-832b-d822087dcfd9");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                // Yields lazily the same five ids that Text has branches for.
                yield return CrossSectionAreaId;
                yield return RibTypeId;
                yield return StopeId;
                yield return HeadingId;
                yield return PermanentId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // English only on an exact match with EnglishUILanguage.IdValue; every other language
            // id gets the Russian text.
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == CrossSectionAreaId)
                return !isEnglish ? "Сечение:" : "Cross-section:";

            if (textId == RibTypeId)
                return !isEnglish ? "Тип выработки:" : "Airway type:";

            if (textId == StopeId)
                return !isEnglish ? "Очистная" : "Stope";

            if (textId == HeadingId)
                return !isEnglish ? "Подготовительная" : "Heading";

            if (textId == PermanentId)
                return !isEnglish ? "Поддерживаемая" : "Permanent airway";

            // An unknown id yields an empty string rather than an exception.
            return "";
        }
    }
}
