/*
 * Abstract base for the air-requirements display modes: subclasses supply their ids, names and
 * description, while the shared category name follows IoC.LanguageIsEnglish on every read.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.AirRequirements
{
    internal abstract class AirRequirementsDisplayMode : IMineSectionDisplayMode
    {
        #region IMineSectionDisplayMode

        public abstract Guid Id { get; }
        public abstract Guid ExclusiveTokenId { get; }

        public string CategoryName => IoC.LanguageIsEnglish ? "Air Requirements" : "Расчет количества воздуха";

        public abstract string DisplayName { get; }
        public abstract string Description { get; }

        #endregion
    }
}
