/*
 * Each getter looks up one key in the item's CustomFields, parses the text with the invariant
 * culture and falls back to a fixed default when the key holds null (and, for the engine power,
 * fuel and irregularity getters, also when it holds an empty string). Setters turn the number back
 * into invariant text, and most first clamp, reject or pass through out-of-range input in their
 * own way. The three Calculate methods read the engine getters afresh on every call, so they
 * always reflect whatever is stored at that moment, or the defaults. GasEmissionLength also
 * depends on the stored GasParametersType, so the two keys interact.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
	/// <summary>
	/// Extension methods that keep heat and gas inputs as invariant-culture strings in a branch's
	/// CustomFields, so a stored value reads back the same under any UI culture. A getter returns
	/// its default when the key is absent; a stored value that does not parse throws.
	/// </summary>
	public static class RibItemHeatProperties
	{
		/// <summary>
		/// As a public const this value is copied into any assembly that uses it when that assembly
		/// is compiled. Inside this class it serves only as the divisor in
		/// CalculateEngineOxygenConsumptionIntensity.
		/// </summary>
		public const double AirDensity = 1.23;

        /// <summary>
        /// A multiplier in CalculateEngineOxygenConsumptionIntensity, applied to the fuel consumed
        /// per hour.
        /// </summary>
        public const double OxygenMassPerOneKgOfFuel = 14.42;

        public static double EngineHeatOfCombustion(this IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// Only null falls back to 42.7 here; an empty string reaches double.Parse and throws,
			// unlike the engine getters that use IsNullOrEmpty.
			return ribItem.CustomFields["Heat.CombustionEngineHeatOfCombustion"] != null
					   ? double.Parse(ribItem.CustomFields["Heat.CombustionEngineHeatOfCombustion"],
									  CultureInfo.InvariantCulture)
					   : 42.7;
		}

		public static void SetEngineHeatOfCombustion(this IRibItem ribItem, double heatOfCombustion)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// No clamping here: zero or a negative value is stored as given, and
			// CalculateEngineHeatPower scales linearly with it, so 0 gives a heat power of 0.
			ribItem.CustomFields["Heat.CombustionEngineHeatOfCombustion"] = heatOfCombustion.ToString(CultureInfo.InvariantCulture);
		}

		public static double EnginePower(this IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			var power = ribItem.CustomFields["Heat.CombustionEngineWattage"];

			// Thanks to IsNullOrEmpty, an empty string also yields the default 150. Whitespace or
			// other non-numeric text still reaches double.Parse and throws.
			return !string.IsNullOrEmpty(power)
					   ? double.Parse(power, CultureInfo.InvariantCulture)
					   : 150;
		}

		public static void SetEnginePower(this IRibItem ribItem, double power)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// A negative power is stored as "0", so the getter then returns 0 rather than the
			// default 150. For example, -5 reads back as 0.
			if (power < 0)
			{
				power = 0;
			}


			ribItem.CustomFields["Heat.CombustionEngineWattage"] = power.ToString(CultureInfo.InvariantCulture);
		}

		public static double EngineFuelConsumptionPerKwh(this IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			var consumption = ribItem.CustomFields["Heat.CombustionEngineFuelConsumptionPerKilowattHour"];

			return !string.IsNullOrEmpty(consumption)
					   ? double.Parse(consumption, CultureInfo.InvariantCulture)
					   : 0.2;
		}

		public static void SetEngineFuelConsumptionPerKilowattHour(this IRibItem ribItem, double fuelConsumption)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// Same clamp as SetEnginePower. A stored 0 makes all three Calculate methods return 0.
			fuelConsumption = fuelConsumption < 0 ? 0 : fuelConsumption;

			ribItem.CustomFields["Heat.CombustionEngineFuelConsumptionPerKilowattHour"] = fuelConsumption.ToString(CultureInfo.InvariantCulture);
		}

		public static double EngineIrregularityFactor(this IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			var factor = ribItem.CustomFields["Heat.CombustionEngineIrregularityFactor"];

			// The default of 1 leaves the products in the Calculate methods unchanged.
			return !string.IsNullOrEmpty(factor)
					   ? double.Parse(factor, CultureInfo.InvariantCulture)
					   : 1;
		}

		public static void SetEngineIrregularityFactor(this IRibItem ribItem, double irregularityFactor)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// Clamped into [0, 1], so the factor can only scale fuel use down.
			if (irregularityFactor > 1)
			{
				irregularityFactor = 1;
			}

			if (irregularityFactor < 0)
			{
				irregularityFactor = 0;
			}

			ribItem.CustomFields["Heat.CombustionEngineIrregularityFactor"] = irregularityFactor.ToString(CultureInfo.InvariantCulture);
		}

		public static bool EngineConsumesOxygen(this IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			var consumesOxygen = ribItem.CustomFields["Heat.CombustionEngineConsumesOxygen"];

			// Absent or empty means false; any text other than a bool literal makes bool.Parse
			// throw.
			return !string.IsNullOrEmpty(consumesOxygen) && bool.Parse(consumesOxygen);
		}

		public static void SetEngineConsumesOxygen(this IRibItem ribItem, bool consumesOxygen)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// bool.ToString writes "True" or "False", and bool.Parse accepts both ignoring case,
			// so the value round-trips through EngineConsumesOxygen.
			ribItem.CustomFields["Heat.CombustionEngineConsumesOxygen"] = consumesOxygen.ToString();
		}

		/// <summary>
		/// With the defaults: 14.42 * 0.2 * 150 * 1 / (1.23 * 3600) = 432.6 / 4428, about 0.0977.
		/// Dividing by AirDensity turns the mass into a volume and 3600 turns hours into seconds.
		/// </summary>
		public static double CalculateEngineOxygenConsumptionIntensity(this IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// There is no caching. Every call re-reads and re-parses the fields, and a parse
			// failure in any getter propagates out of this method.
			var consumption = EngineFuelConsumptionPerKwh(ribItem);
			var irregularityFactor = EngineIrregularityFactor(ribItem);
			var power = EnginePower(ribItem);
			var airDensity = RibItemHeatProperties.AirDensity;

			// All the inputs are multiplied together, so a zero power, consumption or irregularity
			// factor gives 0. Halving any one of them halves the result.
			return OxygenMassPerOneKgOfFuel * consumption * power * irregularityFactor / (airDensity * 3600.0);

		}

		/// <summary>
		/// Defaults give 0.2 * 150 * 1 = 30 fuel units per hour.
		/// </summary>
		public static double CalculateEngineFuelConsumptionPerHour(this IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			var power = EnginePower(ribItem);
			var consumptionPerKwh = EngineFuelConsumptionPerKwh(ribItem);
			var irregularityFactor = EngineIrregularityFactor(ribItem);
			// For example, consumption 0.2, power 150 and factor 0.5 give 0.2 * 150 * 0.5 = 15.
			return consumptionPerKwh * power * irregularityFactor;
		}

		/// <summary>
		/// Defaults: 30 / 3600 * 42.7 * 1000, about 355.8. Fuel per hour becomes per second, then
		/// is scaled by heat of combustion and 1000.
		/// </summary>
		public static double CalculateEngineHeatPower(this IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			var engineConsumptionPerHour = CalculateEngineFuelConsumptionPerHour(ribItem);
			var engineHeatOfCombustion = EngineHeatOfCombustion(ribItem);
			// This goes through the full chain, so a stored irregularity of 0.5 halves the default
			// result from about 355.8 to about 177.9.
			return engineConsumptionPerHour / (60.0 * 60.0) * engineHeatOfCombustion * 1000.0;
		}

		public static double HeaterPower(this IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// Only null selects the default of 1000. An empty string is passed to double.Parse and
			// throws.
			return ribItem.CustomFields["Heat.HeaterWattage"] != null
					   ? double.Parse(ribItem.CustomFields["Heat.HeaterWattage"], CultureInfo.InvariantCulture)
					   : 1000;
		}

		public static void SetHeaterPower(this IRibItem ribItem, double power)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			power = power < 0 ? 0 : power;
			// A negative value is stored as "0". The getter then returns 0, not its default.
			ribItem.CustomFields["Heat.HeaterWattage"] = power.ToString(CultureInfo.InvariantCulture);
		}

		public static double AirCoolerPower(this IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// The default is 350. A negative value written by SetAirCoolerPower reads back
			// negative.
			return ribItem.CustomFields["Heat.AirCoolerWattage"] != null
					   ? double.Parse(ribItem.CustomFields["Heat.AirCoolerWattage"], CultureInfo.InvariantCulture)
					   : 350;
		}

		public static void SetAirCoolerPower(this IRibItem ribItem, double power)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// Unlike the other power setters, a negative value is stored as given.
			ribItem.CustomFields["Heat.AirCoolerWattage"] = power.ToString(CultureInfo.InvariantCulture);
		}

		public static double FirePower(this IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// The default is 5000 when the key holds null.
			return ribItem.CustomFields["Heat.FireWattage"] != null
					   ? double.Parse(ribItem.CustomFields["Heat.FireWattage"], CultureInfo.InvariantCulture)
					   : 5000;
		}

		public static void SetFirePower(this IRibItem ribItem, double power)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// A negative value becomes 0 before it is stored.
			power = power < 0 ? 0 : power;
			ribItem.CustomFields["Heat.FireWattage"] = power.ToString(CultureInfo.InvariantCulture);
		}

		public static double FireLength(this IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			var length = ribItem.CustomFields["Heat.FireLength"];

			// The default is 100. An empty string throws in double.Parse.
			return length != null
					   ? double.Parse(length, CultureInfo.InvariantCulture)
					   : 100;
		}

		public static void SetFireLength(this IRibItem ribItem, double length)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// A negative length is stored as 0.
			length = length < 0 ? 0 : length;
			ribItem.CustomFields["Heat.FireLength"] = length.ToString(CultureInfo.InvariantCulture);
		}

		public static double ConveyorDrivePower(this IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			var power = ribItem.CustomFields["Heat.ConveyorWattage"];
			// The default is 25 when the key holds null.
			return power != null
					   ? double.Parse(power, CultureInfo.InvariantCulture)
					   : 25;
		}

		/// <summary>
		/// A negative power is ignored and the previous value kept, where other setters clamp to
		/// zero.
		/// </summary>
		public static void SetConveyorDrivePower(this IRibItem ribItem, double power)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			if (power < 0)
			{
				// Nothing is written, so an item with no stored power still reports the default 25
				// afterwards.
				return;
			}

			ribItem.CustomFields["Heat.ConveyorWattage"] = power.ToString(CultureInfo.InvariantCulture);
		}

		public static double ConveyorBeltLength(this IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			var length = ribItem.CustomFields["Heat.ConveyorLength"];
			// The default is 500 when the key holds null.
			return length != null
					   ? double.Parse(length, CultureInfo.InvariantCulture)
					   : 500;
		}

		/// <summary>
		/// Zero or negative lengths are ignored, so a stored length is always positive.
		/// </summary>
		public static void SetConveyorBeltLength(this IRibItem ribItem, double length)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			if (length <= 0)
			{
				return;
			}

			ribItem.CustomFields["Heat.ConveyorLength"] = length.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// One stored share serves both belt and drive once set; only the default differs, 0.85 for
		/// the belt and 0.15 otherwise.
		/// </summary>
		public static double ConveyorHeatEmissionShare(this IRibItem ribItem, bool isBelt = true)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			var share = ribItem.CustomFields["Heat.ConveyorHeatShare"];
			// Once any share is stored, the isBelt argument no longer matters. A stored 0.3
			// returns 0.3 for both the belt and the drive.
			if (share != null)
			{
				return double.Parse(share, CultureInfo.InvariantCulture);
			}

			return isBelt
					   ? 0.85
					   : 0.15;
		}

		/// <summary>
		/// Values outside [0, 1] are ignored rather than clamped.
		/// </summary>
		public static void SetConveyorHeatEmissionShare(this IRibItem ribItem, double share)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// The bounds 0 and 1 themselves are accepted. A value such as 1.2 or -0.1 leaves the
			// previous share, or the default, in place.
			if (share < 0)
			{
				return;
			}

			if (share > 1)
			{
				return;
			}

			ribItem.CustomFields["Heat.ConveyorHeatShare"] = share.ToString(CultureInfo.InvariantCulture);
		}

		public static double GasMeasuredConcentration(this IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// The default of 0 means no measured concentration.
			return ribItem.CustomFields["Heat.MeasuredConcentration"] != null
					   ? double.Parse(ribItem.CustomFields["Heat.MeasuredConcentration"], CultureInfo.InvariantCulture)
					   : 0;
		}

		/// <summary>
		/// This setter does not check ribItem for null, so a null item fails on the CustomFields
		/// access instead.
		/// </summary>
		public static void SetGasMeasuredConcentration(this IRibItem ribItem, double concentration)
		{
			// A negative concentration is stored as 0.
			concentration = concentration < 0 ? 0 : concentration;
			ribItem.CustomFields["Heat.MeasuredConcentration"] = concentration.ToString(CultureInfo.InvariantCulture);
		}

		public static void SetGasParametersType(this IRibItem ribItem, int typeIndex)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// Any int is stored without a range check. Storing -1 makes the getter report the same
			// value as when no type is stored.
			ribItem.CustomFields["Heat.GasParametersType"] = typeIndex.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// -1 means no type has been chosen. No null check on ribItem here.
		/// </summary>
		public static int GasParametersType(this IRibItem ribItem)
		{
			// Non-integer text, for example "1.5", makes int.Parse throw.
			return ribItem.CustomFields["Heat.GasParametersType"] != null
					   ? int.Parse(ribItem.CustomFields["Heat.GasParametersType"], CultureInfo.InvariantCulture)
					   : -1;
		}

		public static double GasConsumptionRib(this IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			return ribItem.CustomFields["Heat.GasConsumptionRib"] != null
					   ? double.Parse(ribItem.CustomFields["Heat.GasConsumptionRib"], CultureInfo.InvariantCulture)
					   : 0;
		}

		public static void SetGasConsumptionRib(this IRibItem ribItem, double consumption)
		{
			// A negative consumption is stored as 0.
			consumption = consumption < 0 ? 0 : consumption;
			ribItem.CustomFields["Heat.GasConsumptionRib"] = consumption.ToString(CultureInfo.InvariantCulture);
		}

		public static double GasEmissionIntensity(this IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// The default is 3 when the key holds null.
			return ribItem.CustomFields["Heat.GasEmissionIntensity"] != null
					   ? double.Parse(ribItem.CustomFields["Heat.GasEmissionIntensity"], CultureInfo.InvariantCulture)
					   : 3;
		}

		public static void SetGasEmissionIntensity(this IRibItem ribItem, double intensity)
		{
			// A negative intensity is stored as 0.
			intensity = intensity < 0 ? 0 : intensity;
			ribItem.CustomFields["Heat.GasEmissionIntensity"] = intensity.ToString(CultureInfo.InvariantCulture);
		}

		public static double GasEmissionLength(this IRibItem ribItem)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// Type 1 always reports a length of 0.1 and ignores any stored length.
			if (GasParametersType(ribItem) == 1)
			{
				return 0.1;
			}

			// The default is 100, used only when the type is not 1 and no length is stored.
			return ribItem.CustomFields["Heat.GasEmissionLength"] != null
					   ? double.Parse(ribItem.CustomFields["Heat.GasEmissionLength"], CultureInfo.InvariantCulture)
					   : 100;
		}

		public static void SetGasEmissionLength(this IRibItem ribItem, double length)
		{
			if (ribItem == null)
			{
				throw new ArgumentNullException(nameof(ribItem));
			}

			// The length is written even while the type is 1, but the getter ignores it until the
			// type changes.
			length = length < 0 ? 0 : length;
			ribItem.CustomFields["Heat.GasEmissionLength"] = length.ToString(CultureInfo.InvariantCulture);
		}
	}
}
