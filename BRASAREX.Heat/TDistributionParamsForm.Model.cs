/*
 * Provides the display strings for the node-temperature distribution dialog, keyed by fixed Guids.
 * TextIds yields the six keys in declaration order, and Text maps a key and a language id to a
 * string. Only the English language id selects English wording; any other language id gets the
 * Russian wording. A key that matches nothing gives an empty string.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using System.Windows.Controls;
using System.Collections.Generic;


namespace BRASAREX.Heat
{
    internal class TDistributionParamsFormText : IUITextModule
    {
        /// <summary>
        /// Text compares these exact values, so changing one of them changes the key that callers
        /// must pass to get that string.
        /// </summary>
        public static readonly Guid NodesTemperatureId = new Guid("1b9f25b0-fa81-4e6d-998d-4d2a19092dac");
        public static readonly Guid IterationsId = new Guid("9420efa4-e8be-47f7-aeea-c247ac104015");
        public static readonly Guid AverageHeatTransferId = new Guid("07aebc8b-de6a-4a4b-b66e-a982d1cc1d63");
        public static readonly Guid UseVisibleNodesOnlyId = new Guid("5f640d00-85ee-483f-9d55-cebebd0a14d9");
        public static readonly Guid UseAutoCompressionId = new Guid("324f147a-4374-434d-867b-a0bd083825a4");
        public static readonly Guid AirwaysTemperatureDeltasId = new Guid("a45de35d-c305-49d8-bfe0-253afe47d579");
        #region IUITextModule Members

        /// <summary>
        /// Yields each of the six keys once, in declaration order, every time the sequence is
        /// enumerated.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return NodesTemperatureId;
                yield return IterationsId;
                yield return AverageHeatTransferId;
                yield return UseVisibleNodesOnlyId;
                yield return UseAutoCompressionId;
                yield return AirwaysTemperatureDeltasId;
                yield break;
            }
        }
        public string Text(Guid textId, Guid languageId)
        {
            // The language test is evaluated once and shared by every branch below.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;
            // The constant is placed on the left of each comparison; for Guid equality this gives
            // the same result as textId on the left.
            if (NodesTemperatureId == textId)
            {
                if (!isEnglish)
                {
                    return "Температура в узлах";
                }
                else
                {
                    return "End Nodes' Temperatures";
                }
            }
            if (IterationsId == textId)
            {
                if (!isEnglish)
                {
                    return "Итераций:";
                }
                else
                {
                    return "Iterations:";
                }
            }
            if (AverageHeatTransferId == textId)
            {
                if (!isEnglish)
                {
                    // The embedded newline splits the Russian label over two lines, while the
                    // English label stays on one line.
                    return "Коэф-т теплооб-\nмена с породой:";
                }
                else
                {
                    return "Heat transfer factor:";
                }
            }
            if (UseVisibleNodesOnlyId == textId)
            {
                if (!isEnglish)
                {
                    return "Использовать только видимые узлы";
                }
                else
                {
                    return "Use visible end nodes only";
                }
            }
            // This check comes before UseAutoCompressionId even though TextIds lists the keys the
            // other way round. The order is harmless because each distinct Guid can match only one
            // branch.
            if (AirwaysTemperatureDeltasId == textId)
            {
                if (!isEnglish)
                {
                    return "Изменение температуры в выработках";
                }
                else
                {
                    return "Airways' Temperature Deltas";
                }
            }
            if (UseAutoCompressionId == textId)
            {
                if (!isEnglish)
                {
                    return "Нагрев при гидростатическом сжатии";
                }
                else
                {
                    return "Heating from autocompression";
                }
            }

            // An unknown textId returns an empty string in either language rather than null or an
            // exception, so callers never receive null from this method.
            return "";
        }
        #endregion
    }
}
