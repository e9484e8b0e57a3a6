/*
 * Defines the fan air-flow quantity and five units for it. The cubic-metre-per-second unit
 * converts by identity, so internal values are in m3/s. The other units scale from that value: the
 * cubic-foot units go through Conversions.FromM3ToFt3 and FromFt3ToM3, then apply a factor of 60
 * for per-minute and 1000 for thousands. The units are split across systems: the three cubic-foot
 * units are offered only in Imperial, m3/min only in PostSovietUnion, and m3/s in Standard and
 * PostSovietUnion. Within each system their PriorityIndex values differ.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Common {
    public class FanQFt3PerMinuteUnit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("9d5a0890-64fa-4418-8c71-7a2fb1276010");

        public Guid Id {
            get {
                return IdValue;
            }
        }

        public Guid QuantityId {
            get {
                return FanQQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Cubic feet per minute" : "Фут кубический в минуту";
            }
        }

        public string UnitStr {
            get {
                // Both branches return the same symbol, so the language setting does not change
                // it.
                return IoC.LanguageIsEnglish ? "cfpm" : "cfpm";
            }
        }

        public double PriorityIndex {
            get {
                return 1;
            }
        }

        /// <summary>
        /// Listed only in the Imperial system, like the other cubic-foot units here.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds {
            get {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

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
            // Converts the per-second volume to cubic feet, then multiplies by 60 for per minute,
            // so a flow that the cfps unit shows as 10 shows here as 600.
            return Conversions.FromM3ToFt3(internalValue) * 60;
        }
        public double InternalValue(double displayValue) {
            // Reverse order: back to cubic metres through the helper, then divided by 60; round
            // trips hold only while FromFt3ToM3 inverts FromM3ToFt3.
            return Conversions.FromFt3ToM3(displayValue) / 60;
        }
    }

    public class FanQFt3PerSecondUnit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("92f2f986-2bfa-4c19-a89b-a686d3262f9a");

        public System.Guid Id {
            get {
                return IdValue;
            }
        }

        public Guid QuantityId {
            get {
                return FanQQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Cubic feet per second" : "Фут кубический в секунду";
            }
        }

        public string UnitStr {
            get {
                return "cfps";
            }
        }

        public double PriorityIndex {
            get {
                // Lowest of the three Imperial flow units here: cfps 0, cfpm 1, kcfpm 2.
                return 0;
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds {
            get {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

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
            // No time factor is needed, since the internal value is already per second.
            return Conversions.FromM3ToFt3(internalValue);
        }
        public double InternalValue(double displayValue) {
            return Conversions.FromFt3ToM3(displayValue);
        }
    }

    public class FanQKFt3PerMinuteUnit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("37f45d02-416b-44fd-ad03-b64c8bd7d4e5");

        public Guid Id {
            get {
                return IdValue;
            }
        }

        public Guid QuantityId {
            get {
                return FanQQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Thousands cubic feet per minute" : "Тысяча футов кубических в минуту";
            }
        }

        public string UnitStr {
            get {
                // Like the cfpm unit, both branches return the same symbol.
                return IoC.LanguageIsEnglish ? "kcfpm" : "kcfpm";
            }
        }

        public double PriorityIndex {
            get {
                return 2;
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds {
            get {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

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
            // The cfpm figure divided by 1000, so a flow of 50,000 cfpm shows as 50 kcfpm.
            return Conversions.FromM3ToFt3(internalValue) * 60 / 1000;
        }
        public double InternalValue(double displayValue) {
            // Undoes DisplayValue step by step: cubic metres, divided by 60, then multiplied by
            // 1000.
            return Conversions.FromFt3ToM3(displayValue) / 60 * 1000;
        }
    }

    public class FanQM3PerMinuteUnit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("6c855e6f-6b41-46ca-9337-fcfcc3c56d1d");

        public Guid Id {
            get {
                return IdValue;
            }
        }

        public Guid QuantityId {
            get {
                return FanQQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Cubic meters per minute" : "Метр кубический в минуту";
            }
        }

        public string UnitStr {
            get {
                return IoC.LanguageIsEnglish ? "m3/min" : "м3/мин";
            }
        }

        public double PriorityIndex {
            get {
                // Shares PriorityIndex 2 with the kcfpm unit, but the two never share a system of
                // units.
                return 2;
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds {
            get {
                // Offered only in PostSovietUnion; Standard has only the m3/s unit among these.
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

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
            // Worked example: 2 m3/s internal × 60 gives 120 m3/min.
            return internalValue * 60;
        }
        public double InternalValue(double displayValue) {
            // The inverse: 120 m3/min / 60 = 2 m3/s internal.
            return displayValue / 60;
        }
    }

    public class FanQM3PerSecondUnit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("a16a2b84-2422-48d6-8791-215f1a41a923");

        public Guid Id {
            get {
                return IdValue;
            }
        }

        public Guid QuantityId {
            get {
                return FanQQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Cubic meters per second" : "Метр кубический в секунду";
            }
        }

        public string UnitStr {
            get {
                return IoC.LanguageIsEnglish ? "m3/s" : "м3/с";
            }
        }

        public double PriorityIndex {
            get {
                return 1;
            }
        }

        public IEnumerable<Guid> SystemOfUnitsIds {
            get {
                // Standard and PostSovietUnion only; Imperial is served by the cubic-foot units
                // here.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Unlike the other flow units, two digits are shown after the comma, so 0.75 m3/s keeps
        /// its fraction on screen.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting {
            get {
                return new PhysicalQuantityUnitFormatting {
                    DigitsAfterCommaForDisplay = 2,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue) {
            // Identity: the internal value is already in m3/s, so 0.75 shows as 0.75.
            return internalValue;
        }
        public double InternalValue(double displayValue) {
            return displayValue;
        }
    }


    /// <summary>
    /// The quantity all five flow units point to through QuantityId.
    /// </summary>
    public class FanQQuantity: IPhysicalQuantity {
        public static readonly Guid IdValue = new Guid("f78a315d-e1d2-4fcf-8d91-5ddbad8148f2");

        public Guid Id {
            get {
                return IdValue;
            }
        }
        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Fan air quantity" : "Расход на вентиляторе";
            }
        }
    }
}
