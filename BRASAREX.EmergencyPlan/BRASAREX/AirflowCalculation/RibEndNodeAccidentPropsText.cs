/*
 * Supplies localized text for two labels, a calculated-parameters heading and an
 * explosion-pressure caption, each addressed by a fixed GUID. TextIds lists both ids. Text uses
 * the English table when the language id equals the English UI language id, and the Russian table
 * for every other language id.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class RibEndNodeAccidentPropsText: IUITextModule
    {
        #region Variables

        public static readonly Guid
            CalculatedParamsId = new Guid("b09f2173-e589-4d0f-87ab-ce1cb6aba625");

        public static readonly Guid
            PressureAfterExplosionId = new Guid("892c8269-6460-4b20-8bc6-55d1cdd4ecfd");

        /// <summary>
        /// Both dictionaries must contain both ids. Text indexes them directly, so a missing key
        /// would throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<Guid, string>
            NameToTextMappingInEnglish = new Dictionary<Guid, string>
            {
                { CalculatedParamsId, "Calculated Parameters" },
                { PressureAfterExplosionId, "Explosion pressure:" }
            };

        private static readonly Dictionary<Guid, string>
            NameToTextMapping = new Dictionary<Guid, string>
            {
                { CalculatedParamsId, "Вычисленные параметры" },
                { PressureAfterExplosionId, "Давление взрыва:" }
            };

        #endregion

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return CalculatedParamsId;
                yield return PressureAfterExplosionId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == CalculatedParamsId)
            {
                return isEnglish ? NameToTextMappingInEnglish[CalculatedParamsId] : NameToTextMapping[CalculatedParamsId];
            }

            if (textId == PressureAfterExplosionId)
            {
                return isEnglish ? NameToTextMappingInEnglish[PressureAfterExplosionId] : NameToTextMapping[PressureAfterExplosionId];
            }

            // Unknown text ids give an empty string instead of an exception.
            return string.Empty;
        }
    }
}
