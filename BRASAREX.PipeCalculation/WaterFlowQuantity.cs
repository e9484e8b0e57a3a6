/*
 * Defines the water flow quantity. Every flow unit sets its QuantityId to IdValue so that the
 * units are grouped under it.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    internal class WaterFlowQuantity : IPhysicalQuantity
    {
        public Guid Id => IdValue;
        public string DisplayName => IoC.LanguageIsEnglish ? "Water flow" : "Расход воды";

        public static readonly Guid IdValue = new Guid("6d56d4a3-1af7-4133-b00a-9dec84333788");
    }
}
