/*
 * Supplies the two-language captions for the air options form, each identified by a fixed Guid.
 * TextIds lists the Guids this module answers for. Text turns a caption Guid and a language Guid
 * into the English string when the language is EnglishUILanguage.IdValue, and into the Russian
 * string for any other language. Callers use the public Guid fields both to look captions up and
 * to recognise them in TextIds.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
    internal class AirOptionsFormTextModule : IUITextModule
    {
        /// <summary>
        /// Each Guid below is the lasting key for one caption. Changing a value breaks any lookup
        /// that stored or compares the old key. A new key needs both a yield in TextIds and a
        /// branch in Text.
        /// </summary>
        public static readonly Guid CalculationParamsId = new Guid("a11b1d4f-1ea5-48a3-8790-615a040ae7ac");
        public static readonly Guid AirDensityId = new Guid("ff7daf57-ab84-42e6-82f1-52280a49c4f4");
        public static readonly Guid AtTheTemperatureOfId = new Guid("73c3c57a-63e5-469e-8984-07b8b43e6669");
        public static readonly Guid AirflowDirectionArrowsId = new Guid("217de976-b057-436d-be3e-2ad18297bb05");
        public static readonly Guid ArrowScaleId = new Guid("cd0ab53c-4fcf-4293-86bb-0004ddca1c7e");
        public static readonly Guid ArrowColorId = new Guid("1de01faf-1d9f-4dbf-b98a-fb77b5d73d33");
        public static readonly Guid VentilationCostId = new Guid("5b1b1238-0387-4208-8ccd-64de0bf6f77d");
        public static readonly Guid KilowattHourPriceId = new Guid("fb4771f0-2354-4b0b-a132-b07d638a7e8d");
        public static readonly Guid CurrencyId = new Guid("8e2fae37-d8d6-491b-b6c6-c4830da4f1fd");
        public static readonly Guid MeasurementsId = new Guid("2bd5e5e1-ff9a-41a7-aa55-6589c5318a3a");
        public static readonly Guid PollutionPanelTitleId = new Guid("e45b3677-6607-4bcb-974c-ff0e442eb282");
        public static readonly Guid ConsiderParametersRatioId = new Guid("f0f0b38b-c7d5-4faf-99bb-bf63c64d631a");
        public static readonly Guid DisplaySecondsInDatesId = new Guid("d280d389-0fe8-4234-bf55-4a25ed985ba5");
        /// <summary>
        /// Yields the thirteen keys lazily on each enumeration, with nothing cached. The order
        /// differs from the field declarations: DisplaySecondsInDatesId comes before the two
        /// pollution keys.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return (CalculationParamsId);
                yield return (AirDensityId);
                yield return (AtTheTemperatureOfId);
                yield return (AirflowDirectionArrowsId);
                yield return (ArrowScaleId);
                yield return (ArrowColorId);
                yield return (VentilationCostId);
                yield return (KilowattHourPriceId);
                yield return (CurrencyId);
                yield return (MeasurementsId);
                yield return (DisplaySecondsInDatesId);
                yield return (PollutionPanelTitleId);
                yield return (ConsiderParametersRatioId);
            }
        }

        /// <summary>
        /// Compares textId with each key in turn and returns the first match, or an empty string
        /// when none matches. For example, CurrencyId with the English language Guid gives
        /// "Currency:", and the same key with any other language Guid gives the Russian caption.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            // Only an exact match with the English id selects English, so an unknown or empty
            // language Guid falls through to Russian.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;
            if (textId == CalculationParamsId) return (isEnglish ? "Calculation Parameters" : "Расчетные параметры");
            else if (textId == AirDensityId) return (isEnglish ? "Air density:" : "Плотность воздуха:");
            else if (textId == AtTheTemperatureOfId) return (isEnglish ? "Measured at the temperature of:" : "при температуре:");

            else if (textId == AirflowDirectionArrowsId) return (isEnglish ? "Airflow Direction Arrows" : "Стрелки направления течения воздуха");
            else if (textId == ArrowScaleId) return (isEnglish ? "Arrow scale:" : "Размер стрелок:");
            else if (textId == ArrowColorId) return (isEnglish ? "Arrow color:" : "Цвет стрелок:");

            else if (textId == VentilationCostId) return (isEnglish ? "Cost of Ventilation" : "Затраты на проветривание выработок");
            else if (textId == KilowattHourPriceId) return (isEnglish ? "Cost of a kWh:" : "Стоимость кВт⋅ч:");
            else if (textId == CurrencyId) return (isEnglish ? "Currency:" : "Валюта:");

            else if (textId == MeasurementsId) return (isEnglish ? "Measurements" : "Замеры");
            else if (textId == DisplaySecondsInDatesId) return (isEnglish ? "Display seconds in dates" : "Отображать секунды в датах");

            else if (textId == PollutionPanelTitleId) return (isEnglish ? "Airflow contamination" : "Загрязнение струи");
            else if (textId == ConsiderParametersRatioId) return (isEnglish ? "Consider parameters ratio" : "Учитывать отношение");

            else return ("");
        }
    }
}
