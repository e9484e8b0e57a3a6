/*
 * Defines the hydraulic-resistance quantity that the Atkinson, murg and N·s2/m8 units point to
 * through their QuantityId. It gives its name in Russian unless the language is English.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    public class PipeHydraulicRQuantity : IPhysicalQuantity
    {
        public static readonly Guid IdValue = new Guid("db7d97c1-1e38-4152-b949-26f4b6de227c");
        public Guid Id => IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Гидравлическое сопротивление";
                else return "Hydraulic resistance";
            }
        }
    }
}
