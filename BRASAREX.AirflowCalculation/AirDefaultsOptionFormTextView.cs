/*
 * Supplies the English or Russian labels of the air defaults options form. The labels fall into
 * four groups: airway defaults, end node defaults, fan defaults and ventilation modes. Each group
 * has a heading id followed by ids for its field labels, whose texts end with a colon. TextIds
 * enumerates all eleven ids, and Text maps each one to its string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class AirDefaultsOptionFormTextView : IUITextModule
    {
        /// <summary>
        /// Heading of the airway group; RibCrossAreaId and RibAlphaId are its field labels.
        /// </summary>
        public static readonly Guid DefaultRibParamsId = new Guid("3ccb8fb4-ac21-4538-9b69-326971f6cda6");
        /// <summary>
        /// Each id is a fixed key for one label; changing a value disconnects every lookup that
        /// uses it.
        /// </summary>
        public static readonly Guid RibCrossAreaId = new Guid("300ec9d5-42b9-4c94-8012-e5e262273dba");
        public static readonly Guid RibAlphaId = new Guid("45c1fe0e-7bff-4c54-9a58-6de887aefdf7");

        /// <summary>
        /// End node group: one heading and the corrected air pressure label.
        /// </summary>
        public static readonly Guid RibEndNodeDefaultsId = new Guid("0cbf399d-ee20-4bb8-9cdb-cc97814c80ce");
        public static readonly Guid ReducedAirPressureId = new Guid("d7b6aecf-71b0-4e87-8394-12cad0594a9d");

        /// <summary>
        /// Fan group: a heading plus the diameter, max speed and convergent tube length labels.
        /// </summary>
        public static readonly Guid FanDefaultsId = new Guid("3d52972a-4fd8-4d80-92e3-272bce07e689");
        public static readonly Guid FanDiameterId = new Guid("f0fa764e-9042-4c29-9a3d-973a4a7cf331");
        public static readonly Guid FanMaxSpeedId = new Guid("a0844d64-cab6-441a-8519-1c5d688f43fc");
        public static readonly Guid FanConvergentTubeId = new Guid("c7b7c83f-63ee-43bf-8de0-cdb098ce3618");

        /// <summary>
        /// Ventilation modes group. The second id is the text of the option that runs the air
        /// distribution calculation automatically when the mode changes.
        /// </summary>
        public static readonly Guid VentModesId = new Guid("6860eae4-bcc7-47a1-9145-ea0b631f66cb");
        public static readonly Guid RunAirflowCalculationByChangingVentModeId = new Guid("0798f49e-f072-4232-822d-a09233d3b5f9");
        /// <summary>
        /// Lists every id this module can translate; an id missing from this list is one that Text
        /// is not queried for, even if it has a branch.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                // Eleven ids, one for each branch in Text, in the same group order.
                yield return (DefaultRibParamsId);
                yield return (RibCrossAreaId);
                yield return (RibAlphaId);
                yield return (RibEndNodeDefaultsId);
                yield return (ReducedAirPressureId);
                yield return (FanDefaultsId);
                yield return (FanDiameterId);
                yield return (FanMaxSpeedId);
                yield return (FanConvergentTubeId);
                yield return (VentModesId);
                yield return (RunAirflowCalculationByChangingVentModeId);
            }
        }

        /// <summary>
        /// Returns English only when the language id equals the English UI language; any other
        /// language id gets the Russian text.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            bool isEnglish = languageId == BRASAREX.WelmeRen.Common.EnglishUILanguage.IdValue;
            // Ids are compared in turn until one matches. Because the ids are distinct, branch
            // order does not change the result, and an unmatched id reaches the final empty
            // string.
            if (textId == DefaultRibParamsId) return (isEnglish ? "Airway Defaults" : "Параметры выработки по умолчанию");
            else if (textId == RibCrossAreaId) return (isEnglish ? "Cross-sectional area:" : "Площадь сечения:");
            else if (textId == RibAlphaId) return (isEnglish ? "Friction factor:" : "Коэффициент α:");

            else if (textId == RibEndNodeDefaultsId) return (isEnglish ? "End Node Defaults" : "Параметры конечного узла по умолчанию");
            else if (textId == ReducedAirPressureId) return (isEnglish ? "Corrected air pressure:" : "Приведенное давление:");

            else if (textId == FanDefaultsId) return (isEnglish ? "Fan Defaults" : "Параметры вентилятора по умолчанию");
            else if (textId == FanDiameterId) return (isEnglish ? "Diameter:" : "Диаметр:");
            else if (textId == FanMaxSpeedId) return (isEnglish ? "Max speed:" : "Макс. скорость:");
            else if (textId == FanConvergentTubeId) return (isEnglish ? "Convergent tube length:" : "Длина конфузора:");

            else if (textId == VentModesId) return (isEnglish ? "Vent modes" : "Режимы проветривания");
            else if (textId == RunAirflowCalculationByChangingVentModeId) return (isEnglish ? "Automatic calculation of air distribution when changing the mode" : "Автоматический расчет воздухораспределения при смене режима");

            else return ("");
        }
    }
}
