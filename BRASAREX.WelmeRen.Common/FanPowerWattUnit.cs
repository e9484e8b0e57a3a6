/*
 * Describes the watt unit of fan power for the standard and post-Soviet unit systems. The internal
 * value is the one the kilowatt unit shows unchanged, so this unit multiplies it by 1000 for
 * display and divides by 1000 on input.
 */
using System;
using System.Collections.Generic;

    namespace BRASAREX.WelmeRen.Common
    {
        public class FanPowerWattUnit : IPhysicalQuantityUnit
        {
            public readonly static Guid IdValue = new Guid("bed45788-d00f-40eb-ae98-f09a797aea2f");
            public Guid Id => IdValue;

            public Guid QuantityId => FanPowerQuantity.IdValue;

            public string DisplayName => IoC.LanguageIsEnglish ? "Watt" : "Ватт";

            public string UnitStr => IoC.LanguageIsEnglish ? "W" : "Вт";

            /// <summary>
            /// Priority is 0 here, while the kilowatt and horsepower units of this quantity use 1.
            /// </summary>
            public double PriorityIndex => 0;
        
            public IEnumerable<Guid> SystemOfUnitsIds
            {
                get
                {
                    yield return StandardSystemOfUnits.IdValue;
                    yield return PostSovietUnionSystemOfUnits.IdValue;
                }
            }

            public PhysicalQuantityUnitFormatting DefaultFormatting
            {
                get => new PhysicalQuantityUnitFormatting()
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 1,
                    GroupDigits = true
                };
            }

            /// <summary>
            /// Example: internal 2.5 shows as 2500 W, and InternalValue(2500) gives back 2.5.
            /// </summary>
            public double DisplayValue(double internalValue)
            {
                return internalValue * 1000;
            }

            public double InternalValue(double displayValue)
            {
                return displayValue / 1000;
            }
        }
    }
