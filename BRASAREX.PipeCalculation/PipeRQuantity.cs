/*
 * Defines the pipe-resistance quantity used by the N·s2/m8, s2/m5 and s2/ft5 units through
 * QuantityId. It is separate from the hydraulic-resistance quantity, and IoC.LanguageIsEnglish
 * chooses its name.
 */
using System;
using BRASAREX.WelmeRen.Common;


namespace BRASAREX.PipeCalculation
{
    class PipeRQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("18bc1bff-d8c7-4c82-b595-d761513c235d");
        public Guid Id => IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Сопротивление водопровода";
                else return "Pipe resistance";
            }
        }
    }
}
