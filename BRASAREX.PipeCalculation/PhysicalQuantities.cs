/*
 * Describes pump pressure (head) as a physical quantity and the ten units that can show it, each
 * converting between a display value and one internal value. The internal value is millimetres of
 * water column. That unit passes values through unchanged, and the metre and kilometre units
 * divide by powers of ten. The inch and foot units go through metres. Pa, bar, atm and MPa first
 * pass through Conversions.FromMmWaterColumnToPascal or its inverse, then scale. Every unit ties
 * itself to the quantity through QuantityId, names its system of units, and picks its caption and
 * symbol from IoC.LanguageIsEnglish on each read.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    /// <summary>
    /// Напор насоса
    /// </summary>
    class PumpPressureQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public static readonly Guid IdValue = Guid.Parse("1b20cea2-ca11-4b57-90e9-a13ba0465fc0");

        /// <summary>
        /// Id returns the shared static identifier, so every instance of the quantity reports the
        /// same Guid. Every unit below returns this same Guid from QuantityId.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// The caption is chosen on every read from IoC.LanguageIsEnglish. It therefore follows the
        /// language setting at the moment of the call, not when the object was created.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Pump pressure";
                else
                    return "Напор насоса";
            }
        }
    }
    /// <summary>
    /// Паскаль
    /// </summary>
    class PumpPressurePaUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public static readonly Guid IdValue = Guid.Parse("25f93a9e-e732-4961-b1ac-6cb0f9d28659");

        /// <summary>
        /// Each instance returns the same static Guid, so two instances of this unit are
        /// indistinguishable by Id.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Links this unit to PumpPressureQuantity. Every unit class in this file returns the same
        /// id here, which groups them as alternative units for one quantity.
        /// </summary>
        public Guid QuantityId => PumpPressureQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Pascal";
                else
                    return "Паскаль";
            }
        }

        /// <summary>
        /// The symbol shown beside numbers is, like the caption, re-chosen on each read from the
        /// current language flag.
        /// </summary>
        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Pa";
                else
                    return "Па";
            }
        }

        /// <summary>
        /// All four units tied to the standard system (Pa, bar, atm, MPa) return 1 here except MPa,
        /// which uses 1.1.
        /// </summary>
        public double PriorityIndex => 1;

        /// <summary>
        /// An iterator that yields one system id, evaluated lazily on each enumeration. This unit
        /// belongs only to the standard system.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// This expression-bodied property builds a new formatting object on every read, so a
        /// caller that changes the result does not affect later reads. Pascals show as whole
        /// numbers with digit grouping and are stored with two decimals.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
        {
            DigitsAfterCommaForDisplay = 0,
            DigitsAfterCommaForStorage = 2,
            GroupDigits = true
        };

        /// <summary>
        /// Converts the internal millimetres of water column to Pascal through the shared
        /// conversion. InternalValue below applies the inverse, and the two must stay paired so
        /// that a value survives a display-and-back round trip.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return Conversions.FromMmWaterColumnToPascal(internalValue);
        }

        public double InternalValue(double displayValue)
        {
            return Conversions.FromPascalToMmWaterColumn(displayValue);
        }
    }
    /// <summary>
    /// Миллиметр водного столба
    /// </summary>
    class PumpPressureMmWaterUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public static readonly Guid IdValue = Guid.Parse("0645ce3b-47bc-4f9a-bfb9-bcb31a467212");

        public Guid Id => IdValue;

        public Guid QuantityId => PumpPressureQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Millimeter of water column";
                else
                    return "Миллиметр водного столба";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "mmH2O";
                else
                    return "мм вод ст";
            }
        }

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Belongs only to the post-Soviet system, together with the metre and kilometre
                // units.
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
        {
            DigitsAfterCommaForDisplay = 1,
            DigitsAfterCommaForStorage = 3,
            GroupDigits = true
        };

        public double DisplayValue(double internalValue)
        {
            // An identity conversion, because the internal value is already in millimetres of
            // water column. The factors of every other unit in this file assume that, so this pair
            // must stay an identity.
            return internalValue;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue;
        }
    }
    /// <summary>
    /// Метр водного столба
    /// </summary>
    class PumpPressureMWaterUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public static readonly Guid IdValue = Guid.Parse("4ed6c1a4-6c84-4c5c-91a9-d3f3b2f99bbb");

        public Guid Id => IdValue;

        public Guid QuantityId => PumpPressureQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Meter of water column";
                else
                    return "Метр водного столба";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "mH2O";
                else
                    return "м вод ст";
            }
        }

        /// <summary>
        /// Within the post-Soviet system this unit uses 2, while the millimetre and kilometre units
        /// use 1.
        /// </summary>
        public double PriorityIndex => 2;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
        {
            DigitsAfterCommaForDisplay = 1,
            DigitsAfterCommaForStorage = 3,
            GroupDigits = true
        };

        /// <summary>
        /// Millimetres divided by 1000 give metres. For example, an internal 2500 displays as 2.5,
        /// and InternalValue multiplies 2.5 back to 2500.
        /// </summary>
        public double DisplayValue(double internalValue)
        {
            return internalValue / 1000;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue * 1000;
        }
    }
    /// <summary>
    /// Километр водного столба
    /// </summary>
    public class PumpPressureKWaterUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public static readonly Guid IdValue = Guid.Parse("3d21b2cd-ab05-495d-a46d-be7355ae8776");

        public Guid Id => IdValue;

        public Guid QuantityId => PumpPressureQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Kilometer of water column";
                else
                    return "Километр водного столба";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "kmH2O";
                else
                    return "км вод ст";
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

        /// <summary>
        /// 1,500 mm is 0.0015 km. Six stored decimals keep that value exactly, while three display
        /// decimals round it.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
        {
            DigitsAfterCommaForDisplay = 3,
            DigitsAfterCommaForStorage = 6,
            GroupDigits = true
        };

        public double DisplayValue(double internalValue)
        {
            // Divides by one million to go from millimetres to kilometres: 1,500,000 mm displays
            // as 1.5. InternalValue multiplies by the same factor.
            return internalValue / 1000000;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue * 1000000;
        }
    }
    /// <summary>
    /// Дюйм водного столба
    /// </summary>
    class PumpPressureInchWaterUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public static readonly Guid IdValue = Guid.Parse("2c76462e-d69a-4171-bfce-07b7edf890e7");

        public Guid Id => IdValue;

        public Guid QuantityId => PumpPressureQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Inch of water column";
                else
                    return "Дюйм водного столба";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "in WC";
                else
                    return "д вод ст";
            }
        }

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Listed only under the imperial system.
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
        {
            DigitsAfterCommaForDisplay = 3,
            DigitsAfterCommaForStorage = 5,
            GroupDigits = true
        };

        public double DisplayValue(double internalValue)
        {
            // Divides by 0.0254 and then by 1000, which together turn millimetres into inches. For
            // example, 254 mm gives 254 / 0.0254 = 10,000, and dividing by 1000 gives 10 in.
            // InternalValue multiplies by the same two factors.
            return internalValue / 0.0254 / 1000;
        }

        public double InternalValue(double displayValue)
        {
            return displayValue * 0.0254 * 1000;
        }
    }
    /// <summary>
    /// Бар
    /// </summary>
    public class PumpPressureBarUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public static readonly Guid IdValue = Guid.Parse("48084355-c115-4bce-902c-f3e855081770");

        public Guid Id => IdValue;

        public Guid QuantityId => PumpPressureQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Bar";
                else
                    return "Бар";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "bar";
                else
                    return "бар";
            }
        }

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Listed only under the standard system.
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
        {
            DigitsAfterCommaForDisplay = 6,
            DigitsAfterCommaForStorage = 3,
            GroupDigits = true
        };

        public double DisplayValue(double internalValue)
        {
            // Converts to Pascal first, then divides by 100,000 Pa per bar. If the Pascal
            // conversion yields 250,000, the display is 2.5 bar. InternalValue does the steps in
            // reverse order: it scales to Pascal first, then converts to millimetres.
            return Conversions.FromMmWaterColumnToPascal(internalValue) / 100000;
        }

        public double InternalValue(double displayValue)
        {
            return Conversions.FromPascalToMmWaterColumn(displayValue * 100000);
        }
    }
    /// <summary>
    /// Атмосфера
    /// </summary>
    public class PumpPressureAtmosphereUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public static readonly Guid IdValue = Guid.Parse("7a4d75ed-221c-4914-9a71-b11eb828438c");

        public Guid Id => IdValue;

        public Guid QuantityId => PumpPressureQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Atmosphere";
                else
                    return "Атмосфера";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "atm";
                else
                    return "атм";
            }
        }

        public double PriorityIndex => 1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
        {
            DigitsAfterCommaForDisplay = 6,
            DigitsAfterCommaForStorage = 3,
            GroupDigits = true
        };

        public double DisplayValue(double internalValue)
        {
            // Takes the same route as the bar unit but uses 101,325 Pa. A value whose Pascal
            // equivalent is 101,325 displays as exactly 1 atm.
            return Conversions.FromMmWaterColumnToPascal(internalValue) / 101325.0;
        }

        public double InternalValue(double displayValue)
        {
            return Conversions.FromPascalToMmWaterColumn(displayValue * 101325.0);
        }
    }
    /// <summary>
    /// Мега Паскаль
    /// </summary>
    public class PumpPressureMPaUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public static readonly Guid IdValue = Guid.Parse("bb7507b5-04ab-42b7-bdef-37f8a2858100");

        public Guid Id => IdValue;

        public Guid QuantityId => PumpPressureQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Mega Pascal";
                else
                    return "Мега Паскаль";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "МPa";
                else
                    return "МПа";
            }
        }

        /// <summary>
        /// 1.1 sets this unit apart from the Pa, bar and atm units of the same system, which all
        /// use 1.
        /// </summary>
        public double PriorityIndex => 1.1;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
        {
            DigitsAfterCommaForDisplay = 6,
            DigitsAfterCommaForStorage = 3,
            GroupDigits = true
        };

        public double DisplayValue(double internalValue)
        {
            // Pascal divided by one million. For example, a Pascal equivalent of 3,000,000
            // displays as 3.
            return Conversions.FromMmWaterColumnToPascal(internalValue) / 1000000;
        }

        public double InternalValue(double displayValue)
        {
            return Conversions.FromPascalToMmWaterColumn(displayValue * 1000000);
        }
    }
    /// <summary>
    /// Фунт-сила на квадратный дюйм
    /// </summary>
    class PumpPressurePsiUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public static readonly Guid IdValue = Guid.Parse("a297135b-f835-4428-b4b7-89588a75eba3");

        public Guid Id => IdValue;

        public Guid QuantityId => PumpPressureQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Pound-force per square inch";
                else
                    return "Фунт-сила на квадратный дюйм";
            }
        }

        /// <summary>
        /// The symbol is the same in both languages, so no language check is made.
        /// </summary>
        public string UnitStr => "psi";

        public double PriorityIndex => 2;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Only the display and storage decimals are set here. GroupDigits is left at the
        /// PhysicalQuantityUnitFormatting default, unlike the other units in this file, which set
        /// it to true.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
        {
            DigitsAfterCommaForDisplay = 3,
            DigitsAfterCommaForStorage = 5
        };

        public double DisplayValue(double internalValue)
        {
            // The internal value goes straight into FromKgToPounds, so the millimetre-of-water
            // figure is handled as kilograms per square metre. Multiplying by the reciprocal of
            // FromM2ToIn2(1), the square inches in one square metre, turns the per-square-metre
            // figure into a per-square-inch one.
            return Conversions.FromKgToPounds(internalValue) * (1 / Conversions.FromM2ToIn2(1));
        }

        public double InternalValue(double displayValue)
        {
            // Reverses the route: pounds become kilograms, then the result is multiplied by the
            // reciprocal of FromIn2ToM2(1), the square metres in one square inch. This turns a
            // per-square-inch figure back into a per-square-metre one.
            return Conversions.FromPoundsToKgs(displayValue) * (1 / Conversions.FromIn2ToM2(1));
        }
    }
    /// <summary>
    /// Фут водного столба
    /// </summary>
    class PumpPressureFootWaterUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор
        /// </summary>
        public static readonly Guid IdValue = Guid.Parse("557843b5-76f9-482f-b424-1e5ec117274e");

        public Guid Id => IdValue;

        public Guid QuantityId => PumpPressureQuantity.IdValue;

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Foot of water column";
                else
                    return "Фут водного столба";
            }
        }

        public string UnitStr
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "ftH2O";
                else
                    return "фт вод ст";
            }
        }

        /// <summary>
        /// Among the imperial pressure units this one uses 3, psi uses 2 and inch of water uses 1.
        /// </summary>
        public double PriorityIndex => 3;

        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
        {
            DigitsAfterCommaForDisplay = 1,
            DigitsAfterCommaForStorage = 3,
            GroupDigits = true
        };

        public double DisplayValue(double internalValue)
        {
            // Divides by 1000 first so that the foot conversion receives metres. For example, 3048
            // mm becomes 3.048 m, which is 10 ft for the standard foot of 0.3048 m. InternalValue
            // converts feet to metres and then multiplies by 1000.
            return Conversions.FromMetersToFeet(internalValue / 1000);
        }

        public double InternalValue(double displayValue)
        {
            return Conversions.FromFeetToMeters(displayValue) * 1000;
        }
    }
}
