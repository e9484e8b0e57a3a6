/*
 * Provides the display strings for the wall-temperature settings, keyed by fixed Guids. TextIds
 * lists the seven keys in declaration order. Text maps a key and a language id to one string. Only
 * the English language id selects the English wording; every other language id gets the Russian
 * wording. Because lookups compare Guid values, a key's text is found only if the caller passes
 * one of the values declared here.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using System.Collections;

namespace BRASAREX.Heat
{
    internal class SetWallTemperatureFormText : IUITextModule
    {
        /// <summary>
        /// Each field is a fixed lookup key that Text compares by value, so changing a Guid here
        /// changes the key that callers must pass to get this text.
        /// </summary>
        public static readonly Guid NeutralLayerId = new Guid("d6bbd2a3-e668-4a51-8786-45692d907521");
        public static readonly Guid TemperatureId = new Guid("867cccd8-cea3-49d8-a16a-1dd0123dca58");
        public static readonly Guid ElevationId = new Guid("a3148612-c99d-417f-9fc1-f87b37d2d101");
        public static readonly Guid GeothermalGradientId = new Guid("0ffb76c2-e5ee-4046-82ce-e29b02602af4");
        public static readonly Guid UseVisibleRibsOnlyId = new Guid("5789dca2-f778-45a3-8a82-222d52d40ba2");
        public static readonly Guid SetWallTemperaturesId = new Guid("10c6d82d-9cfd-4b20-802d-7fa43ffc946b");
        public static readonly Guid SetWallTemperaturesTooltipId = new Guid("0e56237e-2669-44e9-b320-ade249d83461");
        #region IUITextModule Members

        /// <summary>
        /// Lazily yields each of the seven keys exactly once, in declaration order, each time it is
        /// enumerated; nothing is cached between enumerations.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return NeutralLayerId;
                yield return TemperatureId;
                yield return ElevationId;
                yield return GeothermalGradientId;
                yield return UseVisibleRibsOnlyId;
                yield return SetWallTemperaturesId;
                yield return SetWallTemperaturesTooltipId;

                // Ends the iterator explicitly; leaving it out would give the same sequence, since
                // running off the end of the getter also stops enumeration.
                yield break;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            
            // The language test runs once, up front, and every branch below reuses it; a language
            // id that is not the English one, whatever it is, falls to the Russian text.
            var isEnglish = languageId == EnglishUILanguage.IdValue;
            if (textId == NeutralLayerId)
            {
                if (!isEnglish)
                {
                    return "Нейтральный слой";
                }
                else
                {
                    return "Neutral Layer";
                }
            }
            if (textId == TemperatureId)
            {
                if (!isEnglish)
                {
                    return "Температура породы:";
                }
                else
                {
                    return "Virgin rock temperature:";
                }
            }
            if (textId == ElevationId)
            {
                if (!isEnglish)
                {
                    return "Высотная отметка:";
                }
                else
                {
                    return "Elevation:";
                }
            }
            if (textId == GeothermalGradientId)
            {
                if (!isEnglish)
                {
                    return "Геотермическая ступень:";
                }
                else
                {
                    return "Geothermal gradient:";
                }
            }
            // The checks run in sequence and the declared Guids are distinct, so at most one
            // branch can match a given textId and the order of the checks does not change the
            // result.
            if (textId == UseVisibleRibsOnlyId)
            {
                if (!isEnglish)
                {
                    return "Использовать только видимые выработки";
                }
                else
                {
                    return "Use visible airways only";
                }
            }

            if (textId == SetWallTemperaturesId)
            {
                if (!isEnglish)
                {
                    return "Задать температуру стенок у выработок";
                }
                else
                {
                    return "Set airway walls temperatures";
                }
            }
            if (textId == SetWallTemperaturesTooltipId)
            {
                if (!isEnglish)
                {
                    return "Задать температуру стенок выработок равной температуре нетронутой породы";
                }
                else
                {
                    return "Set airway walls temperatures equal to virgin rock temperatures";
                }
            }
            // A textId that matches none of the keys returns an empty string rather than null or
            // an exception, in either language.
            return "";
        }

        #endregion
    }
}
