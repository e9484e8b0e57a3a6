/*
 * Declares the evaporation speed factor quantity, whose IdValue
 * RibEvaporationFactorESecondPerMeterUnit returns as QuantityId; its DisplayName follows
 * IoC.LanguageIsEnglish at each read.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.Heat
{
    internal class RibEvaporationFactorEQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("adce1818-8db5-4b6e-8f69-c010b8d91c44");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Evaporation speed factor" : "Коэффициент скорости испарения";
    }
}
