/*
 * Identifies the specific heat of combustion quantity by a fixed Guid that both fuel heat units
 * return as QuantityId, with a display name chosen by UI language.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    // Удельная теплота сгорания
    internal class FuelHeatOfCombustionQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("{CBBDA9CB-6EEA-43F1-B674-C5429D77F13C}");
        
        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Specific heat of combustion" : "Удельная теплота сгорания";
    }
}
