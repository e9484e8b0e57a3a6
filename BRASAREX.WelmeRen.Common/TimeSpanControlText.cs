/*
 * Text module that answers two fixed ids, for hours and days, with one-letter unit labels. It
 * returns the English letters when languageId equals EnglishUILanguage.IdValue and the Cyrillic
 * letters for any other language. TextIds lists exactly these two ids, and any other id yields an
 * empty string.
 */
using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    public class TimeSpanControlText : IUITextModule
    {
        public static readonly Guid HoursId = new Guid("6a3059b6-55c9-4814-b626-ee3583f7c757");
        public static readonly Guid DaysId = new Guid("454c8258-ccc7-45a7-b630-aef86394e725");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return HoursId;
                yield return DaysId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == HoursId)
            {
                return isEnglish ? "h" : "ч";
            }

            if (textId == DaysId)
            {
                return isEnglish ? "d" : "д";
            }

            return string.Empty;
        }
    }
}
