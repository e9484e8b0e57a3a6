/*
 * Describes the megamurg unit of hydraulic resistance for the post-Soviet system and ties it to
 * PipeHydraulicRQuantity. DisplayValue divides the internal value by 1000 and InternalValue
 * multiplies it back. A megamurg figure is therefore a thousandth of the kilomurg figure, which
 * itself equals the internal value.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.PipeCalculation
{
    public class HydraulicResistanceMMurgUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("2f6944c5-f208-42d6-be1e-995a37e152c8");
        public Guid Id => IdValue;

        public Guid QuantityId => PipeHydraulicRQuantity.IdValue;

        public string DisplayName 
        {
            get
            {
                if (IoC.LanguageIsEnglish == false) return "Мегамюрг";
                else return "Megamurg";
            }
        }

        public string UnitStr 
        {
            get
            {
                // An unset language yields an empty abbreviation before the English check runs.
                if (IoC.Language == null) return "";
                if (IoC.LanguageIsEnglish == false) return "ММюрг";
                else return "МMurg";
            }
        }

        /// <summary>
        /// Shares priority 1 with the kilomurg unit; the murg unit uses 0.9.
        /// </summary>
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
                // This formatting matches the kilomurg unit field for field, including leaving the
                // storage digits unset.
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
        /// Example: an internal value of 2500 shows as 2.5, and InternalValue(2.5) gives 2500
        /// again.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            //Перевод в Ммюрг (mf * hg)
            return internalValue / 1000;
        }

        public double InternalValue(double displayValue)
        {
            //Перевод в Мюрг (mf * hg)
            return displayValue * 1000;
        }
    }
}
