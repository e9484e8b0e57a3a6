/*
 * Supplies the caption for the arrow panel's check box under a single text id, in English when the
 * language id is the English one and in Russian for any other language; any other text id yields
 * an empty string.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.BaseRibItems
{
    internal class ArrowPropsText : IUITextModule
    {
        public static readonly Guid DirectedAlongQId = Guid.Parse("5b2f9c46-8823-4960-9d95-fa70d8c4149c");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return DirectedAlongQId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            bool english = languageId == EnglishUILanguage.IdValue;
            if (textId == DirectedAlongQId)
                return english ? "Along calculated quantity" : "Вдоль модельного расхода";
            return "";
        }
    }
}
