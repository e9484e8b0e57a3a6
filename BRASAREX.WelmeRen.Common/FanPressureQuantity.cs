/*
 * Identifies the fan pressure quantity, and the pascal, decapascal, millimetre and inch water
 * column units refer to it by IdValue as their QuantityId.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Напор вентилятора
    /// </summary>
    public class FanPressureQuantity : IPhysicalQuantity
    {
        public readonly static Guid IdValue = new Guid("77b851e3-9cd1-47cf-9380-640b6d372617");
        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Fan pressure" : "Напор вентилятора";
    }
}
