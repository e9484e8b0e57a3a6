/*
 * Defines the fan-impeller-speed quantity and two units for it. The rpm unit converts by identity,
 * so the internal value is in revolutions per minute. The hertz unit divides that value by 60 for
 * display and multiplies by 60 when reading input. Both units are offered in all three systems of
 * units, and PriorityIndex gives hertz 0 and rpm 1.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Common {
    public class FanImpellerSpeedHertzUnit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("ae2a343a-1d2a-4af5-8b2a-f96e98de14d4");

        public System.Guid Id {
            get {
                return IdValue;
            }
        }

        public Guid QuantityId {
            get {
                return FanImpellerSpeedQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Hertz" : "Герц";
            }
        }

        public string UnitStr {
            get {
                return IoC.LanguageIsEnglish ? "Hz" : "Гц";
            }
        }

        /// <summary>
        /// The lowest PriorityIndex of the two speed units, with rpm at 1.
        /// </summary>
        public double PriorityIndex {
            get {
                return 0;
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds {
            get {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// One digit is shown and three are kept, more than the rpm unit, because dividing by 60
        /// leaves fractions: 1450 rpm is 24.1666… Hz, shown as 24.2.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting {
            get {
                return new PhysicalQuantityUnitFormatting {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 3,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue) {
            // Worked example: 1500 internal (rpm) / 60 gives 25 Hz.
            return internalValue / 60;
        }
        public double InternalValue(double displayValue) {
            // The inverse: 25 Hz × 60 = 1500 internal, so the two methods must keep the same
            // factor.
            return displayValue * 60;
        }
    }


    /// <summary>
    /// The quantity both speed units point to through QuantityId.
    /// </summary>
    public class FanImpellerSpeedQuantity: IPhysicalQuantity {
        public static readonly Guid IdValue = new Guid("665aa1fb-1b1d-4dfc-8fc7-e64fb4215f14");

        public Guid Id {
            get {
                return IdValue;
            }
        }
        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Fan impeller speed" : "Скорость вращения вентилятора";
            }
        }
    }

    public class FanImpellerSpeedRpmUnit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("c27766f4-b4ed-46c0-a2df-b3d509b13de8");

        public System.Guid Id {
            get {
                return IdValue;
            }
        }

        public Guid QuantityId {
            get {
                return FanImpellerSpeedQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Revolutions per minute" : "Число оборотов в минуту";
            }
        }

        public string UnitStr {
            get {
                return IoC.LanguageIsEnglish ? "rpm" : "об/мин";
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
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Whole revolutions are shown and one digit is kept after the comma.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting {
            get {
                return new PhysicalQuantityUnitFormatting {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 1,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue) {
            // Identity: the stored value is already in rpm, so 1500 shows as 1500.
            return internalValue;
        }
        public double InternalValue(double displayValue) {
            return displayValue;
        }
    }
}
