/*
 * Supplies the perimeter label for the Dalnora minimum-velocity panel. Text returns "Perimeter"
 * for the English language id, the Russian word for any other language, and an empty string for
 * any id other than PerimeterId.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Single label for the Dalnora perimeter field.
    /// </summary>
    internal sealed class VMinDalnoraPropsText : IUITextModule
    {
        public static readonly Guid PerimeterId = new Guid("368ac2c5-bd6d-4176-8504-f502c58baf55");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return PerimeterId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            bool eng = languageId == EnglishUILanguage.IdValue;

            if (textId == PerimeterId)
                return eng ? "Perimeter" : "Периметр";            
            return string.Empty;
        }
    }
}
