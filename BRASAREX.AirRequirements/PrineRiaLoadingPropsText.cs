/*
 * Supplies four fixed interface labels, each keyed by a constant Guid, in English or Russian:
 * TextIds lists the keys and Text looks one up for a language.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal class PrineRiaLoadingPropsText : IUITextModule
    {
        public static readonly Guid PerformanceId = new Guid("eb155b10-98e7-4adf-a0ee-7e215ec0d238");

        public static readonly Guid OreId = new Guid("1cb8db20-2c6f-4d76-b973-23da2252b4d3");

        public static readonly Guid CoarseGrainedId = new Guid("c579c8b9-2a73-471d-9fc0-5ea82c2b878a");

        public static readonly Guid FineGrainedId = new Guid("454f7dae-d73d-45cc-8cc8-6e7516e51a30");

        public IEnumerable<Guid> TextIds
        {
            get
            {
                // Ids are yielded lazily in declaration order.
                yield return PerformanceId;
                yield return OreId;
                yield return CoarseGrainedId;
                yield return FineGrainedId;
            }
        }

        public string Text(Guid textId, Guid languageId)
        {
            // Only the English language id selects English; every other language id falls through
            // to the Russian strings.
            var english = languageId == EnglishUILanguage.IdValue;
            if (textId == PerformanceId) return english ? "Performance:" : "Выдача:";
            if (textId == OreId) return english ? "Ore:" : "Руда:";
            if (textId == CoarseGrainedId) return english ? "Coarse-grained" : "Крупнокусковая";
            // An id outside these four returns an empty string rather than throwing.
            if (textId == FineGrainedId) return english ? "Fine-grained" : "Мелкокусковая";
            else return "";
        }
    }
}
