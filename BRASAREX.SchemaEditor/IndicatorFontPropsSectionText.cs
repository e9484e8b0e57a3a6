/*
 * Maps six text ids to English or Russian labels for the indicator location, its above and below
 * choices, the reference line thickness and the background settings. TextIds lists exactly the ids
 * that Text answers, so a new label must be added to both.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.SchemaEditor
{
    class IndicatorFontPropsSectionText : IUITextModule
    {
        /// <summary>
        /// Enumerated lazily through yield, so each read produces the six ids again in declaration
        /// order.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return IndicatorLocationId;
                yield return BelowObjectId;
                yield return AboveObjectId;
                yield return RefLineThicknessId;
                yield return BackgroundId;
                yield return BackgroundColorId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Only an exact match with the English language id selects English; every other
            // language falls back to Russian.
            bool isEnglish = languageId == EnglishUILanguage.IdValue;

            if (textId == IndicatorLocationId)
            {
                return isEnglish ? "Location:" : "Расположение:";
            }
            if (textId == BelowObjectId)
            {
                return isEnglish ? "Below the object" : "Под объектом";
            }
            if (textId == AboveObjectId)
            {
                return isEnglish ? "Above the object" : "Над объектом";
            }
            if (textId == RefLineThicknessId)
            {
                return isEnglish ? "Ref line thickness:" : "Толщина выноски:";
            }
            if (textId == BackgroundId)
            {
                return isEnglish ? "Background:" : "Фон:";
            }
            if (textId == BackgroundColorId)
            {
                // The English label reads only "Color:" while the Russian one names the background
                // colour.
                return isEnglish ? "Color:" : "Цвет фона:";
            }

            // Ids outside the six above return an empty string instead of throwing.
            return "";
        }

        public static readonly Guid IndicatorLocationId = new Guid("3387c057-290b-41cb-9bcb-7a439e78349e");
        public static readonly Guid BelowObjectId = new Guid("fcf306c2-3c95-4cf2-96d6-92fc74152913");
        public static readonly Guid AboveObjectId = new Guid("362d204e-b8a1-45f4-a55d-a484ff9e1399");
        public static readonly Guid RefLineThicknessId = new Guid("327b8536-93d7-4d79-9c35-dc27ab6f24b3");
        public static readonly Guid BackgroundId = new Guid("68bc1d12-dcbb-4bb8-840a-0c3affd59215");
        public static readonly Guid BackgroundColorId = new Guid("f5c12ac5-d8db-4ef2-a7bb-3d5a39fcb752");
    }
}
