/*
 * Identifies the fan power quantity, and its horsepower, kilowatt and watt units point at it
 * through IdValue as their QuantityId.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    /// <summary>
    /// Мощность вентилятора
    /// </summary>
    public class FanPowerQuantity : IPhysicalQuantity
    {
        public readonly static Guid IdValue = new Guid("4b6fea29-399e-4ff1-b5ed-a994c8e6f0fa");
        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Fan power" : "Мощность вентилятора";
    }
}
