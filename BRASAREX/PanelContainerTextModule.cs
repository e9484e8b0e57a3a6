/*
 * Provides the captions for hiding and showing a panel in Russian and English, keyed by two fixed
 * Guids. Text gives English only for the English language id and Russian for every other one, and
 * it returns an empty string for any id not listed in TextIds.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    internal class PanelContainerTextModule : IUITextModule
    {
        #region IUITextModule members

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return HidePanelId;
                yield return ShowPanelId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var uiTexts = (languageId != EnglishUILanguage.IdValue);

            if (textId == HidePanelId) return uiTexts ? "Скрыть панель" : "Hide the panel";
            if (textId == ShowPanelId) return uiTexts ? "Отобразить панель" : "Show the panel";

            return "";
        }
        #endregion //IUITextModule members

        #region identifiers

        public static readonly Guid HidePanelId = new Guid("4b6e80b7-57f7-4e8c-b58c-e722159adc49");
        public static readonly Guid ShowPanelId = new Guid("00d1ebac-7f66-468d-8460-3092e2593ea2");
        #endregion //identifiers
    }
}
