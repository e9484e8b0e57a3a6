/*
 * Declares the quantities and units the program can show values in, each as a class identified by
 * a fixed Guid. Every quantity class exposes only its Guid and a display name. Every unit class
 * points to its quantity through QuantityId, lists the systems of units it belongs to, supplies
 * default formatting, and converts values through a pair of inverse methods. Each quantity keeps
 * values in one internal scale, which is the unit whose two methods return their input unchanged
 * where such a unit exists. DisplayValue moves a value from that scale into the chosen unit and
 * InternalValue moves it back. Display names and some unit strings are chosen from
 * IoC.LanguageIsEnglish each time they are read.
 */
namespace BRASAREX.WelmeRen.Common
{
	#region Fuel consumption

	/// <summary>
	/// Pounds per horsepower-hour unit for fuel consumption, offered only in the imperial system.
	/// It converts by a single factor: an internal 0.5 shows as 0.5 × 1.644 = 0.822, and
	/// InternalValue divides 0.822 by 1.644 to get back 0.5.
	/// </summary>
	public class FuelConsumptionLbPerHorsepowerHourUnit : IPhysicalQuantityUnit
	{
		/// <summary>
		/// Returns the static IdValue, so every instance and the type itself report the same
		/// identity. The static field is initialized before its first read, so declaring it below
		/// this property has no effect.
		/// </summary>
		public System.Guid Id => IdValue;

		/// <summary>
		/// This unit's identity. The literal must differ from every other IdValue here, because two
		/// classes with the same literal would report the same Id.
		/// </summary>
		public static readonly System.Guid IdValue = new System.Guid("db9de33a-8548-4179-9f4d-6512bb899adf");
		/// <summary>
		/// Links the unit to its quantity by reading that class's IdValue field instead of
		/// repeating the literal, so the link still holds if that Guid changes.
		/// </summary>
		public System.Guid QuantityId => FuelConsumptionQuantity.IdValue;
		/// <summary>
		/// The language flag is read on every access, so a change to IoC.LanguageIsEnglish shows up
		/// on the next read without creating a new unit object.
		/// </summary>
		public string DisplayName => IoC.LanguageIsEnglish ? "Pounds per horsepower" : "Фунт на лошадиную силу в час";
		public string UnitStr => "lb/hph";
		/// <summary>
		/// Fuel consumption has only this one unit in this file, so its PriorityIndex of 1 has no
		/// sibling here to be compared with.
		/// </summary>
		public double PriorityIndex => 1;
		/// <summary>
		/// Because this is an iterator, each enumeration runs the body again and yields a fresh
		/// sequence. Here the sequence holds only the imperial system's id.
		/// </summary>
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return ImperialSystemOfUnits.IdValue;
			}
		}
		/// <summary>
		/// Being expression-bodied, this builds a new formatting object on every read, so a caller
		/// that changes the returned object does not affect later reads. Storage keeps two more
		/// decimals than display, so saved values are finer than what is shown.
		/// </summary>
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 4,
			DigitsAfterCommaForStorage = 6,
			GroupDigits = true
		};

		/// <summary>
		/// DisplayValue and InternalValue are inverses. A round trip returns the original value up
		/// to double-precision rounding.
		/// </summary>
		public double DisplayValue(double internalValue)
		{
			return internalValue * 1.644;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue / 1.644;
		}
	}
	
	/// <summary>
	/// Groups the fuel-consumption units under one Guid. It holds no conversion logic; each unit
	/// carries its own.
	/// </summary>
	public class FuelConsumptionQuantity : IPhysicalQuantity
	{
		public static readonly System.Guid IdValue = new System.Guid("deccdd5e-2254-423b-9f0b-8a3f5a000613");
		
		public System.Guid Id => IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Brake specific fuel consumption" : "Удельный расход топлива";
	}

	#endregion
	
	#region Carbon monoxide concentration

	/// <summary>
	/// CO concentration in percent, listed in all three systems. Both conversions return their
	/// input unchanged, so the internal scale for CO concentration is percent, and an internal 0.5
	/// shows as 0.5 %.
	/// </summary>
	public class CarbonMonoxideConcentrationPercentUnit : IPhysicalQuantityUnit
	{
		public System.Guid Id => IdValue;

		public static readonly System.Guid IdValue = new System.Guid("6a6040d8-e496-4e5f-89fc-54be035d76eb");
		public System.Guid QuantityId => CarbonMonoxideConcentrationQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Percentage" : "Процент";
		public string UnitStr => "%";
		public double PriorityIndex => 1;
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
				yield return ImperialSystemOfUnits.IdValue;
			}
		}
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 4,
			DigitsAfterCommaForStorage = 6,
			GroupDigits = true
		};

		/// <summary>
		/// Identity conversion: percent is already the internal scale.
		/// </summary>
		public double DisplayValue(double internalValue)
		{
			return internalValue;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue;
		}
	}

	/// <summary>
	/// CO concentration in parts per million, sharing the percent unit's internal scale. Dividing
	/// by 0.0001 is the same as multiplying by 10 000: an internal 0.05 % shows as 500 ppm, and
	/// InternalValue turns 500 × 0.0001 back into 0.05.
	/// </summary>
	public class CarbonMonoxideConcentrationPpmUnit : IPhysicalQuantityUnit
	{
		public System.Guid Id => IdValue;

		public static readonly System.Guid IdValue = new System.Guid("54cb9183-01ec-41df-b054-4db864f8d0c8");
		public System.Guid QuantityId => CarbonMonoxideConcentrationQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Parts per million" : "Миллионная доля";
		public string UnitStr => "ppm";
		/// <summary>
		/// Within each concentration quantity, ppm uses 0 and percent uses 1.
		/// </summary>
		public double PriorityIndex => 0;
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
				yield return ImperialSystemOfUnits.IdValue;
			}
		}
		/// <summary>
		/// Display uses zero decimals, so ppm values appear as whole numbers, while storage keeps
		/// two decimals.
		/// </summary>
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 0,
			DigitsAfterCommaForStorage = 2,
			GroupDigits = true
		};

		public double DisplayValue(double internalValue)
		{
			return internalValue / 0.0001;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue * 0.0001;
		}
	}
	
	/// <summary>
	/// CO concentration has its own Guid, separate from the gas, H2 and CH4 quantities. Their units
	/// therefore belong to different quantities even though their conversions are the same.
	/// </summary>
	public class CarbonMonoxideConcentrationQuantity : IPhysicalQuantity
	{
		public static readonly System.Guid IdValue = new System.Guid("92530d0a-131e-4b00-bc4e-9ce8c084c11e");
		
		public System.Guid Id => IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "CO concentration" : "Концентрация CO";
	}

	#endregion

	#region Gas concentration
	
	/// <summary>
	/// General gas concentration in percent. Its internal scale is percent, as the identity
	/// conversions show.
	/// </summary>
	public class GasConcentrationPercentUnit : IPhysicalQuantityUnit
	{
		public System.Guid Id => IdValue;

		public static readonly System.Guid IdValue = new System.Guid("d14ca5b0-1637-4e63-bb6c-a122196483cc");
		public System.Guid QuantityId => GasConcentrationQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Percentage" : "Процент";
		public string UnitStr => "%";
		public double PriorityIndex => 1;
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
				yield return ImperialSystemOfUnits.IdValue;
			}
		}
		/// <summary>
		/// At five display and nine storage decimals, this is finer than the other percent units in
		/// this file, which use at most four and six.
		/// </summary>
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 5,
			DigitsAfterCommaForStorage = 9,
			GroupDigits = true
		};

		public double DisplayValue(double internalValue)
		{
			return internalValue;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue;
		}
	}
	
	/// <summary>
	/// Gas concentration in ppm, using the same ×10 000 scaling from percent as the other ppm
	/// units. An internal 0.002 % shows as 20 ppm.
	/// </summary>
	public class GasConcentrationPpmUnit : IPhysicalQuantityUnit
	{
		public System.Guid Id => IdValue;

		public static readonly System.Guid IdValue = new System.Guid("2ffc5c9b-9da5-4e06-bea0-fee8ffcf26dd");
		public System.Guid QuantityId => GasConcentrationQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Parts per million" : "Миллионная доля";
		public string UnitStr => "ppm";
		public double PriorityIndex => 0;
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
				yield return ImperialSystemOfUnits.IdValue;
			}
		}
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 0,
			DigitsAfterCommaForStorage = 2,
			GroupDigits = true
		};

		/// <summary>
		/// Dividing by 0.0001 is the same as multiplying by 10 000: an internal 0.002 % shows as 20
		/// ppm.
		/// </summary>
		public double DisplayValue(double internalValue)
		{
			return internalValue / 0.0001;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue * 0.0001;
		}
	}

	/// <summary>
	/// Quantity that the two gas-concentration units above point to through QuantityId.
	/// </summary>
	public class GasConcentrationQuantity : IPhysicalQuantity
	{
		public static readonly System.Guid IdValue = new System.Guid("c2cf7056-34c6-4318-91f0-27045145957e");
		
		public System.Guid Id => IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Gas concentration" : "Концентрация газа";
	}

	#endregion

	#region Hydrogen concentration

	/// <summary>
	/// Hydrogen concentration in percent. Its identity conversions make percent the internal scale
	/// for H2.
	/// </summary>
	public class HydrogenConcentrationPercentUnit : IPhysicalQuantityUnit
	{
		public System.Guid Id => IdValue;

		public static readonly System.Guid IdValue = new System.Guid("c6787a44-0180-4715-9b97-8193ee7294e7");
		public System.Guid QuantityId => HydrogenConcentrationQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Percentage" : "Процент";
		public string UnitStr => "%";
		public double PriorityIndex => 1;
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
				yield return ImperialSystemOfUnits.IdValue;
			}
		}
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 4,
			DigitsAfterCommaForStorage = 6,
			GroupDigits = true
		};

		/// <summary>
		/// Identity conversion: percent is already the internal scale.
		/// </summary>
		public double DisplayValue(double internalValue)
		{
			return internalValue;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue;
		}
	}

	/// <summary>
	/// Hydrogen concentration in ppm. An internal 0.1 % shows as 0.1 / 0.0001 = 1000 ppm.
	/// </summary>
	public class HydrogenConcentrationPpmUnit : IPhysicalQuantityUnit
	{
		public System.Guid Id => IdValue;

		public static readonly System.Guid IdValue = new System.Guid("5c5fd604-846d-4407-8640-f0a76042b619");
		public System.Guid QuantityId => HydrogenConcentrationQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Parts per million" : "Миллионная доля";
		public string UnitStr => "ppm";
		public double PriorityIndex => 0;
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
				yield return ImperialSystemOfUnits.IdValue;
			}
		}
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 0,
			DigitsAfterCommaForStorage = 2,
			GroupDigits = true
		};

		/// <summary>
		/// Dividing by 0.0001 turns percent into ppm, and InternalValue multiplies by 0.0001 to
		/// reverse it.
		/// </summary>
		public double DisplayValue(double internalValue)
		{
			return internalValue / 0.0001;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue * 0.0001;
		}
	}

	/// <summary>
	/// Quantity that the two H2 units point to.
	/// </summary>
	public class HydrogenConcentrationQuantity : IPhysicalQuantity
	{
		public static readonly System.Guid IdValue = new System.Guid("34fcd3cf-e6d4-4701-b660-b86e0ce939ed");
		
		public System.Guid Id => IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "H2 concentration" : "Концентрация H2";
	}

	#endregion
	
	#region Methane concentration

	/// <summary>
	/// Methane concentration in percent, the internal scale for CH4. It has coarser formatting than
	/// the other percent units: two display decimals and four storage decimals.
	/// </summary>
	public class MethaneConcentrationPercentUnit : IPhysicalQuantityUnit
	{
		public System.Guid Id => IdValue;

		public static readonly System.Guid IdValue = new System.Guid("13956ad4-07a9-4d24-b9c7-35880c4854ac");
		public System.Guid QuantityId => MethaneConcentrationQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Percentage" : "Процент";
		public string UnitStr => "%";
		public double PriorityIndex => 1;
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
				yield return ImperialSystemOfUnits.IdValue;
			}
		}
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 2,
			DigitsAfterCommaForStorage = 4,
			GroupDigits = true
		};

		/// <summary>
		/// Identity conversion: percent is already the internal scale.
		/// </summary>
		public double DisplayValue(double internalValue)
		{
			return internalValue;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue;
		}
	}

	/// <summary>
	/// Methane concentration in ppm. An internal 1.25 % shows as 12 500 ppm.
	/// </summary>
	public class MethaneConcentrationPpmUnit : IPhysicalQuantityUnit
	{
		public System.Guid Id => IdValue;

		public static readonly System.Guid IdValue = new System.Guid("af2dd985-ed7a-4026-a39e-652bcb2f8717");
		public System.Guid QuantityId => MethaneConcentrationQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Parts per million" : "Миллионная доля";
		public string UnitStr => "ppm";
		public double PriorityIndex => 0;
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
				yield return ImperialSystemOfUnits.IdValue;
			}
		}
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 0,
			DigitsAfterCommaForStorage = 2,
			GroupDigits = true
		};

		/// <summary>
		/// Dividing by 0.0001 turns percent into ppm, and InternalValue multiplies by 0.0001 to
		/// reverse it.
		/// </summary>
		public double DisplayValue(double internalValue)
		{
			return internalValue / 0.0001;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue * 0.0001;
		}
	}

	/// <summary>
	/// Quantity that the two CH4 units point to.
	/// </summary>
	public class MethaneConcentrationQuantity : IPhysicalQuantity
	{
		public static readonly System.Guid IdValue = new System.Guid("427bd56d-26f5-41a5-9a95-4e4e21b65b45");
		
		public System.Guid Id => IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "CH4 concentration" : "Концентрация CH4";
	}
	
	#endregion
	
	#region Gas emission

	/// <summary>
	/// Cubic feet per minute for gas emission, offered only in the imperial system. DisplayValue
	/// turns the internal cubic meters per second into cubic feet per second through
	/// Conversions.FromM3ToFt3, then multiplies by 60 seconds. InternalValue undoes both steps in
	/// reverse order: feet to meters, then divides by 60.
	/// </summary>
	public class GasEmissionFt3PerMinuteUnit : IPhysicalQuantityUnit
	{
		public System.Guid Id => IdValue;

		public static readonly System.Guid IdValue = new System.Guid("004a274e-e7bb-4b97-9fa6-e83e796a0472");
		public System.Guid QuantityId => GasEmissionQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Cubic feet per minute" : "Фут кубический в минуту";
		/// <summary>
		/// This unit string is the same in both languages, unlike the metric gas-emission units
		/// below.
		/// </summary>
		public string UnitStr => "cfpm";
		public double PriorityIndex => 2;
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return ImperialSystemOfUnits.IdValue;
			}
		}
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 4,
			DigitsAfterCommaForStorage = 6,
			GroupDigits = true
		};

		/// <summary>
		/// The ×60 comes after the volume conversion and InternalValue divides by 60 after
		/// converting back, so the two methods stay exact inverses of each other.
		/// </summary>
		public double DisplayValue(double internalValue)
		{
			return Conversions.FromM3ToFt3(internalValue) * 60;
		}

		public double InternalValue(double displayValue)
		{
			return Conversions.FromFt3ToM3(displayValue) / 60;
		}
	}
	
	/// <summary>
	/// Cubic feet per second. Because the internal scale is already per second, only the volume
	/// changes and there is no time factor.
	/// </summary>
	public class GasEmissionFt3PerSUnit : IPhysicalQuantityUnit
	{
		public System.Guid Id => IdValue;

		public static readonly System.Guid IdValue = new System.Guid("a577b523-d7a0-491c-a8ea-11a94f7b51ac");
		public System.Guid QuantityId => GasEmissionQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Cubic feet per second" : "Фут кубический в секунду";
		public string UnitStr => "cfps";
		public double PriorityIndex => 1;
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return ImperialSystemOfUnits.IdValue;
			}
		}
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 5,
			DigitsAfterCommaForStorage = 7,
			GroupDigits = true
		};

		/// <summary>
		/// Only the volume conversion is applied here, with no time scaling.
		/// </summary>
		public double DisplayValue(double internalValue)
		{
			return Conversions.FromM3ToFt3(internalValue);
		}

		public double InternalValue(double displayValue)
		{
			return Conversions.FromFt3ToM3(displayValue);
		}
	}
	
	/// <summary>
	/// Liters per second, offered in the standard and post-Soviet systems. The internal cubic
	/// meters are multiplied by 1000: 0.0025 m3/s shows as 2.5 l/s, and 2.5 / 1000 returns 0.0025.
	/// </summary>
	public class GasEmissionLiterPerSUnit : IPhysicalQuantityUnit
	{
		public System.Guid Id => IdValue;

		public static readonly System.Guid IdValue = new System.Guid("aa5b6c89-37b5-402b-a5c1-69fc20770e9a");
		public System.Guid QuantityId => GasEmissionQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Liters per second" : "Литр в секунду";
		/// <summary>
		/// Unlike the imperial unit strings, this one switches with the language flag.
		/// </summary>
		public string UnitStr => IoC.LanguageIsEnglish ? "l/s" : "л/с";
		public double PriorityIndex => 0;
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
			}
		}
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 3,
			DigitsAfterCommaForStorage = 5,
			GroupDigits = true
		};

		/// <summary>
		/// Multiplying by 1000 turns cubic meters into liters; InternalValue divides by 1000 to
		/// reverse it.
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
	
	/// <summary>
	/// Cubic meters per minute, which only rescales time. An internal 0.02 m3/s shows as 0.02 × 60
	/// = 1.2 m3/min.
	/// </summary>
	public class GasEmissionM3PerMinuteUnit : IPhysicalQuantityUnit
	{
		public System.Guid Id => IdValue;

		public static readonly System.Guid IdValue = new System.Guid("41e21075-d7df-44f1-b75e-819df09f8da2");
		public System.Guid QuantityId => GasEmissionQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Cubic meters per minute" : "Метр кубический в минуту";
		public string UnitStr => IoC.LanguageIsEnglish ? "m3/min" : "м3/мин";
		public double PriorityIndex => 2;
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
			}
		}
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 4,
			DigitsAfterCommaForStorage = 6,
			GroupDigits = true
		};

		/// <summary>
		/// Multiplying by 60 turns per-second into per-minute; InternalValue divides by 60.
		/// </summary>
		public double DisplayValue(double internalValue)
		{
			return internalValue * 60;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue / 60;
		}
	}
	
	/// <summary>
	/// Cubic meters per second. Its identity conversions make it the internal scale for every
	/// gas-emission unit in this region.
	/// </summary>
	public class GasEmissionM3PerSUnit : IPhysicalQuantityUnit
	{
		public System.Guid Id => IdValue;

		public static readonly System.Guid IdValue = new System.Guid("add3bacc-0902-474a-8bbd-d6cb19c9f8db");
		public System.Guid QuantityId => GasEmissionQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Cubic meters per second" : "Метр кубический в секунду";
		public string UnitStr => IoC.LanguageIsEnglish ? "m3/s" : "м3/с";
		/// <summary>
		/// The gas-emission units use PriorityIndex values from −1 to 3, and this unit has the
		/// highest.
		/// </summary>
		public double PriorityIndex => 3;
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
			}
		}
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 5,
			DigitsAfterCommaForStorage = 7,
			GroupDigits = true
		};

		/// <summary>
		/// Identity conversion: cubic meters per second is already the internal scale.
		/// </summary>
		public double DisplayValue(double internalValue)
		{
			return internalValue;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue;
		}
	}
	
	/// <summary>
	/// Gas-emission quantity, declared among its units. Placement in the file does not matter,
	/// because the units reach it only through IdValue.
	/// </summary>
	public class GasEmissionQuantity : IPhysicalQuantity
	{
		public static readonly System.Guid IdValue = new System.Guid("f87ab0c0-73c7-423a-b89f-b3819edfa37b");
		
		public System.Guid Id => IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Gas emission intensity" : "Интенсивность газовыделения";
	}

	/// <summary>
	/// Imperial (UK) gallons per second. The internal m3/s is turned into liters (×1000), then
	/// divided by 4.54609 liters per gallon: 0.01 m3/s → 10 l/s → about 2.1997 gal/s. InternalValue
	/// applies the same steps in reverse.
	/// </summary>
	public class GasEmissionUkGallonPerSUnit : IPhysicalQuantityUnit
	{
		public System.Guid Id => IdValue;

		public static readonly System.Guid IdValue = new System.Guid("9121aee8-7a56-4866-b6ce-4739e0f86d23");
		public System.Guid QuantityId => GasEmissionQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "British gallons per second" : "Английский галлон в секунду";
		/// <summary>
		/// Same string as the US gallon unit, so only Id and DisplayName tell the two apart.
		/// </summary>
		public string UnitStr => "gal/s";
		public double PriorityIndex => 0;
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return ImperialSystemOfUnits.IdValue;
			}
		}
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 3,
			DigitsAfterCommaForStorage = 5,
			GroupDigits = true
		};

		/// <summary>
		/// Multiply by 1000 for liters, then divide by 4.54609 liters per gallon.
		/// </summary>
		public double DisplayValue(double internalValue)
		{
			return internalValue * 1000 / 4.54609;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue / 1000 * 4.54609;
		}
	}

	/// <summary>
	/// US gallons per second, using 3.785 liters per gallon: 0.01 m3/s → 10 l/s → about 2.642
	/// gal/s, and InternalValue divides by 1000 and multiplies by 3.785 to go back.
	/// </summary>
	public class GasEmissionUsGallonPerSUnit : IPhysicalQuantityUnit
	{
		public System.Guid Id => IdValue;

		public static readonly System.Guid IdValue = new System.Guid("cb43f38c-f260-4be2-ade8-e9fc7a06a82b");
		public System.Guid QuantityId => GasEmissionQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "US gallons per second" : "Американский галлон в секунду";
		public string UnitStr => "gal/s";
		/// <summary>
		/// −1 is the lowest PriorityIndex in this file and the only negative one.
		/// </summary>
		public double PriorityIndex => -1;
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return ImperialSystemOfUnits.IdValue;
			}
		}
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 3,
			DigitsAfterCommaForStorage = 5,
			GroupDigits = true
		};

		/// <summary>
		/// Multiply by 1000 for liters, then divide by 3.785 liters per gallon.
		/// </summary>
		public double DisplayValue(double internalValue)
		{
			return internalValue * 1000 / 3.785;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue / 1000 * 3.785;
		}
	}

	#endregion

	#region Ore production

	/// <summary>
	/// Long tons per day, offered only in the imperial system. The internal metric tonnes are
	/// divided by 1.0160469088 tonnes per long ton: 1000 t/d shows as about 984.2, and
	/// InternalValue multiplies by the same factor to go back.
	/// </summary>
	public class OreProductionLongTonsPerDayUnit : IPhysicalQuantityUnit
	{
		public System.Guid Id => IdValue;

		public static readonly System.Guid IdValue = new System.Guid("26d553f4-5bd1-4098-9bc7-5fcb9c15be80");
		public System.Guid QuantityId => OreProductionQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Long tons per day" : "Английские тонны в день";
		/// <summary>
		/// All three ore-production units share this "t/d" string, so only Id and DisplayName
		/// distinguish them.
		/// </summary>
		public string UnitStr => IoC.LanguageIsEnglish ? "t/d" : "т/д";
		public double PriorityIndex => 1;
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return ImperialSystemOfUnits.IdValue;
			}
		}
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 0,
			DigitsAfterCommaForStorage = 2,
			GroupDigits = true
		};

		/// <summary>
		/// Dividing by 1.0160469088 turns tonnes into long tons; InternalValue multiplies by it to
		/// reverse the step.
		/// </summary>
		public double DisplayValue(double internalValue)
		{
			return internalValue / 1.0160469088;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue * 1.0160469088;
		}
	}
	
	/// <summary>
	/// Ore-production quantity that the three ton units point to.
	/// </summary>
	public class OreProductionQuantity : IPhysicalQuantity
	{
		public static readonly System.Guid IdValue = new System.Guid("202c294f-83a1-4767-8981-46d0fb646027");
		
		public System.Guid Id => IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Ore production" : "Добыча руды";
	}

	/// <summary>
	/// Short tons per day, using 0.90718474 tonnes per short ton: 1000 t/d shows as about 1102.3,
	/// and InternalValue multiplies back.
	/// </summary>
	public class OreProductionShortTonsPerDayUnit : IPhysicalQuantityUnit
	{
		public System.Guid Id => IdValue;

		public static readonly System.Guid IdValue = new System.Guid("5a71f408-a283-41a8-b34d-4c1810077b6b");
		public System.Guid QuantityId => OreProductionQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Short tons per day" : "Американские тонны в день";
		public string UnitStr => IoC.LanguageIsEnglish ? "t/d" : "т/д";
		public double PriorityIndex => 2;
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return ImperialSystemOfUnits.IdValue;
			}
		}
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 0,
			DigitsAfterCommaForStorage = 2,
			GroupDigits = true
		};

		/// <summary>
		/// Dividing by 0.90718474 turns tonnes into short tons; InternalValue multiplies by it to
		/// reverse the step.
		/// </summary>
		public double DisplayValue(double internalValue)
		{
			return internalValue / 0.90718474;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue * 0.90718474;
		}
	}

	/// <summary>
	/// Metric tonnes per day, offered in the standard and post-Soviet systems. Its identity
	/// conversions make it the internal scale for ore production.
	/// </summary>
	public class OreProductionTonsPerDayUnit : IPhysicalQuantityUnit
	{
		public System.Guid Id => IdValue;

		public static readonly System.Guid IdValue = new System.Guid("79c1c8b6-b3a0-4436-b67b-8949af8b2470");
		public System.Guid QuantityId => OreProductionQuantity.IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Metric tons per day" : "Тонны в день";
		public string UnitStr => IoC.LanguageIsEnglish ? "t/d" : "т/д";
		public double PriorityIndex => 1;
		public System.Collections.Generic.IEnumerable<System.Guid> SystemOfUnitsIds
		{
			get
			{
				yield return StandardSystemOfUnits.IdValue;
				yield return PostSovietUnionSystemOfUnits.IdValue;
			}
		}
		public PhysicalQuantityUnitFormatting DefaultFormatting => new PhysicalQuantityUnitFormatting
		{
			DigitsAfterCommaForDisplay = 0,
			DigitsAfterCommaForStorage = 2,
			GroupDigits = true
		};

		/// <summary>
		/// Identity conversion: metric tonnes per day is already the internal scale.
		/// </summary>
		public double DisplayValue(double internalValue)
		{
			return internalValue;
		}

		public double InternalValue(double displayValue)
		{
			return displayValue;
		}
	}

	#endregion
}
