/*
 * Declares the wall area quantity that RibWallAreaM2Unit and RibWallAreaFt2Unit return as
 * QuantityId, with a localized DisplayName.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.Heat
{
    internal class RibWallAreaQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("18f9f213-2d82-4ea1-86c8-4826902ab2c2");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Airway wall area" : "Площадь поверхности стенок выработки";
    }
}
