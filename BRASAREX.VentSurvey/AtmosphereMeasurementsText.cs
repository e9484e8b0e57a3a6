/*
 * Supplies the Russian and English captions of the atmosphere pressure measurements form through
 * the IUITextModule contract. TextIds lists every id this module answers for, and Text maps an id
 * and a language id to one caption. The ids are fixed GUIDs exposed as static fields, so callers
 * look a caption up by field rather than by string. Only the English UI language id selects
 * English; every other language id gets the Russian text.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
    /// <summary>
    /// Russian and English texts for the atmosphere pressure measurements form.
    /// </summary>
    internal class AtmosphereMeasurementsText : IUITextModule
    {
        /// <summary>
        /// Every id answered by Text must also appear here; an id answered by Text but left out of
        /// this list is not announced by the module.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TitleId;
                yield return StandardPressureId;
                yield return ElevationId;
                yield return DensityId;
                yield return DateId;
                yield return PressureId;
                yield return AddId;
                yield return DeleteId;
            }
        }

        /// <summary>
        /// Works as a chain of id comparisons, each picking one of two literals by the language
        /// flag, so the order of the checks does not matter as long as the ids stay distinct.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // The comparison is against the English id only, so an unknown or default language id
            // falls through to the Russian branch of every caption.
            var isEnglishUILanguage = languageId == EnglishUILanguage.IdValue;

            if (textId == TitleId)
                return !isEnglishUILanguage ? "Замеры атмосферного давления" : "Atmosphere pressure measurements";
            if (textId == StandardPressureId)
                return !isEnglishUILanguage ? "Стандартное атмосферное давление:" : "Standard atmosphere pressure:";
            if (textId == ElevationId)
                return !isEnglishUILanguage ? "Отметка поверхности:" : "Surface elevation:";
            if (textId == DensityId)
                return !isEnglishUILanguage ? "Плотность воздуха:" : "Air density:";
            if (textId == DateId)
                return !isEnglishUILanguage ? "Дата:" : "Date:";
            if (textId == PressureId)
                return !isEnglishUILanguage ? "Давление:" : "Pressure:";
            if (textId == AddId)
                return !isEnglishUILanguage ? "Добавить" : "Add";
            if (textId == DeleteId)
                return !isEnglishUILanguage ? "Удалить" : "Delete";

            // An id this module does not own gets an empty string rather than an exception.
            return "";
        }

        /// <summary>
        /// These GUIDs identify the texts, so changing one breaks every lookup made with the old
        /// value.
        /// </summary>
        public static readonly Guid TitleId = new("2737a10b-8e07-4bee-b87b-013645589e08");
        public static readonly Guid StandardPressureId = new("db4d25b0-d298-44c0-a368-3a9bdd19d9ac");
        public static readonly Guid ElevationId = new("f54bab65-cb8e-4c0d-b32e-47387f1687e8");
        public static readonly Guid DensityId = new("8bd916d6-ea9c-420d-916a-048816e2d02b");
        public static readonly Guid DateId = new("2f0e7c89-6a9a-41d1-a841-3a65953fe104");
        public static readonly Guid PressureId = new("6e565310-b0cf-461e-b84c-88713785584e");
        public static readonly Guid AddId = new("c00da5e0-f3b8-4e54-947a-0d111b379362");
        public static readonly Guid DeleteId = new("ed109146-5c84-4dd9-9fa9-932db4798826");
    }
}
