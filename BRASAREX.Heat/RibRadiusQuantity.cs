/*
 * Declares the radius quantity that RibRadiusMeterUnit and RibRadiusFootUnit both return through
 * QuantityId, with a localized DisplayName.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.Heat
{
    internal class RibRadiusQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("61e6c308-e371-4bf6-874b-91098095bde6");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Airway radius" : "Радиус выработки/тепловыравнивающей рубашки";
    }
}
