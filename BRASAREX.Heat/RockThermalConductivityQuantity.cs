/*
 * Declares the rock thermal conductivity quantity that the watt, kilocalorie and Btu conductivity
 * unit classes return as QuantityId.
 */
using BRASAREX.WelmeRen.Common;
using System;

namespace BRASAREX.Heat
{
    internal class RockThermalConductivityQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("6f4c78a6-6452-4c3e-88e4-64bc153c596f");

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Rock thermal conductivity" : "Температуропроводность породы";
    }
}
