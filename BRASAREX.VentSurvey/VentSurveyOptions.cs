/*
 * Exposes four ventilation-survey options, stored in whichever IOptions the IoC container
 * provides, and caches each value after its first read. A getter loads the stored text once,
 * applies a default when it is missing and keeps the result in a nullable field. A setter updates
 * that field and passes the text to the store, and only Save asks the store to persist.
 */
using System;
using System.Globalization;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.VentSurvey
{
	class VentSurveyOptions : IOptions
	{
		public static readonly VentSurveyOptions Default = new VentSurveyOptions();

		/// <summary>
		/// Resolves the IOptions on each call. When none is registered, TryGet yields null and this
		/// method returns null, which the getters treat as a missing value.
		/// </summary>
		public string LoadOption(string optionName)
		{
			if (optionName == null)
				throw new ArgumentNullException(nameof(optionName));
			var options = IoC.Default.TryGet<IOptions>();
			return options?.LoadOption(optionName);
		}

		public void SetOption(string optionName, string optionValue)
		{
			if (optionName == null)
				throw new ArgumentNullException(nameof(optionName));
			var options = IoC.Default.TryGet<IOptions>();
			options?.SetOption(optionName, optionValue);
		}

		public void Save()
		{
			var options = IoC.Default.TryGet<IOptions>();
			options?.Save();
		}

		private const string VentSurveyWrongQIsAbsoluteOption = "VentSurvey.WrongQIsAbsolute";
		private const string VentSurveyWrongQPercentOption = "VentSurvey.WrongQPercent";
		private const string VentSurveyWrongQAbsoluteOption = "VentSurvey.WrongQAbsolute";
		private const string VentSurveyIgnoreRibsDirectionsOption = "VentSurvey.IgnoreRibsDirections";

		/// <summary>
		/// Defaults used when nothing is stored: 4 for the absolute threshold and 0.1 for the
		/// percentage.
		/// </summary>
		private const string DefaultAbsoluteWrongQ = "4";
		private const string DefaultPercentWrongQ = "0.1";

		private bool? _wrongQIsAbsolute;

		public bool WrongQIsAbsolute
		{
			get
			{
				if (_wrongQIsAbsolute != null)
					return _wrongQIsAbsolute.Value;
				// Only the exact text "True" gives true. A missing value, or any other text, gives
				// false.
				_wrongQIsAbsolute = LoadOption(VentSurveyWrongQIsAbsoluteOption) == "True";
				return _wrongQIsAbsolute.Value;
			}
			set
			{
				_wrongQIsAbsolute = value;
				// A bool is written as "True" or "False", which matches the exact comparisons in
				// the getters.
				SetOption(VentSurveyWrongQIsAbsoluteOption, value.ToString(CultureInfo.InvariantCulture));
			}
		}

		private double? _wrongQPercent;

		public double WrongQPercent
		{
			get
			{
				if (_wrongQPercent != null)
					return _wrongQPercent.Value;
				_wrongQPercent = double.Parse(LoadOption(VentSurveyWrongQPercentOption) ?? DefaultPercentWrongQ,
					CultureInfo.InvariantCulture);
				return _wrongQPercent.Value;
			}
			set
			{
				// Values outside 0 to 1 are dropped without notice, leaving the cache and the
				// store unchanged. For example, 0.25 is kept and 1.5 is ignored.
				if (value < 0 || value > 1)
					return;
				_wrongQPercent = value;
				SetOption(VentSurveyWrongQPercentOption, value.ToString(CultureInfo.InvariantCulture));
			}
		}

		private double? _wrongQAbsolute;

		public double WrongQAbsolute
		{
			get
			{
				if (_wrongQAbsolute != null)
					return _wrongQAbsolute.Value;
				_wrongQAbsolute = double.Parse(LoadOption(VentSurveyWrongQAbsoluteOption) ?? DefaultAbsoluteWrongQ,
					CultureInfo.InvariantCulture);
				return _wrongQAbsolute.Value;
			}
			set
			{
				// Negative values are dropped without notice. Zero is accepted.
				if (value < 0)
					return;
				_wrongQAbsolute = value;
				SetOption(VentSurveyWrongQAbsoluteOption, value.ToString(CultureInfo.InvariantCulture));
			}
		}

		private bool? _ignoreRibsDirections;

		public bool IgnoreRibsDirections
		{
			get
			{
				if (_ignoreRibsDirections != null)
					return _ignoreRibsDirections.Value;
				// This default is the opposite of WrongQIsAbsolute: only the exact text "False"
				// gives false, so a missing option reads as true.
				_ignoreRibsDirections = LoadOption(VentSurveyIgnoreRibsDirectionsOption) != "False";
				return _ignoreRibsDirections.Value;
			}
			set
			{
				_ignoreRibsDirections = value;
				SetOption(VentSurveyIgnoreRibsDirectionsOption, value.ToString(CultureInfo.InvariantCulture));
			}
		}
	}
}
