/*
 * Supplies the Russian and English captions for the bulkhead permeability window, keyed by four
 * fixed GUIDs. TextIds yields the keys this module serves. Text maps a key and a language id to
 * one of the two strings.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirflowCalculation
{
    class BulkheadPermeabilityFormText : IUITextModule
    {
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return BulkheadTypeId;
                yield return PermeabilityId;
                yield return PressureOfDestructionId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Only the English UI language gets English text; every other language id falls
            // through to the Russian strings.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == PressureOfDestructionId)
                return !isEnglish ? "Давление разрушения" : "Pressure of destruction";
            if (textId == TitleId)
                return !isEnglish ? "Воздухопроницаемость глухих перемычек" : "Air Permeability";
            if (textId == BulkheadTypeId)
                return !isEnglish ? "Тип перемычки" : "Equipment";
            if (textId == PermeabilityId)
                return !isEnglish ? "Воздухопроницаемость" : "Permeability";

            // An id this module does not serve yields an empty string rather than an exception.
            return "";
        }

        public static readonly Guid TitleId = new Guid("9E08A77D-2271-4EBD-9916-ADA651444CC5");
        public static readonly Guid BulkheadTypeId = new Guid("D36D0941-3CEA-4358-A6DA-15E94F0A6231");
        public static readonly Guid PermeabilityId = new Guid("391F0835-4925-406D-B5FD-3E95EF52AC92");
        public static readonly Guid PressureOfDestructionId = new Guid("3E474164-8E76-4084-8D15-A5B3B178CCAC");
    }
}
