/*
 * Declares the heat source power quantity whose IdValue the watt, kilowatt and Btu unit classes
 * return as their QuantityId.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.Heat
{
    public class AirHeatEmissionPowerQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("f3cf0456-d090-4244-b06b-c975c3538799");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Heat source power" : "Мощность источника тепловыделения";
    }
}
