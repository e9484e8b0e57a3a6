/*
 * Describes the millimetre unit of pipe diameter. It belongs to the pipe diameter quantity, is
 * reported for two systems of units, and takes its name and symbol from the UI language. It scales
 * stored values by 1000, so the stored value is in metres.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    class PipeDiameterMmUnit : IPhysicalQuantityUnit
    {
        public static readonly Guid IdValue = new Guid("e6bc132e-380e-4f22-8afd-077f4c3f2345");
        public Guid Id { get { return IdValue; } }

        public Guid QuantityId
        {
            get { return PipeDiameterQuantity.IdValue; }
        }

        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Millimeter" : "Миллиметр"; }
        }

        public String UnitStr
        {
            get { return IoC.LanguageIsEnglish ? "mm" : "мм"; }
        }

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            // Yields two system ids, where the inch unit yields only one.
            get
            {
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        public Double DisplayValue(double internalValue)
        {
            // Example: a stored 0.05 shows as 50 mm, and InternalValue turns 50 back into 0.05.
            return internalValue * 1000.0;
        }

        public Double InternalValue(double displayValue)
        {
            return displayValue / 1000.0;
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // Uses one decimal both on screen and in storage, e.g. 50.0.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 1,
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
