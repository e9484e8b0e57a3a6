/*
 * Supplies English and Russian text for the not-passable flag and its tooltip. The tooltip states
 * that passability is used when escapeways are laid out automatically.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class RibPathPropsText : IUITextModule
    {
        public static readonly Guid NotPassableId = new Guid("674C2081-CFEB-4018-AF46-990FE9C1CCB6");
        public static readonly Guid NotPassableTooltipId = new Guid("196741E0-A7DB-4579-A096-D15322C3F852");

        /// <summary>
        /// Returns both ids in order, and Text answers for each of them.
        /// </summary>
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
            // Only the English language id gives English; every other id gives Russian.
            bool lang = languageId == EnglishUILanguage.IdValue;
            if( textId == NotPassableId )
            {
                return lang ? "Not passable" : "Непроходная выработка";
            }
            if( textId == NotPassableTooltipId )
            {
                return lang ? "Passability of airways is taken into account when selecting escapeways automatically." : "Информация о проходимости выработок используется при автоматической прокладке эвакуационных выходов у позиций.";
            }
            // Ids other than the two listed return an empty string.
            return "";
        }
    }
}
