/*
 * Supplies the English and Russian captions of the pipe ribbon tab. TextIds lists the five ids
 * this module answers for, and Text maps an id and a language id to a caption.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    class PipeRibbonTabText : IUITextModule
    {
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return RibbonHeaderId;
                yield return CalculationId;
                yield return SimulateWaterFlowId;
                yield return SimulateWaterTooltipFlowId;
                yield return EditParametersId;
            }
        }

        public String Text(Guid textId, Guid languageId)
        {
            // Any language id other than English gets the Russian text.
            var isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == RibbonHeaderId) return isEnglish ? "Pipes" : "Трубы";
            if (textId == CalculationId) return isEnglish ? "Calculation" : "Расчет";
            if (textId == SimulateWaterFlowId) return isEnglish ? "Simulate Water Flow" : "Моделирование течения воды";
            if (textId == SimulateWaterTooltipFlowId) return isEnglish ? "Simulates water flow in pipes inside airways and calculates water flow quantities." : "Моделировать течение воды в трубопроводах у выработок и вычислить модельные расходы воды.";
            if (textId == EditParametersId) return isEnglish ? "Edit parameters" : "Настроить параметры";

            // An id not handled here gives an empty string rather than null or an exception.
            return "";
        }

        /// <summary>
        /// Each id here is listed in TextIds and has a branch in Text, so a new id needs both.
        /// </summary>
        public static readonly Guid RibbonHeaderId = new Guid("ddd46e7c-4c3d-4ce9-b054-06c2edeacfb0");
        public static readonly Guid CalculationId = new Guid("97c07e3e-7105-4d1d-8681-5b90f7474027");
        public static readonly Guid SimulateWaterFlowId = new Guid("fb3a637e-f12d-49a9-bd8b-b909d38d33ed");
        public static readonly Guid SimulateWaterTooltipFlowId = new Guid("2b2e1501-6775-4f1c-bf3d-a557a83f495d");
        public static readonly Guid EditParametersId = new Guid("aae8b9c9-50fb-4ce0-b228-2286ec6e3eb1");
    }
}
