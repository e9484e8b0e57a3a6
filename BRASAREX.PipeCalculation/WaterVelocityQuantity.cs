/*
 * Defines the water velocity quantity. Both velocity units point their QuantityId at IdValue, and
 * the name depends on IoC.LanguageIsEnglish.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    internal class WaterVelocityQuantity : IPhysicalQuantity
    {
        public Guid Id => IdValue;
        public string DisplayName => IoC.LanguageIsEnglish ? "Water velocity" : "Скорость воды";

        public static readonly Guid IdValue = new Guid("2bcc434a-cb05-4f40-910d-54d3a8278f00");
    }
}
