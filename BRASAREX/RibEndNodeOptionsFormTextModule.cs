using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Provides the single colour-label caption, keyed by ColorId, in Russian or English. Any
    /// language id other than English gets Russian, and any other text id gets an empty string.
    /// </summary>
    internal class RibEndNodeOptionsFormTextModule : IUITextModule
    {
        #region IUITextModule members

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return ColorId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            var uiTexts = (languageId != EnglishUILanguage.IdValue);

            if (textId == ColorId) return uiTexts ? "Цвет:" : "Color:";
            
            return "";
        }
        #endregion //IUITextModule members

        #region identifiers

        public static readonly Guid ColorId = new Guid("fa0f812f-985f-45c1-a3a8-293e4691ddbd");
        #endregion //identifiers
    }
}
