/*
 * Supplies the English or Russian captions for the heat tab's model group and rock mass group. Any
 * non-English language gets Russian, and an unknown id gets an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal class RibbonHeatTabText : IUITextModule
    {
        public static readonly Guid HeatModelsId = new Guid("5d2b7c1e-8f3a-4e6b-9c0d-1a2b3c4d5e61");
        public static readonly Guid RockHeatModelsId = new Guid("5d2b7c1e-8f3a-4e6b-9c0d-1a2b3c4d5e62");

        /// <summary>
        /// Must list exactly the ids that Text handles, here the two group captions.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return HeatModelsId;
                yield return RockHeatModelsId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            bool isEn = languageId == EnglishUILanguage.IdValue;

            if (textId == HeatModelsId)
                return isEn ? "Heat models" : "Теплофизические модели";

            if (textId == RockHeatModelsId)
                return isEn ? "Rock mass" : "Породный массив";

            return "";
        }
    }
}
