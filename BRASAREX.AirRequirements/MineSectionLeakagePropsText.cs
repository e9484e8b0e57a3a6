/*
 * Supplies the labels for the leakage panel: each text id maps to a Russian and an English string.
 * Any language other than English gets the Russian text, and an unknown id gets an empty string.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class MineSectionLeakagePropsText : IUITextModule
    {
        public static readonly Guid LeakageId = new Guid("f9201bbd-41bc-47c5-8147-165d390b76ac");

        public static readonly Guid UserDefinedId = new Guid("89155f9c-006b-4f56-9902-23e2d2dfbfcc");

        public static readonly Guid NameId = new Guid("4b745842-e839-4692-859f-8540f77c7558");

        public static readonly Guid AddSealId = new Guid("2bedc8aa-5445-44ad-91c8-fca3c5483470");

        public static readonly Guid DeleteSealTooltipId = new Guid("3eb4ae86-8cb6-4a9e-bfce-98e157e2e749");

        /// <summary>
        /// Lists the ids this module can answer, in the same set that Text checks.
        /// </summary>
        public IEnumerable<Guid> TextIds
        {
            get
            {
                yield return LeakageId;
                yield return UserDefinedId;
                yield return NameId;
                yield return AddSealId;
                yield return DeleteSealTooltipId;
            }
        }

        /// <summary>
        /// Checks the text id against each known id in turn; within each branch, the language id
        /// only chooses between the English and Russian strings.
        /// </summary>
        public string Text(Guid textId, Guid languageId)
        {
            var english = languageId == EnglishUILanguage.IdValue;

            if (textId == LeakageId)
            {
                if (!english)
                    return "Утечки:";
                return "Leakage:";
            }

            if (textId == UserDefinedId)
            {
                if (!english)
                    return "Задаются вручную";
                return "User-defined";
            }

            if (textId == NameId)
            {
                if (!english)
                    return "Название";
                return "Name";
            }

            if (textId == AddSealId)
            {
                if (!english)
                    return "Добавить перемычку";
                return "Add Seal";
            }

            if (textId == DeleteSealTooltipId)
            {
                if (!english)
                    return "Удалить перемычку";
                return "Delete the seal";
            }

            // Reached for any id not listed in TextIds.
            return "";
        }
    }
}
