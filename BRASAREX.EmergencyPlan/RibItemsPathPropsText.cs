/*
 * Supplies the Russian and English captions for the not-passable checkbox and its tooltip. Text
 * returns English only for EnglishUILanguage.IdValue, and returns an empty string for any other
 * text id.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    class RibItemsPathPropsText : IUITextModule
    {
        public static readonly Guid NotPassableId = new Guid("fdb484f3-f49e-48b9-b211-3bbc30669eed");
        public static readonly Guid NotPassableTooltipId = new Guid("488d81d8-2864-4209-b7a7-02ad3baf2785");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return NotPassableId;
                yield return NotPassableTooltipId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            bool en = languageId == EnglishUILanguage.IdValue;
            if (textId == NotPassableId) return !en ? "Непроходимый объект" : "Not passable";
            // The tooltip states that the passability of objects is taken into account when
            // escapeways are chosen automatically.
            if (textId == NotPassableTooltipId) return !en ? "Информация о проходимости объектов на выработках используется при автоматической прокладке эвакуационных выходов у позиций." :
                "Passability of objects is taken into account when selecting escapeways automatically.";
            return "";
        }
    }
    
}
