/*
 * Supplies the English and Russian captions of the smoke spreading parameters form. TextIds names
 * the three ids the module answers for, and Text picks a caption by id and language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Supplies the texts of the smoke spreading parameters form; unknown ids yield an empty string.
    /// </summary>
    internal class SmokeParamsFormText : IUITextModule
    {
        public static readonly Guid TitleId = new Guid("5b0e7c1a-3d2f-4e8b-9a61-0c4d2f7e8a13");
        public static readonly Guid MaxDurationId = new Guid("a9d43f62-71c5-4b0e-8e2d-6f1b3c5a9d47");
        public static readonly Guid ConsiderNotUsedRibsId = new Guid("e2c8b5f4-0a97-4d16-b3e5-8f7a2d1c6b90");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                // Ids are yielded in the order title, duration, unused-airways option, and each
                // read of the property starts a fresh enumeration.
                yield return TitleId;
                yield return MaxDurationId;
                yield return ConsiderNotUsedRibsId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language other than English gets the Russian text.
            bool lang = languageId == EnglishUILanguage.IdValue;

            if (textId == TitleId)
            {
                return lang ? "Smoke spreading parameters" : "Параметры динамического задымления";
            }
            if (textId == MaxDurationId)
            {
                return lang ? "Maximum smoke spreading time, min:" : "Наибольшее время распространения дыма, мин:";
            }
            if (textId == ConsiderNotUsedRibsId)
            {
                return lang ? "Spread smoke via unused airways" : "Распространять дым по неиспользуемым выработкам";
            }

            return "";
        }
    }
}
