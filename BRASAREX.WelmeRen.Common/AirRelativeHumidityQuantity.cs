/*
 * Identifies the relative humidity quantity by a fixed Id, which the humidity percent unit returns
 * as its QuantityId.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public class AirRelativeHumidityQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("78c269d1-8082-47ab-bf3b-9f568f8e7c6f");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Relative humidity" : "Относительная влажность воздуха";
    }
}
