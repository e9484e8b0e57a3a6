/*
 * Supplies the Russian and English texts for the bulkhead optimal-control section: the
 * participation checkbox label and the minimum-flow label. TextIds yields both GUID keys, and Text
 * returns the string for a key, passing whether the language is English. Any other key resolves to
 * an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

// ReSharper disable CheckNamespace
// ReSharper disable CSharpWarnings::CS1591
namespace BRASAREX.OptimalControl
{
    internal class BulkheadPropsText : IUITextModule
    {
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ParticipatesId;
                yield return MinQId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == ParticipatesId) return "Участвует в управлении".English("Participates in optimal control", isEnglish);
            if (textId == MinQId) return "Мин. расход:".English("Min quantity:", isEnglish);

            return "";
        }

        /// <summary>
        /// Callers look texts up by these values, so both must stay fixed and distinct.
        /// </summary>
        public static readonly Guid ParticipatesId = new Guid("151C56E5-F2CA-4743-9E6E-F484814E2CC8");
        public static readonly Guid MinQId = new Guid("2A8B7C0F-345F-44BB-9659-3A5009CE83EE");
    }
}
