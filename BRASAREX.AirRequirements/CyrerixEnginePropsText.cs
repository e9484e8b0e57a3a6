/*
 * Supplies one localized UI label keyed by PowerId. TextIds lists that single key, and Text
 * returns the English string for the English UI language and the Russian string for every other
 * language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class CyrerixEnginePropsText : IUITextModule
    {
        public static readonly Guid PowerId = new Guid("c032bec6-f9a0-430a-b576-70ae39fc3f6c");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return PowerId;
            }
        }


        public string Text(Guid textId, Guid languageId)
        {
            bool englishText = languageId == EnglishUILanguage.IdValue;

            if (textId == PowerId)
            {
                if (!englishText)
                    return "Мощность:";
                return "Power:";
            }
            // Any key other than PowerId yields an empty string.
            return "";
        }
    }
}
