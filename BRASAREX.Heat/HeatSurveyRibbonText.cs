/*
 * Supplies the heat survey ribbon's captions and tooltips in English or Russian, keyed by fixed
 * GUIDs. TextIds lists the eight keys the module offers, and Text maps a key and a language id to
 * a string. English is chosen only when the language id equals EnglishUILanguage.IdValue, and
 * Russian for any other language. A key that Text does not recognise yields an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class HeatSurveyRibbonText : IUITextModule
    {
        /// <summary>
        /// These ids act as lookup keys; any id added here needs both a yield in TextIds and a
        /// branch in Text, otherwise it is never offered or resolves to an empty string.
        /// </summary>
        public static readonly Guid TemperatureSurveyId = new Guid("78b0cfb0-1ba3-47db-b1a1-31c3c47fd2f4");

        public static readonly Guid SetRockTemperatureId = new Guid("d3e90754-069c-44d2-981d-6f36879d5a83");

        public static readonly Guid SetRockTemperatureTooltipId = new Guid("ef7130fa-b895-49e3-8a08-86c9c4b9cee3");

        public static readonly Guid EditParametersId = new Guid("75e925e4-ed6a-470d-8330-18342393b5a8");

        public static readonly Guid SaveAirflowId = new Guid("2bc97e7a-d518-46c2-9700-05ac56521b57");

        public static readonly Guid SaveAirflowTooltipId = new Guid("42fb861f-c79d-4be3-aca1-d42e3bfda556");

        public static readonly Guid DistributeTemperaturesId = new Guid("2f171d58-5114-4d4f-a881-b83d1f98b26b");

        public static readonly Guid DistributeTemperaturesTooltipId = new Guid("91457e99-8c74-4786-bb3f-af9a6d819214");

        /// <summary>
        /// Yields the keys lazily; the order differs from the field order, but every declared id
        /// appears exactly once.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return TemperatureSurveyId;
                yield return SetRockTemperatureId;
                yield return SetRockTemperatureTooltipId;
                yield return SaveAirflowId;
                yield return SaveAirflowTooltipId;
                yield return EditParametersId;
                yield return DistributeTemperaturesId;
                yield return DistributeTemperaturesTooltipId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Any language id other than English, including an unknown one, falls through to the
            // Russian strings.
            bool is_eng = (languageId == EnglishUILanguage.IdValue);

            if (textId == TemperatureSurveyId)
            {
                return is_eng ? "Temperature Survey" : "Температурная съемка";
            }
            if (textId == SetRockTemperatureId)
            {
                return is_eng ? "Set Rock Temperatures" : "Задать T породы";
            }
            // The tooltip describes the rule SetRockTemperaturesTask applies: at or above the
            // neutral layer the rock temperature equals the neutral layer temperature, and below
            // it the temperature rises by one degree per geothermal height step.
            if (textId == SetRockTemperatureTooltipId)
            {
                if (!is_eng)
                    return "При нажатии на эту кнопку температура нетронутой породы около выработок будет задана на основе высотных отметок конечных узлов выработок. Данный способ задания температуры основан на том предположении, что после определенной высотной отметки (нейтрального слоя) температура породы увеличивается на одну и ту же величину через равные по высоте промежутки, называемые геотермическими ступенями.";
                else
                    return "Sets the airways' virgin rock temperatures based on the average elevation of the corresponding end nodes, the temperature of the neutral layer and the geothermal gradient. The algorithm assumes that the virgin rock temperature increases uniformly when the elevation of an airway is lower than the elevation of the neutral layer.";
            }
            if (textId == SaveAirflowId)
            {
                return is_eng ? "Save AIrflow" : "Задать расходы";
            }
            if (textId == SaveAirflowTooltipId)
            {
                if (!is_eng)
                    return "При нажатии на эту кнопку текущие фактические расходы в выработках, измеренные в ходе проведения воздушно-депрессионной съемки, будут сохранены в качестве фактических расходов для температурной съемки.";
                else
                    return "Saves the calculated air quantities as the quantities that are measured during a temperature survey.";
            }
            // The edit parameters caption has no tooltip id of its own.
            if (textId == EditParametersId)
            {
                return is_eng ? "Edit Parameters" : "Настроить параметры";
            }
            if (textId == DistributeTemperaturesId)
            {
                return is_eng ? "Distribute Temperatures" : "Распределить температуру";
            }
            if (textId == DistributeTemperaturesTooltipId)
            {
                if (!is_eng)
                    return "При нажатии на эту кнопку температура воздуха в одних узлах будет задана на основе данных о фактической температуре воздуха, а во всех остальных узлах задана некоторым непротиворечивым по отношению к фактическим замерам образом. Кроме того, будет задано также изменение температуры воздуха в каждой из выработок.";
                else
                    return "Distributes the end nodes' air temperatures so that they correspond to the measured ones as well as the airways' virgin rock temperatures. Moreover, the airways' air temperature deltas are also set.";
            }

            // Unknown ids get an empty string, never null, and no exception is thrown.
            return "";
        }
    }
}
