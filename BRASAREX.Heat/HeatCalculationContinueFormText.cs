/*
 * Supplies the continue dialog's captions in English or Russian, looked up by text ID. TextIds
 * lists the seven IDs so the host can discover them. Text maps an ID and a language ID to a
 * string. HeatModule.Load registers the class as an IUITextModule.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class HeatCalculationContinueFormText : IUITextModule
    {
        public static readonly Guid TitleId 
            = new Guid("615e0381-9449-4c38-920c-34b2c74402d7");

        public static readonly Guid ExtraDurationId 
            = new Guid("cfd1bb41-c38e-4b43-9628-c416cd868772");

        public static readonly Guid StartFromId 
            = new Guid("3623ae87-62b8-4137-a50d-8491cfbca676");

        public static readonly Guid LastEndingId 
            = new Guid("e606a1b2-6190-497f-8876-be28c848647d");

        public static readonly Guid SpecifiedTimeId 
            = new Guid("42f8f66b-ecc1-4db1-b9d0-e69dc25b7ffa");

        public static readonly Guid StartTimeId 
            = new Guid("2a1673f9-c25e-4b2a-9651-771c2f663590");

        public static readonly Guid ContinueId 
            = new Guid("cbe1c967-da5e-4087-92be-c9d5f12de5af");
        
        /// <summary>
        /// Yields the seven IDs lazily in declaration order, and each of them has a branch in Text.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return ExtraDurationId;
                yield return StartFromId;
                yield return LastEndingId;
                yield return SpecifiedTimeId;
                yield return StartTimeId;
                yield return ContinueId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language ID other than English gets the Russian string.
            var isEnglish = languageId 
                == EnglishUILanguage.IdValue;

            if (textId == TitleId)
            {
                return isEnglish
                    ? "Continue Simulation"
                    : "Продолжение моделирования";
            }
            
            if (textId == ExtraDurationId)
            {
                return isEnglish
                    ? "Extra duration:"
                    : "Продолжить на:";
            }

            if (textId == StartFromId)
            {
                return isEnglish
                    ? "Start from:"
                    : "Начать с:";
            }

            // Caption for start-from index 0, which continues from the model's data end time.
            if (textId == LastEndingId)
            {
                return isEnglish
                    ? "Last ending"
                    : "С конечного времени";
            }

            // Caption for index 1, which shows the start-time field.
            if (textId == SpecifiedTimeId)
            {
                return isEnglish
                    ? "Specified time"
                    : "С указанного времени";
            }

            if (textId == StartTimeId)
            {
                return isEnglish
                    ? "Start time:"
                    : "Начало:";
            }

            if (textId == ContinueId)
            {
                return isEnglish
                    ? "Continue"
                    : "Продолжить";
            }

            // An ID this module does not know yields an empty string instead of an exception.
            return "";
        }
    }
}
