/*
 * Supplies the Russian and English texts for the pressure distribution parameters form. TextIds
 * yields the four Guid keys this module answers, and Text maps a key plus a language id to a
 * string. Any language other than the English UI language gets Russian, and an unknown key gets an
 * empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    internal class PressureDistributionParamsFormText : IUITextModule
    {
        public IEnumerable<Guid> TextIds
        {
            get
            {
                // Every id yielded here needs a matching branch in Text; an id listed here without
                // one would resolve to an empty string.
                yield return UseResistancesId;
                yield return UseResistancesTooltipId;
                yield return MinNonZeroQ;
                yield return MaxRibResistanceQ;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // The language is compared once. Any id that is not EnglishUILanguage.IdValue,
            // including an unrecognised one, falls through to the Russian text.
            var isEnglishUILanguage = languageId == EnglishUILanguage.IdValue;

            if (textId == UseResistancesId)
            {
                return !isEnglishUILanguage ? "Учитывать проектные сопротивления" : "Use resistances defined by design";
            }
            if (textId == UseResistancesTooltipId)
            {
                return !isEnglishUILanguage
                    ? "Учет проектного сопротивления выработок позволяет распределять перепады давления так, чтобы максимальное падение давление приходилось по возможности на выработки с наибольшими проектными аэродинамическими сопротивлениями."
                    : "Turning this option on means configuring the algorithm in such a way that it assigns large pressures drops to those airways that have large resistances defined by design.";
            }
            
            if (textId == MinNonZeroQ)
            {
                return !isEnglishUILanguage ? "Мин. ненулевой Q:" : "Min non-zero Q:";
            }            
            if (textId == MaxRibResistanceQ)
            {
                return !isEnglishUILanguage ? "Макс. сопротивление:" : "Max resistance:";
            }                        
            
            // Unmatched keys return an empty string rather than null or an exception.
            return "";
        }

        /// <summary>
        /// Text matches keys by these exact values, so each must stay unique within this module.
        /// </summary>
        public static readonly Guid UseResistancesId = new("ffa29ce5-6de7-4c5e-af74-0835a04f1d42");
        public static readonly Guid UseResistancesTooltipId = new("041b9769-7237-4c4a-b07b-c154fc12f47d");
        public static readonly Guid MinNonZeroQ = new("2731b5c3-d8ce-4990-8fd6-79d6aefca081");
        public static readonly Guid MaxRibResistanceQ = new("97fa44df-84c1-4c5b-8fa2-a0bf6e468ae0");
    }
}
