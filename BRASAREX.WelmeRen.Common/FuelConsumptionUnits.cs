/*
 * Defines two fuel-consumption units, grams and kilograms per kilowatt hour, both tied to
 * FuelConsumptionQuantity through QuantityId. The kilogram unit converts by identity, so internal
 * values are in kg/kWh. The gram unit multiplies by 1000 for display and divides by 1000 on input.
 * Both units are offered only in the Standard and PostSovietUnion systems, and neither in
 * Imperial.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Common {
    public class FuelConsumptionGPerKWattHourUnit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("4811252a-591b-452d-afb4-4bc349e90b9f");

        public System.Guid Id {
            get {
                return IdValue;
            }
        }

        public Guid QuantityId {
            get {
                return FuelConsumptionQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Grams per kilowatt hour" : "Грамм на киловатт-час";
            }
        }

        public string UnitStr {
            get {
                return IoC.LanguageIsEnglish ? "g/kWh" : "г/кВт.ч";
            }
        }

        public double PriorityIndex {
            get {
                // Comes after the kilogram unit, which has PriorityIndex 1.
                return 2;
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds {
            get {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// One digit is shown after the comma, so 0.2105 kg/kWh appears as 210.5 g/kWh.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting {
            get {
                return new PhysicalQuantityUnitFormatting {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue) {
            // Worked example: 0.2105 internal × 1000 gives 210.5 g/kWh.
            return internalValue * 1000;
        }
        public double InternalValue(double displayValue) {
            // The inverse: 210.5 / 1000 = 0.2105 internal.
            return displayValue / 1000;
        }
    }

    public class FuelConsumptionKgPerKWattHourUnit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("b3c71f40-f6d1-4bf2-98be-c5c06173e884");

        public System.Guid Id {
            get {
                return IdValue;
            }
        }

        public Guid QuantityId {
            get {
                return FuelConsumptionQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Kilograms per kilowatt hour" : "Килограмм на киловатт-час";
            }
        }

        public string UnitStr {
            get {
                return IoC.LanguageIsEnglish ? "kg/kWh" : "кг/кВт.ч";
            }
        }

        public double PriorityIndex {
            get {
                return 1;
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds {
            get {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Four digits are shown and five kept, because in kilograms the same consumption needs
        /// four digits to carry what the gram unit shows with one.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting {
            get {
                return new PhysicalQuantityUnitFormatting {
                    DigitsAfterCommaForDisplay = 4,
                    DigitsAfterCommaForStorage = 5,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue) {
            // Identity: the internal value is already in kg/kWh.
            return internalValue;
        }
        public double InternalValue(double displayValue) {
            return displayValue;
        }
    }
}
