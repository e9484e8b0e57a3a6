/*
 * Describes the inch unit of pipe diameter for the units framework. It belongs to the pipe
 * diameter quantity and the imperial system, and takes its name and symbol from the current UI
 * language. It converts stored values by the factor 100 / 2.54, which puts it on the same metre
 * basis as the millimetre unit.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    class PipeDiameterInUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("959d36ce-159f-484d-80ec-fa063afe6c93");
        public Guid Id { get { return IdValue; } }

        public Guid QuantityId
        {
            get { return PipeDiameterQuantity.IdValue; }
        }

        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Inch" : "Дюйм"; }
        }

        public String UnitStr
        {
            get { return IoC.LanguageIsEnglish ? "in" : "д"; }
        }

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get { yield return ImperialSystemOfUnits.IdValue; }
        }

        public Double DisplayValue(double internalValue)
        {
            // Example: a stored 0.0254 gives 0.0254 × 100 / 2.54 = 1.0 inch, and InternalValue
            // reverses it.
            return internalValue * 100.0 / 2.54;
        }

        public Double InternalValue(double displayValue)
        {
            return displayValue / 100.0 * 2.54;
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // Shows two decimals but keeps three in storage.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 2,
                    DigitsAfterCommaForStorage = 3,
                    GroupDigits = true
                };
            }
        }

        public Double PriorityIndex
        {
            get { return 1; }
        }

    }
}
