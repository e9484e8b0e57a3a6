/*
 * Describes the kilomurg unit of hydraulic resistance for the post-Soviet system and links it to
 * PipeHydraulicRQuantity through QuantityId. Its display value equals the internal value.
 * HydraulicResistanceMurgUnit multiplies that value by 1000 and HydraulicResistanceMegaMurgUnit
 * divides it by 1000.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation
{
    public class HydraulicResistanceKMurgUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("f3293f2a-3a60-441b-ae05-af14e862d8e4");
        public Guid Id => IdValue;

        public Guid QuantityId => PipeHydraulicRQuantity.IdValue;

        public string DisplayName 
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Киломюрг";
                else return "Kilomurg";
            }
        }

        public string UnitStr 
        {
            get
            {
                // When no language is set, the abbreviation is empty. This check runs before
                // LanguageIsEnglish is read.
                if (IoC.Language == null) return "";
                if (IoC.LanguageIsEnglish == false) return "кМюрг";
                else return "kMurg";
            }
        }

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting 
        {
            get 
            {
                // DigitsAfterCommaForStorage is not set here, unlike in the Atkinson unit, so
                // storage precision is whatever PhysicalQuantityUnitFormatting starts with.
                return new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 2,
                    MaxNonZeroDigitsAfterComma = 2,
                    RoundLargeValuesToInteger = true,
                    LargeValue = 1,
                    EqualToZeroValue = 0.000001,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Identity conversion: 3.2 internal shows as 3.2 kMurg, and InternalValue below returns it
        /// unchanged.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //Перевод в кМюрг (mf * hg)
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            //Перевод в кмюрг
            return displayValue;
        }
    }
}
