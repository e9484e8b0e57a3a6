/*
 * Extension methods that read and write per-item settings for rib items, stored as text in each
 * item's CustomFields under the dotted key names declared at the top. Most getters parse the
 * stored text on every call and fall back to PositionOptions.Default or a fixed value when the
 * field is absent, and the setters write doubles with invariant culture and booleans as "True" or
 * "False". The gas-emission and bulkhead-destroyed accessors instead go through PropertyValue and
 * SetPropertyValue, which also keep the typed value in the item's own indexer so later reads skip
 * parsing. CalculateGasQ combines those gas values into a gas flow, and CalculateGasConcentration
 * turns that flow into a percentage of the rib's flow Q.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
	/// <summary>
	/// Holds no state of its own, so everything these methods read or write lives on the item
	/// passed in, either in CustomFields or in the item's indexer.
	/// </summary>
	internal static class RibItemProperties
	{
		/// <summary>
		/// Item code that IsNotPassable treats as blocking for bulkhead templates when no explicit
		/// passability flag is stored.
		/// </summary>
		public const int DestroyedRibItem = 15;

		/// <summary>
		/// Smallest absolute rib flow that CalculateGasConcentration will divide by. For example, a
		/// flow of 0.05 or -0.05 gives a concentration of 0, not a very large number.
		/// </summary>
		public const double MinQ = 0.1;

		/// <summary>
		/// Keys under which values are kept in CustomFields, and for the gas and bulkhead accessors
		/// also in the item's indexer cache. If a key text is renamed, values already stored under
		/// the old text are no longer found, and the getters fall back to their defaults.
		/// </summary>
		public const string RescuePartyIdProperty = "RescueWay.DepartmentName";
		public const string NotPassableProperty = "Position.BulkheadIsNotPassable";
		public const string IsUsedProperty = "Position.StationIsUsed";
		public const string ExplosionAlgorithmTypeProperty = "Explosion.ExplosionAlgorithmType";
		public const string StandardAlgorithmExplosionSetupTypeProperty = "Explosion.StandardAlgorithmExplosionSetupType";
		public const string CalculatorAlgorithmExplosionSetupTypeProperty = "Explosion.CalculatorAlgorithmExplosionSetupType";
		public const string ExplosiveMixtureTypeProperty = "Explosion.ExplosiveMixtureType";
		public const string CombustibleMixtureAirDistanceProperty = "Explosion.CombustibleMixtureAirDistance";
		public const string ExplosionInitialPressureProperty = "Explosion.ExplosionInitialPressure";
		public const string CalculatedExplosionInitialPressureProperty = "Explosion.CalculatedExplosionInitialPressure";
		public const string HeatOfCombustionProperty = "Explosion.HeatOfCombustion";
		public const string ExplosivesMassProperty = "Explosion.ExplosivesMass";
		public const string DistributeExplosionWaveViaUnusedRibsProperty = "Explosion.DistributeExplosionWaveViaUnusedRibs";
		public const string RecalculateCombustibleMixtureProperty = "Explosion.RecalculateCombustibleMixture";
		public const string GasEmissionMethaneConsumptionRibProperty = "GasEmission.MethaneConsumptionRib";
		public const string GasEmissionMethaneMeasuredConcentrationProperty = "GasEmission.MethaneMeasuredConcentration";
		public const string GasEmissionMethaneEmissionIntensityProperty = "GasEmission.MethaneEmissionIntensity";
		public const string GasEmissionMethaneParametersTypeProperty = "GasEmission.MethaneParametersType";
		public const string GasEmissionCarbonMonoxideConsumptionRibProperty = "GasEmission.CarbonMonoxideConsumptionRib";
		public const string GasEmissionCarbonMonoxideMeasuredConcentrationProperty = "GasEmission.CarbonMonoxideMeasuredConcentration";
		public const string GasEmissionCarbonMonoxideEmissionIntensityProperty = "GasEmission.CarbonMonoxideEmissionIntensity";
		public const string GasEmissionCarbonMonoxideParametersTypeProperty = "GasEmission.CarbonMonoxideParametersType";
		public const string GasEmissionHydrogenConsumptionRibProperty = "GasEmission.HydrogenConsumptionRib";
		public const string GasEmissionHydrogenMeasuredConcentrationProperty = "GasEmission.HydrogenMeasuredConcentration";
		public const string GasEmissionHydrogenEmissionIntensityProperty = "GasEmission.HydrogenEmissionIntensity";
		public const string GasEmissionHydrogenParametersTypeProperty = "GasEmission.HydrogenParametersType";
		public const string BulkheadIsDestroyedByExplosionProperty = "Bulkhead.IsDestroyedByExplosion";

		/// <summary>
		/// Cached read. A non-null value already in the item's indexer is cast to T and returned.
		/// Otherwise the CustomFields text is converted, or defaultValue is used when the text is
		/// null or empty, and the result is stored in the indexer. Because the cache is checked
		/// first, a later change written straight into CustomFields without SetPropertyValue is not
		/// seen here. The cast throws InvalidCastException if a value of another type was cached
		/// under the same key.
		/// </summary>
		private static T PropertyValue<T>(this IRibItem ribItem, string propertyName, Func<string, T> converter, T defaultValue)
		{
			if (ribItem == null)
				throw new ArgumentNullException(nameof(ribItem));

			// This check comes first so that the conversion runs at most once per item and key
			// while the cache entry stays non-null.
			if (ribItem[propertyName] != null)
				return (T)ribItem[propertyName];

			T result = defaultValue;
			var str = ribItem.CustomFields[propertyName];
			if (!String.IsNullOrEmpty(str))
				result = converter(str);

			// The default is cached too. After one read that finds no stored text, every later
			// read returns that default without looking at CustomFields again.
			ribItem[propertyName] = result;
			return result;
		}

		/// <summary>
		/// Writes both stores in step: the formatted text goes to CustomFields and the typed value
		/// goes to the indexer, so the next PropertyValue read returns value directly. The
		/// converter must produce text that the matching getter's parser can read back.
		/// </summary>
		private static void SetPropertyValue<T>(this IRibItem ribItem, string propertyName, Func<T, string> converter, T value)
		{
			if (ribItem == null)
				throw new ArgumentNullException(nameof(ribItem));

			// The converter runs before either assignment, so if it throws, neither store changes.
			ribItem.CustomFields[propertyName] = converter(value);
			ribItem[propertyName] = value;
		}

		/// <summary>
		/// Returns the raw stored text, with no caching and no default.
		/// </summary>
		public static string RescuePartyId(this IRibItem ribItem)
		{
			if (ribItem == null)
				throw new ArgumentNullException(nameof(ribItem));

			return ribItem.CustomFields[RescuePartyIdProperty];
		}

		public static void SetRescuePartyId(this IRibItem ribItem, string partyId)
		{
			if (ribItem == null)
				throw new ArgumentNullException(nameof(ribItem));

			ribItem.CustomFields[RescuePartyIdProperty] = partyId;
		}

		/// <summary>
		/// Decides passability in a fixed order. An explicit stored flag wins, and only then are
		/// the item code and template flags consulted. For example, an item with no stored flag
		/// whose template has the bulkhead property but neither the seal nor the lattice-vent-door
		/// property, and whose code is not DestroyedRibItem, is passable, so the method returns
		/// false.
		/// </summary>
		public static bool IsNotPassable(this IRibItem ribItem)
		{
			if (ribItem == null)
				throw new ArgumentNullException(nameof(ribItem));

			// Only the exact text "True" counts as not passable. SetIsNotPassable writes
			// bool.ToString(), which gives "True" or "False", so its values round-trip.
			if (ribItem.CustomFields.HasField(NotPassableProperty))
				return ribItem.CustomFields[NotPassableProperty] == "True";

			// Checked before the template tests, so an item with this code is passable whatever
			// its template says.
			if (ribItem.ItemCode == 40)
				return false;

			// Any template without the bulkhead property blocks passage. Only bulkhead templates
			// reach the checks below.
			if (!ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsBulkheadProperty))
				return true;

			if (ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsSealProperty))
				return true;

			if (ribItem.Template.HasPropertyEnabled(RibItemTemplateBase.IsLatticeVentDoorProperty))
				return true;

			// A bulkhead template that is neither a seal nor a lattice vent door still blocks when
			// the item carries the DestroyedRibItem code.
			if (ribItem.ItemCode == DestroyedRibItem)
				return true;

			return false;
		}

		/// <summary>
		/// Once this field is stored, IsNotPassable reads it and skips all of the code and template
		/// rules.
		/// </summary>
		public static void SetIsNotPassable(this IRibItem ribItem, bool isNotPassable)
		{
			if (ribItem == null)
				throw new ArgumentNullException(nameof(ribItem));

			ribItem.CustomFields[NotPassableProperty] = isNotPassable.ToString();
		}

		public static bool StationIsUsed(this IRibItem station)
		{
			if (station == null)
				throw new ArgumentNullException(nameof(station));

			// A station with no stored field counts as used. Only a stored value other than
			// exactly "True", such as "False" or "true", makes it unused.
			return !station.CustomFields.HasField(IsUsedProperty) || station.CustomFields[IsUsedProperty] == "True";
		}

		public static void SetStationIsUsed(this IRibItem station, bool isUsed)
		{
			if (station == null)
				throw new ArgumentNullException(nameof(station));

			station.CustomFields[IsUsedProperty] = isUsed ? "True" : "False";
		}

		public static ExplosionAlgorithmTypeBase ExplosionAlgorithmType(this IRibItem explosion)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			return new PercussionWaveExplosionAlgorithmType();
		}

		/// <summary>
		/// Any value that is not a PercussionWaveExplosionAlgorithmType, including null, is stored
		/// as Standart.
		/// </summary>
		public static void SetExplosionAlgorithmType(this IRibItem explosion, ExplosionAlgorithmTypeBase value)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			if (value is PercussionWaveExplosionAlgorithmType)
				explosion.CustomFields[ExplosionAlgorithmTypeProperty] = ExplosionAlgorithmTypes.PercussionWave.ToString();
			else
				explosion.CustomFields[ExplosionAlgorithmTypeProperty] = ExplosionAlgorithmTypes.Standart.ToString();
		}

		/// <summary>
		/// Reports the setup mode by reading the setup field that belongs to the current algorithm
		/// type: the calculator field for percussion-wave, and the standard field otherwise. A
		/// missing field means ByHand. Enum.Parse is case-sensitive here and throws
		/// ArgumentException for text that names no ExplosionSetupTypes member. The names written
		/// by the setters parse back correctly.
		/// </summary>
		public static ExplosionSetupTypes ExplosionSetupType(this IRibItem explosion)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			var type = ExplosionAlgorithmType(explosion);
			if (type is PercussionWaveExplosionAlgorithmType)
			{
				if (!explosion.CustomFields.HasField(CalculatorAlgorithmExplosionSetupTypeProperty))
					return ExplosionSetupTypes.ByHand;

				var value = explosion.CustomFields[CalculatorAlgorithmExplosionSetupTypeProperty];
				return (ExplosionSetupTypes)Enum.Parse(typeof(ExplosionSetupTypes), value);
			}

			if (!explosion.CustomFields.HasField(StandardAlgorithmExplosionSetupTypeProperty))
				return ExplosionSetupTypes.ByHand;

			var val = explosion.CustomFields[StandardAlgorithmExplosionSetupTypeProperty];
			return (ExplosionSetupTypes)Enum.Parse(typeof(ExplosionSetupTypes), val);

		}

		/// <summary>
		/// Maps the stored standard setup field to a setup object. A missing field gives the
		/// PositionOptions default, or energy setup if that default is null. A stored MatterMass
		/// gives matter setup, and any other text gives energy setup, which includes the ByHand
		/// text that the setter writes for energy.
		/// </summary>
		public static StandartAlgorithmExplosionSetupTypeBase StandardAlgorithmExplosionSetupType(this IRibItem explosion)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			if (!explosion.CustomFields.HasField(StandardAlgorithmExplosionSetupTypeProperty))
				return PositionOptions.Default.StandartAlgorithmExplosionSetupType
					?? (StandartAlgorithmExplosionSetupTypeBase)new StandartAlgorithmExplosionEnergySetupType();

			var value = explosion.CustomFields[StandardAlgorithmExplosionSetupTypeProperty];
			if (value == ExplosionSetupTypes.MatterMass.ToString())
				return new StandartAlgorithmExplosionMatterSetupType();

			return new StandartAlgorithmExplosionEnergySetupType();
		}

		/// <summary>
		/// Only matter setup has a name of its own. Every other value, including null, is stored as
		/// ByHand.
		/// </summary>
		public static void SetStandardAlgorithmExplosionSetupType(this IRibItem explosion, StandartAlgorithmExplosionSetupTypeBase value)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			if (value is StandartAlgorithmExplosionMatterSetupType)
				explosion.CustomFields[StandardAlgorithmExplosionSetupTypeProperty] = ExplosionSetupTypes.MatterMass.ToString();
			else
				explosion.CustomFields[StandardAlgorithmExplosionSetupTypeProperty] = ExplosionSetupTypes.ByHand.ToString();
		}

		/// <summary>
		/// Uses the same mapping as the standard setup reader, with one more case: a stored Gas
		/// gives gas setup.
		/// </summary>
		public static StandartAlgorithmExplosionSetupTypeBase CalculatorAlgorithmExplosionSetupType(this IRibItem explosion)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			if (!explosion.CustomFields.HasField(CalculatorAlgorithmExplosionSetupTypeProperty))
				return PositionOptions.Default.CalculatorAlgorithmExplosionSetupType
					?? (StandartAlgorithmExplosionSetupTypeBase)new StandartAlgorithmExplosionEnergySetupType();

			var value = explosion.CustomFields[CalculatorAlgorithmExplosionSetupTypeProperty];
			if (value == ExplosionSetupTypes.MatterMass.ToString())
				return new StandartAlgorithmExplosionMatterSetupType();
			if (value == ExplosionSetupTypes.Gas.ToString())
				return new StandartAlgorithmExplosionGasSetupType();

			return new StandartAlgorithmExplosionEnergySetupType();
		}

		/// <summary>
		/// Matter and gas setups map to their own names, and everything else becomes ByHand. ByHand
		/// reads back as energy setup, and ExplosionSetupType reports it as ByHand on its
		/// percussion-wave branch.
		/// </summary>
		public static void SetCalculatorAlgorithmExplosionSetupType(this IRibItem explosion, StandartAlgorithmExplosionSetupTypeBase value)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			if (value is StandartAlgorithmExplosionMatterSetupType)
				explosion.CustomFields[CalculatorAlgorithmExplosionSetupTypeProperty] = ExplosionSetupTypes.MatterMass.ToString();
			else if (value is StandartAlgorithmExplosionGasSetupType)
				explosion.CustomFields[CalculatorAlgorithmExplosionSetupTypeProperty] = ExplosionSetupTypes.Gas.ToString();
			else
				explosion.CustomFields[CalculatorAlgorithmExplosionSetupTypeProperty] = ExplosionSetupTypes.ByHand.ToString();
		}

		/// <summary>
		/// A missing field uses the PositionOptions default, or methane if that default is null. A
		/// stored MethaneAndCoalDust gives the combined mixture, and any other text gives methane.
		/// </summary>
		public static ExplosiveMixtureTypeBase ExplosiveMixtureType(this IRibItem explosion)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			if (!explosion.CustomFields.HasField(ExplosiveMixtureTypeProperty))
				return PositionOptions.Default.ExplosiveMixtureType ?? (ExplosiveMixtureTypeBase)new MethaneExplosiveMixtureType();

			var value = explosion.CustomFields[ExplosiveMixtureTypeProperty];
			if (value == ExplosiveMixtureTypes.MethaneAndCoalDust.ToString())
				return new MethaneAndCoalDustExplosiveMixtureType();

			return new MethaneExplosiveMixtureType();
		}

		public static void SetExplosiveMixtureType(this IRibItem explosion, ExplosiveMixtureTypeBase value)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			if (value is MethaneAndCoalDustExplosiveMixtureType)
				explosion.CustomFields[ExplosiveMixtureTypeProperty] = ExplosiveMixtureTypes.MethaneAndCoalDust.ToString();
			else
				explosion.CustomFields[ExplosiveMixtureTypeProperty] = ExplosiveMixtureTypes.Methane.ToString();
		}

		/// <summary>
		/// A stored field is parsed as an invariant-culture integer, so text such as "1.5" or
		/// "1,000" throws FormatException. An absent field uses PositionOptions.Default. The "100"
		/// literal is used only when the field exists but CustomFields returns null for it.
		/// </summary>
		public static int CombustibleMixtureAirDistance(this IRibItem explosion)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			return explosion.CustomFields.HasField(CombustibleMixtureAirDistanceProperty)
				? Int32.Parse(explosion.CustomFields[CombustibleMixtureAirDistanceProperty] ?? "100", System.Globalization.CultureInfo.InvariantCulture)
				: PositionOptions.Default.CombustibleMixtureAirDistance;
		}

		public static void SetCombustibleMixtureAirDistance(this IRibItem explosion, int value)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			explosion.CustomFields[CombustibleMixtureAirDistanceProperty] = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// In ByHand setup this returns the manually entered initial pressure, and in every other
		/// setup mode it returns the calculated value. For example, with setup MatterMass and no
		/// calculated value stored yet, the result is 0, because CalculatedExplosionInitialPressure
		/// defaults to 0.
		/// </summary>
		public static double ExplosionPressure(this IRibItem explosion)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			var type = ExplosionSetupType(explosion);
			return type == ExplosionSetupTypes.ByHand
				? ExplosionInitialPressure(explosion)
				: CalculatedExplosionInitialPressure(explosion);
		}

		public static double CalculatedExplosionInitialPressure(this IRibItem explosion)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));
			// Defaults to 0 when nothing has been stored, unlike the manual pressure, which falls
			// back to PositionOptions.
			return explosion.CustomFields.HasField(CalculatedExplosionInitialPressureProperty)
				? Double.Parse(explosion.CustomFields[CalculatedExplosionInitialPressureProperty] ?? "", System.Globalization.CultureInfo.InvariantCulture)
				: 0;
		}

		public static void SetCalculatedExplosionInitialPressure(this IRibItem explosion, double value)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			// A negative value is dropped without error and the previous stored value stays, so
			// writing -1 cannot clear the field. A value of 0 is accepted.
			if (value < 0)
				return;

			explosion.CustomFields[CalculatedExplosionInitialPressureProperty] = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public static double ExplosionInitialPressure(this IRibItem explosion)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			// If the field is present, it is parsed invariantly, and "1.6" is used only when
			// CustomFields returns null for it. If the field is absent, the
			// PositionOptions.Default value is used.
			return explosion.CustomFields.HasField(ExplosionInitialPressureProperty)
				? Double.Parse(explosion.CustomFields[ExplosionInitialPressureProperty] ?? "1.6", System.Globalization.CultureInfo.InvariantCulture)
				: PositionOptions.Default.ExplosionInitialPressure;
		}

		public static void SetExplosionInitialPressure(this IRibItem explosion, double value)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			// Uses the same guard as the calculated setter: a negative pressure is ignored.
			if (value < 0)
				return;

			explosion.CustomFields[ExplosionInitialPressureProperty] = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public static double HeatOfCombustion(this IRibItem explosion)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			// Works like ExplosionInitialPressure, with "4.2" as the fallback for null text. Its
			// setter accepts any value, including negatives.
			return explosion.CustomFields.HasField(HeatOfCombustionProperty)
				? Double.Parse(explosion.CustomFields[HeatOfCombustionProperty] ?? "4.2", System.Globalization.CultureInfo.InvariantCulture)
				: PositionOptions.Default.HeatOfCombustion;
		}

		public static void SetHeatOfCombustion(this IRibItem explosion, double value)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			explosion.CustomFields[HeatOfCombustionProperty] = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public static double ExplosivesMass(this IRibItem explosion)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			// "100" is the fallback for null text, and an absent field uses
			// PositionOptions.Default.ExplosivesMass.
			return explosion.CustomFields.HasField(ExplosivesMassProperty)
				? Double.Parse(explosion.CustomFields[ExplosivesMassProperty] ?? "100", System.Globalization.CultureInfo.InvariantCulture)
				: PositionOptions.Default.ExplosivesMass;
		}

		public static void SetExplosivesMass(this IRibItem explosion, double value)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			explosion.CustomFields[ExplosivesMassProperty] = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

		public static bool DistributeExplosionWaveViaUnusedRibs(this IRibItem explosion)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			// The stored flag must be exactly "True" to be on. An absent field takes the
			// PositionOptions default rather than false.
			return explosion.CustomFields.HasField(DistributeExplosionWaveViaUnusedRibsProperty)
				? explosion.CustomFields[DistributeExplosionWaveViaUnusedRibsProperty] == "True"
				: PositionOptions.Default.DistributeExplosionWaveViaUnusedRibs;
		}

		public static void SetDistributeExplosionWaveViaUnusedRibs(this IRibItem explosion, bool value)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			explosion.CustomFields[DistributeExplosionWaveViaUnusedRibsProperty] = value ? "True" : "False";
		}

		public static bool RecalculateCombustibleMixture(this IRibItem explosion)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			// Unlike the other boolean explosion options, this one has no PositionOptions
			// fallback, so an absent field means false.
			return (explosion.CustomFields.HasField(RecalculateCombustibleMixtureProperty)
				&& explosion.CustomFields[RecalculateCombustibleMixtureProperty] == "True");
		}

		public static void SetRecalculateCombustibleMixture(this IRibItem explosion, bool value)
		{
			if (explosion == null)
				throw new ArgumentNullException(nameof(explosion));

			explosion.CustomFields[RecalculateCombustibleMixtureProperty] = value ? "True" : "False";
		}

		/// <summary>
		/// Gas flow for one gas type. When the release-parameters type is anything other than its
		/// default value, the flow is rib consumption times measured concentration percent divided
		/// by 100. Otherwise the stored emission intensity is used as it is. For example,
		/// consumption 20 with concentration 0.5 gives 20 × 0.5 / 100 = 0.1. All four values are
		/// read before the choice, so each one's cache entry is filled even when it goes unused.
		/// For GasEmissionTypes.None every value is 0, so the result is 0.
		/// </summary>
		public static double CalculateGasQ(this IRibItem ribItem, GasEmissionTypes type)
		{
			if (ribItem == null)
				throw new ArgumentNullException(nameof(ribItem));

			var emissionParameters = ribItem.GasEmissionParametersType(type);
			var emissionIntensity = ribItem.GasEmissionLocationIntensity(type);
			var measuredConcentration = ribItem.GasEmissionMeasuredConcentration(type);
			var consumption = ribItem.GasEmissionConsumptionRib(type);
			if (emissionParameters != default(GasReleaseTypes))
				return consumption * measuredConcentration / 100;
			return emissionIntensity;
		}

		/// <summary>
		/// Expresses the CalculateGasQ flow as a percentage of the rib's absolute flow Q. For
		/// example, q = 0.1 and Q = -5 give 0.1 / 5 × 100 = 2. With withFormat set, the result is
		/// capped to the range 0 to 100, so q = 10 and Q = 2 give 500 unformatted but 100
		/// formatted.
		/// </summary>
		public static double CalculateGasConcentration(this IRibItem ribItem, GasEmissionTypes type, bool withFormat = false)
		{
			if (ribItem == null)
				throw new ArgumentNullException(nameof(ribItem));

			var rashod = ribItem.Rib.Q;
			// The guard runs before dividing. Double.CompareTo ranks NaN below every number, so a
			// NaN flow also returns 0 here.
			if (Math.Abs(rashod).CompareTo(MinQ) < 0)
				return 0;

			var q = CalculateGasQ(ribItem, type);
			// A zero, negative or NaN gas flow returns 0, so the result computed below is always
			// positive.
			if (q.CompareTo(0) <= 0)
				return 0;

			var result = q / Math.Abs(rashod) * 100;
			return !withFormat ? result : Math.Max(0, Math.Min(result, 100));
		}

		#region GasEmission Properties

		/// <summary>
		/// Dispatches to the per-gas getter. None gives 0, and any value other than the four named
		/// members throws ArgumentOutOfRangeException. There is no null check at this level: the
		/// per-gas getter throws ArgumentNullException through PropertyValue, but None with a null
		/// item returns 0 without error.
		/// </summary>
		public static double GasEmissionConsumptionRib(this IRibItem ribItem, GasEmissionTypes type)
		{
			switch (type)
			{
				case GasEmissionTypes.Methane:
					return ribItem.MethaneConsumptionRib();
				case GasEmissionTypes.CarbonMonoxide:
					return ribItem.CarbonMonoxideConsumptionRib();
				case GasEmissionTypes.Hydrogen:
					return ribItem.HydrogenConsumptionRib();
				case GasEmissionTypes.None:
					return 0;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Uses the same dispatch and the same None and out-of-range behaviour as
		/// GasEmissionConsumptionRib.
		/// </summary>
		public static double GasEmissionMeasuredConcentration(this IRibItem ribItem, GasEmissionTypes type)
		{
			switch (type)
			{
				case GasEmissionTypes.Methane:
					return ribItem.MethaneMeasuredConcentration();
				case GasEmissionTypes.CarbonMonoxide:
					return ribItem.CarbonMonoxideMeasuredConcentration();
				case GasEmissionTypes.Hydrogen:
					return ribItem.HydrogenMeasuredConcentration();
				case GasEmissionTypes.None:
					return 0;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Uses the same dispatch pattern, choosing the stored emission intensity that
		/// CalculateGasQ uses when the parameters type is the default.
		/// </summary>
		public static double GasEmissionLocationIntensity(this IRibItem ribItem, GasEmissionTypes type)
		{
			switch (type)
			{
				case GasEmissionTypes.Methane:
					return ribItem.MethaneEmissionIntensity();
				case GasEmissionTypes.CarbonMonoxide:
					return ribItem.CarbonMonoxideEmissionIntensity();
				case GasEmissionTypes.Hydrogen:
					return ribItem.HydrogenEmissionIntensity();
				case GasEmissionTypes.None:
					return 0;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// None returns 0, the default GasReleaseTypes value, which CalculateGasQ treats as
		/// selecting the intensity path.
		/// </summary>
		public static GasReleaseTypes GasEmissionParametersType(this IRibItem ribItem, GasEmissionTypes type)
		{
			switch (type)
			{
				case GasEmissionTypes.Methane:
					return ribItem.MethaneEmissionParametersType();
				case GasEmissionTypes.CarbonMonoxide:
					return ribItem.CarbonMonoxideEmissionParametersType();
				case GasEmissionTypes.Hydrogen:
					return ribItem.HydrogenEmissionParametersType();
				case GasEmissionTypes.None:
					return 0;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}


		/// <summary>
		/// Goes through the PropertyValue cache. Missing or empty text gives 0. Malformed text
		/// throws FormatException on the first read, while nothing is cached yet.
		/// </summary>
		public static double MethaneConsumptionRib(this IRibItem ribItem)
		{
			return PropertyValue(ribItem, GasEmissionMethaneConsumptionRibProperty,
				str => Double.Parse(str, System.Globalization.CultureInfo.InvariantCulture),
				0
			);
		}

		public static void SetMethaneConsumptionRib(this IRibItem ribItem, double consumption)
		{
			// Negative input is stored as 0. CompareTo also ranks NaN below 0, so NaN is stored as
			// 0 too.
			consumption = consumption.CompareTo(0) >= 0 ? consumption : 0;

			ribItem.SetPropertyValue(GasEmissionMethaneConsumptionRibProperty,
				val => val.ToString(System.Globalization.CultureInfo.InvariantCulture),
				consumption
			);
		}

		public static double MethaneMeasuredConcentration(this IRibItem ribItem)
		{
			return PropertyValue(ribItem, GasEmissionMethaneMeasuredConcentrationProperty,
				str => Double.Parse(str, System.Globalization.CultureInfo.InvariantCulture),
				0
			);
		}

		public static void SetMethaneMeasuredConcentration(this IRibItem ribItem, double concentration)
		{
			// Clamps to the percentage range before storing. For example, 120 is stored as 100 and
			// -3 is stored as 0.
			concentration = Math.Max(0, Math.Min(concentration, 100));

			ribItem.SetPropertyValue(GasEmissionMethaneMeasuredConcentrationProperty,
				val => val.ToString(System.Globalization.CultureInfo.InvariantCulture),
				concentration
			);
		}

		public static double MethaneEmissionIntensity(this IRibItem ribItem)
		{
			return PropertyValue(ribItem, GasEmissionMethaneEmissionIntensityProperty,
				str => Double.Parse(str, System.Globalization.CultureInfo.InvariantCulture),
				0
			);
		}

		public static void SetMethaneEmissionIntensity(this IRibItem ribItem, double intensity)
		{
			// Uses the same non-negative clamp as SetMethaneConsumptionRib.
			intensity = intensity.CompareTo(0) >= 0 ? intensity : 0;

			ribItem.SetPropertyValue(GasEmissionMethaneEmissionIntensityProperty,
				val => val.ToString(System.Globalization.CultureInfo.InvariantCulture),
				intensity
			);
		}

		public static GasReleaseTypes MethaneEmissionParametersType(this IRibItem ribItem)
		{
			// Enum.Parse accepts either a member name or a numeric string, so the integer text
			// written by the setter parses back to the same member.
			return PropertyValue(ribItem, GasEmissionMethaneParametersTypeProperty,
				str => (GasReleaseTypes)Enum.Parse(typeof(GasReleaseTypes), str),
				default(GasReleaseTypes)
			);
		}

		/// <summary>
		/// Stores the enum's integer value as text rather than its name, and caches the enum value
		/// itself.
		/// </summary>
		public static void SetMethaneEmissionParametersType(this IRibItem ribItem, GasReleaseTypes type)
		{
			ribItem.SetPropertyValue(GasEmissionMethaneParametersTypeProperty,
				val => ((int)val).ToString(),
				type
			);
		}


		/// <summary>
		/// Carbon monoxide accessors follow the methane pattern exactly, under their own keys and
		/// therefore their own cache entries.
		/// </summary>
		public static double CarbonMonoxideConsumptionRib(this IRibItem ribItem)
		{
			return PropertyValue(ribItem, GasEmissionCarbonMonoxideConsumptionRibProperty,
				str => Double.Parse(str, System.Globalization.CultureInfo.InvariantCulture),
				0
			);
		}

		public static void SetCarbonMonoxideConsumptionRib(this IRibItem ribItem, double consumption)
		{
			consumption = consumption.CompareTo(0) >= 0 ? consumption : 0;

			ribItem.SetPropertyValue(GasEmissionCarbonMonoxideConsumptionRibProperty,
				val => val.ToString(System.Globalization.CultureInfo.InvariantCulture),
				consumption
			);
		}

		public static double CarbonMonoxideMeasuredConcentration(this IRibItem ribItem)
		{
			return PropertyValue(ribItem, GasEmissionCarbonMonoxideMeasuredConcentrationProperty,
				str => Double.Parse(str, System.Globalization.CultureInfo.InvariantCulture),
				0
			);
		}

		/// <summary>
		/// The concentration is clamped to the range 0 to 100, as for methane.
		/// </summary>
		public static void SetCarbonMonoxideMeasuredConcentration(this IRibItem ribItem, double concentration)
		{
			concentration = Math.Max(0, Math.Min(concentration, 100));

			ribItem.SetPropertyValue(GasEmissionCarbonMonoxideMeasuredConcentrationProperty,
				val => val.ToString(System.Globalization.CultureInfo.InvariantCulture),
				concentration
			);
		}

		public static double CarbonMonoxideEmissionIntensity(this IRibItem ribItem)
		{
			return PropertyValue(ribItem, GasEmissionCarbonMonoxideEmissionIntensityProperty,
				str => Double.Parse(str, System.Globalization.CultureInfo.InvariantCulture),
				0
			);
		}

		public static void SetCarbonMonoxideEmissionIntensity(this IRibItem ribItem, double intensity)
		{
			intensity = intensity.CompareTo(0) >= 0 ? intensity : 0;

			ribItem.SetPropertyValue(GasEmissionCarbonMonoxideEmissionIntensityProperty,
				val => val.ToString(System.Globalization.CultureInfo.InvariantCulture),
				intensity
			);
		}

		public static GasReleaseTypes CarbonMonoxideEmissionParametersType(this IRibItem ribItem)
		{
			return PropertyValue(ribItem, GasEmissionCarbonMonoxideParametersTypeProperty,
				str => (GasReleaseTypes)Enum.Parse(typeof(GasReleaseTypes), str),
				default(GasReleaseTypes)
			);
		}

		public static void SetCarbonMonoxideEmissionParametersType(this IRibItem ribItem, GasReleaseTypes type)
		{
			ribItem.SetPropertyValue(GasEmissionCarbonMonoxideParametersTypeProperty,
				val => ((int)val).ToString(),
				type
			);
		}

		/// <summary>
		/// Hydrogen accessors follow the same pattern, including the non-negative clamp for
		/// consumption and intensity and the 0 to 100 clamp for concentration.
		/// </summary>
		public static double HydrogenConsumptionRib(this IRibItem ribItem)
		{
			return PropertyValue(ribItem, GasEmissionHydrogenConsumptionRibProperty,
				str => Double.Parse(str, System.Globalization.CultureInfo.InvariantCulture),
				0
			);
		}

		public static void SetHydrogenConsumptionRib(this IRibItem ribItem, double consumption)
		{
			consumption = consumption.CompareTo(0) >= 0 ? consumption : 0;

			ribItem.SetPropertyValue(GasEmissionHydrogenConsumptionRibProperty,
				val => val.ToString(System.Globalization.CultureInfo.InvariantCulture),
				consumption
			);
		}

		public static double HydrogenMeasuredConcentration(this IRibItem ribItem)
		{
			return PropertyValue(ribItem, GasEmissionHydrogenMeasuredConcentrationProperty,
				str => Double.Parse(str, System.Globalization.CultureInfo.InvariantCulture),
				0
			);
		}

		public static void SetHydrogenMeasuredConcentration(this IRibItem ribItem, double concentration)
		{
			concentration = Math.Max(0, Math.Min(concentration, 100));

			ribItem.SetPropertyValue(GasEmissionHydrogenMeasuredConcentrationProperty,
				val => val.ToString(System.Globalization.CultureInfo.InvariantCulture),
				concentration
			);
		}

		public static double HydrogenEmissionIntensity(this IRibItem ribItem)
		{
			return PropertyValue(ribItem, GasEmissionHydrogenEmissionIntensityProperty,
				str => Double.Parse(str, System.Globalization.CultureInfo.InvariantCulture),
				0
			);
		}

		public static void SetHydrogenEmissionIntensity(this IRibItem ribItem, double intensity)
		{
			intensity = intensity.CompareTo(0) >= 0 ? intensity : 0;

			ribItem.SetPropertyValue(GasEmissionHydrogenEmissionIntensityProperty,
				val => val.ToString(System.Globalization.CultureInfo.InvariantCulture),
				intensity
			);
		}

		/// <summary>
		/// The same numeric-text round trip as the methane parameters type applies here.
		/// </summary>
		public static GasReleaseTypes HydrogenEmissionParametersType(this IRibItem ribItem)
		{
			return PropertyValue(ribItem, GasEmissionHydrogenParametersTypeProperty,
				str => (GasReleaseTypes)Enum.Parse(typeof(GasReleaseTypes), str),
				default(GasReleaseTypes)
			);
		}

		public static void SetHydrogenEmissionParametersType(this IRibItem ribItem, GasReleaseTypes type)
		{
			ribItem.SetPropertyValue(GasEmissionHydrogenParametersTypeProperty,
				val => ((int)val).ToString(),
				type
			);
		}

		/// <summary>
		/// Cached read. Only the exact text "True" gives true, and missing text gives false, which
		/// is then cached.
		/// </summary>
		public static bool IsDestroyedByExplosion(this IRibItem ribItem)
		{
			return PropertyValue(ribItem, BulkheadIsDestroyedByExplosionProperty,
				str => str == "True",
				false
			);
		}

		/// <summary>
		/// bool.ToString() writes "True" or "False", which the getter's exact comparison reads back
		/// correctly.
		/// </summary>
		public static void SetIsDestroyedByExplosion(this IRibItem ribItem, bool isDestroyed)
		{
			ribItem.SetPropertyValue(BulkheadIsDestroyedByExplosionProperty,
				val => val.ToString(),
				isDestroyed
			);
		}

		#endregion
	}
}
