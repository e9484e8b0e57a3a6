/*
 * Defines the pipe-length quantity that the meter and foot units reference by QuantityId, with a
 * Russian or English display name chosen by IoC.LanguageIsEnglish.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    class PipeLengthQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("959868e4-7037-4999-9a7e-7de744d36bbf");
        public Guid Id => IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Длина водопровода";
                else return "Pipe length";
            }
        }
    }
}
