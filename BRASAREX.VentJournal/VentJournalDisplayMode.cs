/*
 * Base class for the ventilation journal display modes. It gives each of them the same localized
 * category name and leaves the identifiers and texts to each subclass.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentJournal
{
    internal abstract class VentJournalDisplayMode : IMineSectionDisplayMode
    {
        public string CategoryName => !IoC.LanguageIsEnglish
          ? "Вентиляционный журнал"
          : "Ventilation Journal";

        public abstract Guid Id { get; }

        public abstract Guid ExclusiveTokenId { get; }

        public abstract string DisplayName { get; }

        public abstract string Description { get; }
    }
}
