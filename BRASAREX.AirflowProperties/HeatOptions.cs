/*
 * Exposes typed heat-calculation settings stored as strings in the IOptions service found through
 * IoC.Default, with built-in defaults when no value is stored. Getters parse with the invariant
 * culture and setters write with it, so stored text does not depend on the user's locale. When no
 * service is registered, loads return null so the defaults apply, and sets and Save do nothing.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowProperties
{
	public class HeatOptions : IOptions
	{
		/// <summary>
		/// Only instance, because the constructor is private.
		/// </summary>
		public static readonly HeatOptions Default = new HeatOptions();

		private HeatOptions()
		{
		}

		public double AirMolarMass
		{
			// A stored value that is not a valid number makes double.Parse throw a FormatException
			// here instead of using the default.
			get => double.Parse(LoadOption("Heat.AirMolarMass") ?? "0.02898", CultureInfo.InvariantCulture);
			set => SetOption("Heat.AirMolarMass", value.ToString(CultureInfo.InvariantCulture));
		}

		public double DefaultHeatTransferFactor
		{
			get => double.Parse(LoadOption("Heat.DefaultHeatTransferFactor") ?? "2.6", CultureInfo.InvariantCulture);
			set => SetOption("Heat.DefaultHeatTransferFactor", value.ToString(CultureInfo.InvariantCulture));
		}


		public double DefaultHeatTransferFactorQ
		{
			// The key ends in Discharge while the property ends in Q; both accessors use the same
			// key, so they stay consistent.
			get => double.Parse(LoadOption("Heat.DefaultHeatTransferFactorDischarge") ?? "10", CultureInfo.InvariantCulture);
			set => SetOption("Heat.DefaultHeatTransferFactorDischarge", value.ToString(CultureInfo.InvariantCulture));
		}

		public double DefaultWallTemperature
		{
			get => double.Parse(LoadOption("Heat.DefaultWallTemperature") ?? "20", CultureInfo.InvariantCulture);
			set => SetOption("Heat.DefaultWallTemperature", value.ToString(CultureInfo.InvariantCulture));
		}

		public string LoadOption(string optionName)
		{
			if (optionName == null)
			{
				throw new ArgumentNullException(nameof(optionName));
			}

			var options = IoC.Default.TryGet<IOptions>();

			return options?.LoadOption(optionName);
		}

		public void SetOption(string optionName, string optionValue)
		{
			if (optionName == null)
			{
				throw new ArgumentNullException(nameof(optionName));
			}

			var options = IoC.Default.TryGet<IOptions>();
			options?.SetOption(optionName, optionValue);
		}

		public void Save()
		{
			var option = IoC.Default.TryGet<IOptions>();
			option?.Save();
		}
	}
}
