/*
 * Base for mine section display modes whose subclasses supply identity, name and description.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public abstract class CalculatedQDisplayMode : IMineSectionDisplayMode
    {
        public abstract Guid Id { get; }
        public abstract Guid ExclusiveTokenId { get; }
        public abstract string DisplayName { get; }
        public abstract string Description { get; }
        /// <summary>
        /// Recomputed on each read, so it follows language changes.
        /// </summary>
        public string CategoryName => IoC.LanguageIsEnglish ? "Ventilation Simulation" : "Моделирование воздухораспределения";
    }
}
