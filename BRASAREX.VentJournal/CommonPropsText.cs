/*
 * Supplies two-language UI labels for three fixed text ids. TextIds yields the ids, and Text maps
 * a text id and a language id to a label. The English string is returned only when the language id
 * equals EnglishUILanguage.IdValue; any other language gets the Russian one.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.VentJournal
{
    class CommonPropsText : IUITextModule
    {
        public static readonly Guid MaxWorkersPedDayId = new Guid("d3d00a9d-7940-4e09-b85c-2e9e8a633f1e");
        public static readonly Guid MaxOreProductionId = new Guid("a696ef8e-d1b9-4fe4-9354-c49d332d1697");
        public static readonly Guid EmployeeInChargeId = new Guid("407dfb7f-2404-48cd-8b21-33e6757b8c7c");

        /// <summary>
        /// Lazily yields all three ids on each enumeration, in an order that differs from the field
        /// declarations.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return MaxWorkersPedDayId;
                yield return EmployeeInChargeId;
                yield return MaxOreProductionId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than the English one selects the Russian text.
            bool english = languageId == EnglishUILanguage.IdValue;

            // An id that is not one of the three falls through to an empty string rather than
            // throwing.
            if (textId == MaxWorkersPedDayId)
            {
                if (!english)
                    return "Максимальное число рабочих за смену";
                else
                    return "Maximum workers per day";
            }
            else if (textId == MaxOreProductionId)
            {
                if (!english)
                    return "Максимальная суточная добыча";
                else
                    return "Maximum ore production";
            }
            else if (textId == EmployeeInChargeId)
            {
                if (!english)
                    return "Ответственный:";
                else
                    return "Employee in charge:";
            }
            else
                return "";
        }
    }
}
