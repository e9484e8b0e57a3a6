/*
 * Identifies the air/rock density quantity by a fixed Id, which its units return as their
 * QuantityId.
 */
using System;

namespace BRASAREX.WelmeRen.Common
{
    public class AirDensityQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("88eb667b-74a6-4e09-bed3-24a648669bf9");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Air/rock density" : "Плотность воздуха/породы";
    }
}
