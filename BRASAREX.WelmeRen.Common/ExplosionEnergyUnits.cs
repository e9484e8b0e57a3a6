/*
 * Defines the explosion-energy quantity and a megajoule unit for it, each identified by a fixed
 * Guid. The unit names its quantity through QuantityId, and both of its conversion methods return
 * their argument unchanged, so a value kept internally is read and entered as megajoules. The
 * display names and symbols are picked from IoC.LanguageIsEnglish on each read, so they follow the
 * language setting at that moment.
 */
using System;
using System.Collections.Generic;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.WelmeRen.Common {
    public class ExplosionEnergyMJUnit: IPhysicalQuantityUnit {
        public static readonly Guid IdValue = new Guid("24b0f908-4fd7-4126-9259-c9838525331b");

        public System.Guid Id {
            get {
                return IdValue;
            }
        }

        /// <summary>
        /// Links the unit to its quantity by the quantity's static Guid, not by an instance.
        /// </summary>
        public Guid QuantityId {
            get {
                return ExplosionEnergyQuantity.IdValue;
            }
        }

        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Megajoule" : "Мегаджоуль";
            }
        }

        public string UnitStr {
            get {
                return IoC.LanguageIsEnglish ? "MJ" : "МДж";
            }
        }

        public double PriorityIndex {
            get {
                return 2;
            }
        }

        /// <summary>
        /// The iterator yields the three system Guids afresh on each enumeration, so the unit is
        /// offered in every one of them.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds {
            get {
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// A new formatting object is built on every read, so a caller that changes it does not
        /// alter the default seen by others; one digit is shown after the comma and two are kept.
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

        /// <summary>
        /// Identity in both directions: 12.5 internal shows as 12.5 MJ.
        /// </summary>
        public double DisplayValue(double internalValue) {
            return internalValue;
        }
        public double InternalValue(double displayValue) {
            return displayValue;
        }
    }


    public class ExplosionEnergyQuantity: IPhysicalQuantity {
        public static readonly Guid IdValue = new Guid("6dddceb7-447a-47ae-86e6-daad12cfbbcf");

        public Guid Id {
            get {
                return IdValue;
            }
        }
        public string DisplayName {
            get {
                return IoC.LanguageIsEnglish ? "Explosion energy" : "Энергия взрыва";
            }
        }
    }
}
