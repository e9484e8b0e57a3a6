/*
 * Supplies the Russian and English texts for the calculation progress window, keyed by fixed
 * GUIDs. TextIds lists the five keys this module serves. Text maps a key and a language id to its
 * string, passing whether that id is the English UI language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

// ReSharper disable CheckNamespace
// ReSharper disable CSharpWarnings::CS1591
namespace BRASAREX.OptimalControl
{
    internal class AirControlCalculationFormText : IUITextModule
    {
        /// <summary>
        /// Yielded lazily in the same set as the branches in Text; any id added here needs a
        /// matching branch there, or it resolves to an empty string.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return CalculationFailedId;
                yield return ElapsedTimeId;
                yield return IterationCountId;
                yield return CurrentErrorId;
                yield return FanPressureId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Only the English UI language id counts as English; every other language id is
            // treated as not English.
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            // Each branch pairs the Russian string with its English counterpart through English,
            // passing isEnglish.
            if (textId == CalculationFailedId) return "Не удалось выполнить расчет".English("Calculation failed", isEnglish);
            if (textId == ElapsedTimeId) return "Затрачено:".English("Elapsed time:", isEnglish);
            if (textId == IterationCountId) return "Итераций:".English("Iterations:", isEnglish);
            if (textId == CurrentErrorId) return "Невязка:".English("Current error:", isEnglish);
            if (textId == FanPressureId) return "Напор:".English("Fan pressure:", isEnglish);

            // Unknown ids resolve to an empty string instead of throwing.
            return "";
        }

        /// <summary>
        /// Callers look texts up by these values, so each must stay fixed and distinct from the
        /// others.
        /// </summary>
        public static readonly Guid CalculationFailedId = new Guid("B915A21F-D9FA-457F-9093-C555AF2122B3");
        public static readonly Guid ElapsedTimeId = new Guid("586A9F11-4B74-4F47-8570-D670AB4E8A52");
        public static readonly Guid IterationCountId = new Guid("ED4BE068-8E85-4E03-9371-9FD4BF248B16");
        public static readonly Guid CurrentErrorId = new Guid("9BA052D0-64F4-478A-80A5-B51F4A29B43F");
        public static readonly Guid FanPressureId = new Guid("6DF9B1C0-E103-4BF1-957B-6F1D891CA490");
    }
}
