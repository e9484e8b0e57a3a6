/*
 * Declares the operating-costs quantity, whose IdValue the per-year ruble units use as their
 * QuantityId.
 */
using System;

using BRASAREX.WelmeRen.Common;
using BRASAREX.SchemeCheckup;

namespace BRASAREX.SchemaEditor
{
    internal class RibItemOperatingCostsQuantity : IPhysicalQuantity
    {
        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Operating costs of object" : "Эксплуатационные затраты на объекты";

        /// <summary>
        /// The rubles-per-year and thousands-per-year units link to this quantity through this Id.
        /// </summary>
        public static readonly Guid IdValue = new Guid("a6f3e2f3-bf89-4a75-a69a-e9f12eb0dd4b");
    }
}
