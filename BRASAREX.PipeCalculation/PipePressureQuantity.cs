/*
 * Defines the pipe-pressure quantity that the bar, megapascal, psi, technical-atmosphere and both
 * water-column units reference through QuantityId. Its display name follows IoC.LanguageIsEnglish.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    class PipePressureQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("ff7fbd54-7215-45b8-b454-9b95b91f6ccd");
        public Guid Id => IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Давление в водопроводе";
                else return "Pipe pressure";
            }
        }
    }
}
