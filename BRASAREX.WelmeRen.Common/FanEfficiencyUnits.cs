/*
 * Defines the fan-efficiency quantity and a percentage unit for it. The internal value is a
 * fraction: DisplayValue multiplies it by 100 and InternalValue divides by 100, so 0.82 is shown
 * as 82 % and an entered 82 is kept as 0.82. The unit is offered in all three systems of units,
 * and its symbol is the same in both languages.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Common {
    public class FanEfficiencyPercentUnit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("2945b099-4ced-4030-976b-06b47c48f60e");

        public System.Guid Id {
            get {
                return IdValue;
            }
        }

        public Guid QuantityId {
            get {
                return FanEfficiencyQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Percentage" : "Процент";
            }
        }

        public string UnitStr {
            get {
                return "%";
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
        /// Shows whole percentages while keeping two digits after the comma.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting {
            get {
                return new PhysicalQuantityUnitFormatting {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true
                };
            }
        }

        public double DisplayValue(double internalValue) {
            // Worked example: 0.825 internal gives 82.5, shown as a whole percentage under the
            // default formatting.
            return internalValue * 100;
        }
        public double InternalValue(double displayValue) {
            return displayValue / 100;
        }
    }


    /// <summary>
    /// The quantity the percentage unit points to through QuantityId.
    /// </summary>
    public class FanEfficiencyQuantity: IPhysicalQuantity {
        public static readonly Guid IdValue = new Guid("81096714-cdd6-4b7d-a8bd-76edc71135d6");

        public Guid Id {
            get {
                return IdValue;
            }
        }
        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Fan effeciency" : "КПД вентилятора";
            }
        }
    }

}
