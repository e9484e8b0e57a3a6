using System;
using System.Collections.Generic;

namespace BRASAREX.WelmeRen.Common
{
    #region EXPLOSION_ENERGY
    /// <summary>
    /// Единица измерения. Килоджоуль.
    /// </summary>
    public class ExplosionEnergyKJUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => ExplosionEnergyQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                // The name is chosen on every read, so a change of interface language takes effect
                // without recreating the unit.
                if (!IoC.LanguageIsEnglish)
                {
                    return "Килоджоуль";
                }
                else
                {
                    return "Kilojoule";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "КДж";
                }
                else
                {
                    return "КJ";
                }
            }
        }

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 1;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // This unit is listed in all three systems, because no other energy unit appears
                // alongside it.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // Storage keeps one more decimal than display. This lets a value typed with one
                // decimal survive the round trip through the internal unit.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // One internal energy unit shows as 1000 kJ. For example, 0.25 internal shows as 250
            // kJ. The internal scale is therefore a thousand kilojoules per unit.
            return internalValue * 1000d;
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            // This is the inverse of DisplayValue. For example, 250 kJ is stored as 0.25.
            return displayValue / 1000d;
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("0d3ff1a0-23e7-42e3-8565-dbba57deabb4");
    }
    #endregion

    #region EXPLOSION_PRESSURE

    /// <summary>
    /// Единица измерения. Мегапаскаль.
    /// </summary>
    public class ExplosionPressureMPascalUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => ExplosionPressureQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Мегапаскаль";
                }
                else
                {
                    return "Megapascal";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "МПа";
                }
                else
                {
                    return "MPa";
                }
            }
        }

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 9;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Both pressure units are listed in all three systems. PriorityIndex 9 ranks above
                // 10, so MPa is preferred over kPa when both apply.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // MPa values are small, so display keeps 3 decimals and storage keeps 6. For
                // example, 0.0012345 shows as 0.001 and is stored as 0.001235.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 3,
                    DigitsAfterCommaForStorage = 6,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // The MPa unit is the internal unit itself, so no conversion is applied in either
            // direction.
            return internalValue;
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            return displayValue;
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("3c6398c4-bec6-4798-a7aa-f6a16697999f");
    }

    /// <summary>
    /// Единица измерения. Килопаскаль.
    /// </summary>
    public class ExplosionPressureKPascalUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => ExplosionPressureQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Килопаскаль";
                }
                else
                {
                    return "Kilopascal";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "КПа";
                }
                else
                {
                    return "KPa";
                }
            }
        }

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 10;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // kPa is listed in the same systems as MPa but with a larger PriorityIndex, so it
                // comes second.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // The same pressure shown in kPa is 1000 times larger, so 0 display decimals here
                // carry about as much detail as 3 decimals in MPa.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 3,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // Internal explosion pressure is in megapascals, because the MPa unit returns it
            // unchanged. One MPa shows as 1000 kPa.
            return internalValue * 1000d;
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            // Kilopascals are divided by 1000 to give the stored MPa value. For example, 1500 kPa
            // is stored as 1.5.
            return displayValue / 1000d;
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("5e994f45-d8f7-4d87-83ce-9dda53ffe067");
    }

    #endregion

    #region ENGINE_POWER
    /// <summary>
    /// Физика. Величина. Мощность двигателя.
    /// </summary>
    public class EnginePowerQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Мощность двигателя";
                }
                else
                {
                    return "Engine power";
                }
            }
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("14ee91a6-b804-4ba3-a130-d8230d9fc2b4");
    }

    /// <summary>
    /// Единица измерения. Ватт.
    /// </summary>
    public class EnginePowerWattUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => EnginePowerQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Ватт";
                }
                else
                {
                    return "Watt";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Вт";
                }
                else
                {
                    return "W";
                }
            }
        }

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 0;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Watts and kilowatts are both offered only in the Standard and post-Soviet
                // systems, and both have PriorityIndex 0. Horsepower alone covers the Imperial
                // system.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // Watts are 1000 times finer than kilowatts, so no decimals are shown.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 1,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // Internal power is in kilowatts, so watts are 1000 times larger. For example, 1.5
            // internal shows as 1500 W.
            return internalValue * 1000d;
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            // Watts are divided by 1000 to give kilowatts. For example, 1500 W is stored as 1.5.
            return displayValue / 1000d;
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("467a2f3e-2cb8-4854-b667-adc7551b41ed");
    }

    /// <summary>
    /// Единица измерения. Киловатт.
    /// </summary>
    public class EnginePowerKiloWattUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => EnginePowerQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Киловатт";
                }
                else
                {
                    return "Kilowatt";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "кВт";
                }
                else
                {
                    return "kW";
                }
            }
        }

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 0;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Kilowatts share systems and priority 0 with watts, so their relative order is
                // not decided by PriorityIndex.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // One decimal of a kilowatt equals 100 W, so this matches the 0 decimals used for
                // watts.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // Kilowatts are the internal power unit, so the value passes through unchanged.
            return internalValue;
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            return displayValue;
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("8c84c413-de89-4a67-95e1-defd22a9b80b");
    }

    /// <summary>
    /// Единица измерения. Лошадиная сила.
    /// </summary>
    public class EnginePowerHorsepowerUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => EnginePowerQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Лошадиная сила";
                }
                else
                {
                    return "Horsepower";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "лс";
                }
                else
                {
                    return "hp";
                }
            }
        }

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 1;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Horsepower is listed only in the Imperial system, so metric users never see it
                // as an option.
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // Horsepower is shown as a whole number but stored to 2 decimals, which keeps the
                // ÷ 1.341 round trip close to the entered value.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // Internal engine power is in kilowatts, because the kilowatt unit returns it
            // unchanged. The factor 1.341 is horsepower per kilowatt, so 100 kW shows as 134.1 hp.
            return internalValue * 1.341;
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            // This divides by the same 1.341, so 134.1 hp is stored as 100 kW.
            return displayValue / 1.341;
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("d4092a5a-f260-4df8-991a-e7264e26fe98");
    }
    #endregion

    #region ENGINE_EFFICIENCY
    /// <summary>
    /// Физика. Величина. КПД двигателя.
    /// </summary>
    public class EngineEfficiencyQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "КПД двигателя";
                }
                else
                {
                    return "Engine efficiency";
                }
            }
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("a91e6937-785d-4081-b61b-1ee7bc5737c0");
    }

    /// <summary>
    /// Единица измерения. Процент.
    /// </summary>
    public class EngineEfficiencyPercentUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => EngineEfficiencyQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Процент";
                }
                else
                {
                    return "Percentage";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr
        {
            get
            {
                // The percent sign is language-neutral, so no branch on IoC.LanguageIsEnglish is
                // needed.
                return "%";
            }
        }

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 1;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Percent is the only efficiency unit, so it is listed in every system.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // A whole percent is shown, but 2 decimals are stored. For example, 0.8537 shows
                // as 85 % and is stored as 85.37.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // Efficiency is stored as a fraction. For example, 0.85 shows as 85 %. Storing 85
            // directly would show as 8500 %.
            return internalValue * 100d;
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            // Percent entries are divided by 100. For example, 85 % is stored as 0.85.
            return displayValue / 100d;
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("07220788-9ed0-4264-a035-241175cf4c34");
    }
    #endregion

    #region AIR_VELOCITY
    /// <summary>
    /// Физика. Величина. Скорость воздуха.
    /// </summary>
    public class AirVelocityQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Скорость воздуха";
                }
                else
                {
                    return "Air velocity";
                }
            }
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("07b477bd-ae81-4b78-9a66-73e9e2cec23f");
    }

    /// <summary>
    /// Единица измерения. Метр в секунду.
    /// </summary>
    public class AirVelocityMeterPerSecondUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => AirVelocityQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Метр в секунду";
                }
                else
                {
                    return "Meters per second";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "м/с";
                }
                else
                {
                    return "m/s";
                }
            }
        }

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 1;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Only m/s and km/h are offered in these systems. km/h has PriorityIndex 0, so it
                // is preferred over m/s with 1.
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // One decimal of m/s is about 0.36 km/h, so showing km/h with no decimals keeps
                // the two units at similar resolution.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 3,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // Metres per second is the internal velocity unit, so the value passes through
            // unchanged.
            return internalValue;
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            return displayValue;
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("e389a6c4-0b7c-480f-bf60-9c4e002b9d12");
    }

    /// <summary>
    /// Единица измерения. Километр в час.
    /// </summary>
    public class AirVelocityKmPerHourUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => AirVelocityQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Километр в час";
                }
                else
                {
                    return "Kilometers per hour";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "км/ч";
                }
                else
                {
                    return "kph";
                }
            }
        }

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 0;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // km/h has PriorityIndex 0, so it takes precedence over m/s in the same systems.
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // Whole km/h are shown, and one decimal is kept for storage.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 1,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // One m/s is 3600 m per hour, or 3.6 km per hour. For example, 2.5 m/s shows as 9
            // km/h.
            return internalValue * 3.6;
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            // This divides by the same 3.6, so km/h entries are stored as m/s.
            return displayValue / 3.6;
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("b62ec862-ce58-4784-8ba4-16a204bc97f5");
    }

    /// <summary>
    /// Единица измерения. Фут в секунду.
    /// </summary>
    public class AirVelocityFootPerSecondUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => AirVelocityQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Фут в секунду";
                }
                else
                {
                    return "Feet per second";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr => "fps";

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 1;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // fps is listed only in the Imperial system, ranking after mph (0) and before fpm
                // (2).
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // This matches the m/s precision, since fps is of similar magnitude.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 3,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // Internal velocity is in m/s, because the m/s unit returns it unchanged. The divisor
            // 0.3047996 m per foot gives 1 m/s ≈ 3.2808 fps.
            return internalValue / Conversions.MetersPerFoot;
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            // This must use the same 0.3047996 constant as DisplayValue, or a round trip will
            // change the stored speed.
            return displayValue * Conversions.MetersPerFoot;
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("ab53773b-e62d-4c49-ab2d-90c73a9a772a");
    }

    /// <summary>
    /// Единица измерения. Фут в минуту.
    /// </summary>
    public class AirVelocityFootPerMinuteUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => AirVelocityQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Фут в минуту";
                }
                else
                {
                    return "Feet per minute";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr => "fpm";

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 2;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // fpm is listed only in the Imperial system and is the lowest-ranked velocity unit
                // there, with PriorityIndex 2.
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // fpm values are about 60 times larger than fps, so whole numbers are shown.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 0,
                    DigitsAfterCommaForStorage = 2,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // Feet per second multiplied by 60 gives feet per minute. For example, 1 m/s ≈ 3.2808
            // fps ≈ 196.85 fpm. The constant 0.3047996 is shared with the fps unit, so the two
            // units agree with each other.
            return internalValue / Conversions.MetersPerFoot * 60;
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            // This is the exact inverse of DisplayValue. For example, 196.85 fpm returns about 1
            // m/s.
            return displayValue * Conversions.MetersPerFoot / 60;
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("5c4dedca-969f-443a-9ba2-d8b9bcc31112");
    }

    /// <summary>
    /// Единица измерения. Миля в час.
    /// </summary>
    public class AirVelocityMilesPerHourUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => AirVelocityQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Миля в час";
                }
                else
                {
                    return "Miles per hour";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr => "mph";

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 0;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // mph is listed only in the Imperial system and, with PriorityIndex 0, is its
                // preferred velocity unit.
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // mph values are of similar magnitude to m/s, so one decimal is shown.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 3,
                    GroupDigits = true,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // Metres per second are converted to metres per hour (× 3600) and then to miles (÷
            // 1609.344 m). For example, 1 m/s ≈ 2.237 mph.
            return internalValue * 3600 / Conversions.MetersPerMile;
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            // This reverses the mph conversion in the opposite order. For example, 2.237 mph
            // returns about 1 m/s.
            return displayValue / 3600 * Conversions.MetersPerMile;
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("e96acd29-5b77-4668-94ac-015552ece652");
    }
    #endregion

    #region AIR_TEMPERATURE_DELTA

    /// <summary>
    /// Физика. Величина. Перепад температуры воздуха.
    /// </summary>
    public class AirTemperatureDeltaQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Перепад температуры воздуха";
                }
                else
                {
                    return "Air temperature delta";
                }
            }
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("60966dd3-ccb6-4244-b501-18624a991629");
    }

    /// <summary>
    /// Единица измерения. Градус Цельсия.
    /// </summary>
    public class AirTemperatureDeltaDegreeCelsiusUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => AirTemperatureDeltaQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Градус Цельсия";
                }
                else
                {
                    return "Degree Celsius";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr
        {
            get
            {
                // This is the single Unicode character ℃, not the "°C" pair used by the
                // absolute-temperature unit. It is the only thing that tells the two Celsius units
                // apart in the UI.
                return "℃";
            }
        }

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 1;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // The Celsius delta is listed in every system, including Imperial, where it ranks
                // before Fahrenheit (1 against 2).
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // GroupDigits is not set here, unlike the non-temperature units, so the
                // PhysicalQuantityUnitFormatting default applies.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 2,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // The internal delta is in Celsius degrees, so this unit passes the value through
            // unchanged.
            return internalValue;
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            return displayValue;
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("7ab869a9-8b3d-4563-94d4-918ad44d7891");
    }

    /// <summary>
    /// Единица измерения. Градус Фаренгейта.
    /// </summary>
    public class AirTemperatureDeltaDegreeFahrenheitUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => AirTemperatureDeltaQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Градус Фаренгейта";
                }
                else
                {
                    return "Degree Fahrenheit";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr
        {
            get
            {
                // This is the single Unicode character ℉, not the "°F" pair used by the
                // absolute-temperature unit.
                return "℉";
            }
        }

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 2;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // The Fahrenheit delta is listed only in the Imperial system, ranking after
                // Celsius.
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // The same precision is used as for the Celsius delta. Because 1 °F of difference
                // is 5/9 °C, one decimal here is slightly finer.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 2,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // A temperature difference has no offset, so only the 9/5 scale applies. For example,
            // a 10 °C rise shows as 18 °F, not 50 °F. Using the absolute-temperature conversion
            // here would add a spurious 32.
            return internalValue * 9d / 5d;
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            // This inverts the 9/5 scale with no offset. For example, 18 °F returns 10 internal.
            return displayValue * 5d / 9d;
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("99b8fe24-accf-45fa-a2ea-3fac20833cbf");
    }
    #endregion

    #region AIR_TEMPERATURE

    /// <summary>
    /// Физика. Величина. Температура воздуха/породы.
    /// </summary>
    public class AirTemperatureQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Температура воздуха/породы";
                }
                else
                {
                    return "Air/rock temperature";
                }
            }
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("a87e7499-b941-4bee-80ed-cc6e2286b010");
    }

    /// <summary>
    /// Единица измерения. Градус Цельсия.
    /// </summary>
    public class AirTemperatureDegreeCelsiusUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => AirTemperatureQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Градус Цельсия";
                }
                else
                {
                    return "Degree Celsius";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr
        {
            get
            {
                // The symbol is the same in both languages. This is the two-character form, unlike
                // the ℃ glyph used for temperature deltas.
                return "°C";
            }
        }

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 1;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Celsius is listed in every system. In Standard and post-Soviet it ranks after
                // Kelvin, which has PriorityIndex 0.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // One decimal is shown and two are stored, with GroupDigits left at its default.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 2,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // Internal temperatures are in Celsius, so this unit passes the value through
            // unchanged.
            return internalValue;
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            return displayValue;
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("540424db-b1c9-4613-9116-2a83422cf50a");
    }

    /// <summary>
    /// Единица измерения. Градус Кельвина.
    /// </summary>
    public class AirTemperatureDegreeKelvinUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => AirTemperatureQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Градус Кельвина";
                }
                else
                {
                    return "Degree Kelvin";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr
        {
            get
            {
                // The symbol is the same in both languages.
                return "K";
            }
        }

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 0;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Kelvin is not offered in the Imperial system. Where it is offered, PriorityIndex
                // 0 makes it preferred over Celsius.
                yield return StandardSystemOfUnits.IdValue;
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // This uses the same precision as Celsius, because a kelvin step equals a Celsius
                // step.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 2,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // Kelvin is an offset scale, so this conversion is delegated to Conversions rather
            // than done with a factor. The internal temperature is in Celsius, because the Celsius
            // unit returns it unchanged. For example, 20 °C shows as about 293.15 K.
            return Conversions.FromCelsiusToKelvin(internalValue);
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            // This must be the exact inverse of the Kelvin DisplayValue, so that a value shown in
            // Kelvin and entered back stores the same Celsius number.
            return Conversions.FromKelvinToCelsius(displayValue);
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("7ac538c1-4a76-463c-bf62-b4445ade0835");
    }

    /// <summary>
    /// Единица измерения. Градус Фаренгейта.
    /// </summary>
    public class AirTemperatureDegreeFahrenheitUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => AirTemperatureQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Градус Фаренгейта";
                }
                else
                {
                    return "Degree Fahrenheit";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr
        {
            get
            {
                return "°F";
            }
        }

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 2;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Fahrenheit is listed only in the Imperial system, ranking after Celsius.
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // One decimal is shown and two are stored, with GroupDigits left at its default.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 1,
                    DigitsAfterCommaForStorage = 2,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // An absolute temperature needs both scale and offset, so the conversion goes through
            // Conversions. By contrast, the delta unit for the same scale only multiplies by 9/5.
            // For example, 20 °C shows as 68 °F.
            return Conversions.FromCelsiusToFahrenheit(internalValue);
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            // This must be the exact inverse of FromCelsiusToFahrenheit above. For example, 68 °F
            // returns 20 internal.
            return Conversions.FromFahrenheitToCelsius(displayValue);
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("bcf9d426-5c89-4a4b-ab79-fdb4e8c3f915");
    }
    #endregion

    #region Air Resistance

    /// <summary>
    /// Физика. Величина. Аэродинамическое сопротивление.
    /// </summary>
    public class AirResistanceQuantity : IPhysicalQuantity
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Аэродинамическое сопротивление";
                }
                else
                {
                    return "Airway resistance";
                }
            }
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("056302ff-38e5-4e76-8029-a332659bb5e6");
    }

    /// <summary>
    /// Единица измерения. Практическая единица.
    /// </summary>
    public class AirResistancePUUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => AirResistanceQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Практическая единица";
                }
                else
                {
                    return "Practical unit";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr
        {
            get
            {
                // The abbreviation is the same in both languages.
                return "PU";
            }
        }

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 1;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // PU is the only resistance unit listed in the Imperial system.
                yield return ImperialSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // Small PU values keep up to 4 decimals, but only 2 of them non-zero. Values from
                // LargeValue = 1 upward are rounded to integers, and values below 0.0001 count as
                // zero. For example, 0.012345 is meant to show as 0.012.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 4,
                    DigitsAfterCommaForStorage = 6,
                    MaxNonZeroDigitsAfterComma = 2,
                    RoundLargeValuesToInteger = true,
                    LargeValue = 1,
                    EqualToZeroValue = 0.0001,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // The Practical-unit factor is two multipliers applied in a row, and InternalValue
            // must divide by both of them. For example, 1 internal unit shows as 1 × 9.80665 ×
            // 8.942 ≈ 87.69 PU. Showing 87.69 PU and reading it back returns about 1.
            return internalValue * Conversions.G * 8.942;
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            // This must undo DisplayValue exactly by dividing by the same two factors. If one
            // constant is changed in only one of the two methods, every stored resistance drifts
            // on each save.
            return displayValue / Conversions.G / 8.942;
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("72fff3fe-cef4-49f6-809d-b6a8f9aa9b05");
    }

    /// <summary>
    /// Единица измерения. Мюрг.
    /// </summary>
    public class AirResistanceMurgUnit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => AirResistanceQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Мюрг";
                }
                else
                {
                    return "Murg";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr
        {
            get
            {
                // The Russian and English unit texts differ only in script and capitalisation.
                if (!IoC.LanguageIsEnglish)
                {
                    return "мюрг";
                }
                else
                {
                    return "Murg";
                }
            }
        }

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 0.9;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // Murg is listed only in the post-Soviet system. Its PriorityIndex 0.9 ranks it
                // ahead of any unit with index 1.
                yield return PostSovietUnionSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // Unlike the other resistance units, this formatting sets no
                // DigitsAfterCommaForStorage, so storage precision comes from the
                // PhysicalQuantityUnitFormatting default. Values at or above LargeValue = 1 are
                // rounded to an integer, and values below EqualToZeroValue = 0.001 are treated as
                // zero.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 3,
                    MaxNonZeroDigitsAfterComma = 1,
                    RoundLargeValuesToInteger = true,
                    LargeValue = 1,
                    EqualToZeroValue = 0.001,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // One internal resistance unit shows as 1000 murg. For example, 0.0025 internal shows
            // as 2.5 murg. This factor must stay in step with the N·s²/m⁸ and PU units, because
            // all three share the same internal value.
            return internalValue * 1000d;
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            return displayValue / 1000d;
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("1b3daf47-8eee-4447-a087-f756b7752eb8");
    }

    /// <summary>
    /// Единица измерения. Ньютон-секунда в квадрате на метр в восьмой.
    /// </summary>
    public class AirResistanceNS2M8Unit : IPhysicalQuantityUnit
    {
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public Guid Id => IdValue;

        /// <summary>
        /// Идентификатор величины.
        /// </summary>
        public Guid QuantityId => AirResistanceQuantity.IdValue;

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Ньютон-секунда в квадрате на метр в восьмой";
                }
                else
                {
                    return "Newton square second per meter in the eighth degree";
                }
            }
        }

        /// <summary>
        /// Текст единицы измерения.
        /// </summary>
        public string UnitStr
        {
            get
            {
                if (!IoC.LanguageIsEnglish)
                {
                    return "Н.с2/м8";
                }
                else
                {
                    return "N.s2/m8";
                }
            }
        }

        /// <summary>
        /// Индекс приоритета. Чем меньше индекс, тем выше приоритет. Используется для отображения.
        /// </summary>
        public double PriorityIndex => 1;

        /// <summary>
        /// Системы, в которых она используется.
        /// </summary>
        public IEnumerable<Guid> SystemOfUnitsIds
        {
            get
            {
                // N·s²/m⁸ is the only resistance unit listed in the Standard system.
                yield return StandardSystemOfUnits.IdValue;
            }
        }

        /// <summary>
        /// Форматирование значения при отображении по умолчанию.
        /// </summary>
        public PhysicalQuantityUnitFormatting DefaultFormatting
        {
            get
            {
                // The rounding threshold here is 10, not 1 as for the other resistance units.
                // Anything below 0.00001 is treated as zero.
                return new PhysicalQuantityUnitFormatting
                {
                    DigitsAfterCommaForDisplay = 4,
                    DigitsAfterCommaForStorage = 6,
                    MaxNonZeroDigitsAfterComma = 2,
                    RoundLargeValuesToInteger = true,
                    LargeValue = 10,
                    EqualToZeroValue = 0.00001,
                };
            }
        }

        /// <summary>
        /// Перевести значение из внутренних единиц в пользовательские.
        /// </summary>
        /// <param name="internalValue">Значение во внутренних единицах.</param>
        /// <returns>Значение в пользовательских единицах.</returns>
        public double DisplayValue(double internalValue)
        {
            // Internal resistance values are scaled so that 1 internal unit shows as 9.80665
            // N·s²/m⁸. Murg uses the same internal scale multiplied by 1000, so 1 murg reads back
            // as 0.001 internal, which shows as 0.00980665 N·s²/m⁸.
            return internalValue * Conversions.G;
        }

        /// <summary>
        /// Перевести значение из отображаемых единиц во внутренние.
        /// </summary>
        /// <param name="displayValue">Значение в отображаемых единицах.</param>
        /// <returns>Значение во внутренних единицах.</returns>
        public double InternalValue(double displayValue)
        {
            return displayValue / Conversions.G;
        }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        public static readonly Guid IdValue = new Guid("dc8bec4a-b956-4f1d-906d-00e440c9487a");
    }

    #endregion
}
