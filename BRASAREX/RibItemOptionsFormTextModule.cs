using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Supplies the Russian and English captions for the scale field and the airflow-arrow option,
    /// keyed by two fixed Guids. As in the other text modules, Text returns English only for the
    /// English language id and an empty string for ids it does not list.
    /// </summary>
    internal class RibItemOptionsFormTextModule : IUITextModule
    {
        #region IUITextModule members

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ScaleId;
                yield return DisplayAirflowArrowsAboveId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var uiTexts = (languageId != EnglishUILanguage.IdValue);

            // The English caption adds "Default" to the label, while the Russian one reads only
            // "Scale:".
            if (textId == ScaleId) return uiTexts ? "Масштаб:" : "Default scale:";
            if (textId == DisplayAirflowArrowsAboveId) return uiTexts ? "Отображать струи над выработками" : "Airflow direction arrows are elevated";

            return "";
        }
        #endregion //IUITextModule members

        #region identifiers

        public static readonly Guid ScaleId = new Guid("0200dbe1-ec80-4b35-84bc-ce9f93e1af50");
        public static readonly Guid DisplayAirflowArrowsAboveId = new Guid("0799a657-b040-4178-8f9c-b253b426efbf");
        #endregion //identifiers
    }
}
