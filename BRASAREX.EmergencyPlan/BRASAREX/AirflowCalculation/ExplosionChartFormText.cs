/*
 * Supplies the localized captions for the explosion chart window: a title, an Excel export label
 * and three tab headers, each keyed by a fixed GUID. TextIds enumerates exactly those five keys,
 * and Text resolves one key for a given language per call.
 */
using System;

namespace BRASAREX.AirflowCalculation
{
    public sealed class ExplosionChartFormText : BRASAREX.WelmeRen.Common.IUITextModule
    {
        public static readonly Guid TitleId = new Guid("78b0aac0-19c6-468c-816c-07789e845322");
        public static readonly Guid ExportToExcelId = new Guid("bf1a1300-1e62-4115-9497-63621dbc850a");
        public static readonly Guid FirstTabItemId = new Guid("ced7a76e-b1a3-4bd6-b835-1883b6ec4435");
        public static readonly Guid SecondTabItemId = new Guid("42068167-336c-47e6-bb81-95f81c41f79b");
        public static readonly Guid ThirdTabItemId = new Guid("3c769556-641a-4ef5-886f-0ca826dc8076");

        /// <summary>
        /// Yields the five ids lazily in declaration order, and each new enumeration restarts the
        /// iterator from the title id.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return ExportToExcelId;
                yield return FirstTabItemId;
                yield return SecondTabItemId;
                yield return ThirdTabItemId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than English selects the Russian wording, including ids of
            // languages this module does not know, so English is the only way to get the English
            // strings.
            var languageIsRussian = languageId != BRASAREX.WelmeRen.Common.EnglishUILanguage.IdValue;
            if (textId == TitleId)
            {
                return languageIsRussian ? "Параметры взрыва" : "Explosion properties";
            }

            if (textId == ExportToExcelId)
            {
                return languageIsRussian ? "Экспорт в Excel" : "Export to Excel";
            }

            if (textId == FirstTabItemId)
            {
                return languageIsRussian ? "Давление УВ" : "Pressure";
            }

            if (textId == SecondTabItemId)
            {
                return languageIsRussian ? "Выход летучих" : "Volatile release";
            }

            if (textId == ThirdTabItemId)
            {
                return languageIsRussian ? "Скорость УВ и пламени" : "Velocity of PW and Fire";
            }

            // Ids not declared in this class fall through every check and get an empty string
            // instead of an exception.
            return "";
        }
    }
}
