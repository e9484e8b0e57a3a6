/*
 * Supplies the labels for the fire temperature panel in English or Russian, each keyed by a Guid.
 * TextIds yields the five ids, and Text maps each id to its pair of strings.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    class FirePropsText : IUITextModule
    {
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return DefinedId;
                yield return ByPowerId;
                yield return ByHandId;
                yield return FireTemperatureId;
                yield return FireEnergyReleaseId;
            }
        }

        /// <summary>
        /// Only the English language id yields English; any other language yields Russian. An id
        /// not matched here returns an empty string.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == DefinedId)
                return isEnglish ? "Defined:" : "Задается:";
            if (textId == ByPowerId)
                return isEnglish ? "By power" : "Мощностью";
            if (textId == ByHandId)
                return isEnglish ? "Manually" : "Вручную";
            if (textId == FireTemperatureId)
                return isEnglish ? "Fire temperature:" : "Температура пожара:";
            if (textId == FireEnergyReleaseId)
                return isEnglish ? "Fire power:" : "Мощность пожара:";

            return string.Empty;
        }

        /// <summary>
        /// This DefinedId belongs to this module only. The gas emission module defines its own
        /// DefinedId with a different value, even though the texts match.
        /// </summary>
        public static readonly Guid DefinedId = new Guid("41b02d82-1b8a-4d92-a08f-5d38c5a56c76");
        public static readonly Guid ByPowerId = new Guid("b458b806-701b-4f9b-8060-965f0a63a1e8");
        public static readonly Guid ByHandId = new Guid("bed85c65-88ac-45b6-9054-bcaf58908ffe");
        public static readonly Guid FireTemperatureId = new Guid("ae51fb07-3234-4a29-952a-685853cbf2c6");
        public static readonly Guid FireEnergyReleaseId = new Guid("33300a2b-cba8-4f30-9cd1-f4b342d8a5d6");
    }
}
