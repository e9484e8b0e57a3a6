/*
 * Reads and writes indicator (note label) settings through whatever IOptions implementation the
 * container holds, converting each setting between its stored string and a typed value. Only the
 * single Default instance exists, since the constructor is private. Every IOptions call resolves
 * the store again; when none is registered, loads return null so each property falls back to its
 * built-in default, and writes and Save are silently dropped. The four Boolean flags keep the
 * first loaded or last set value in a nullable field, while font, colour and location settings go
 * to the store on every read.
 */
using System;
using System.Globalization;
using System.Windows.Media;
using Ninject;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	///     Параметры обозначений примечаний
	/// </summary>
	public class IndicatorOptions : IOptions
	{
		#region Поля

		/// <summary>
		/// Параметры обозначений примечаний со значениями по умолчанию
		/// </summary>
		public static readonly IndicatorOptions Default = new IndicatorOptions();

		#endregion

		#region Конструкторы

		private IndicatorOptions()
		{
		}

		#endregion

		#region Реализация интерфейса IOptions

		/// <inheritdoc />
		public String LoadOption(String optionName)
		{
			// Resolved on each call rather than held, so a store registered after Default was
			// created is still used.
			var options = IoC.Default.TryGet<IOptions>();
			if(options != null)
			{
				return options.LoadOption(optionName);
			}

			return null;
		}

		/// <inheritdoc />
		public void SetOption(String optionName, String optionValue)
		{
			var options = IoC.Default.TryGet<IOptions>();
			if(options != null)
			{
				options.SetOption(optionName, optionValue);
			}
		}

		/// <inheritdoc />
		public void Save()
		{
			var options = IoC.Default.TryGet<IOptions>();
			if(options != null)
			{
				options.Save();
			}
		}

		#endregion

		#region Свойства

		#region Индикаторы

		private Boolean? _indicatorsHaveUnits;

		/// <summary>
		///     Отображать в обозначении примечаний единицы измерений. "Н" или "H"
		/// </summary>
		public Boolean IndicatorsHaveUnits
		{
			get
			{
				// The first read caches the result, so later changes made directly through the
				// store are not seen by this instance; only a null stored value falls back to
				// False, and text that Boolean.Parse does not accept throws FormatException.
				if(!_indicatorsHaveUnits.HasValue)
				{
					_indicatorsHaveUnits = Boolean.Parse(LoadOption("Rib.IndicatorsHaveUnits") ?? "False");
				}
				return _indicatorsHaveUnits.Value;
			}
			set
			{
				// The cache is updated before writing, so the new value is visible here even when
				// no store is registered and SetOption drops it.
				_indicatorsHaveUnits = value;
				SetOption("Rib.IndicatorsHaveUnits", value.ToString());
			}
		}

		private Boolean? _automaticInclusionCalculations;

		/// <summary>
		///     Автоматическое включение расчетов в модификации вершин выработок
		/// </summary>
		public Boolean AutomaticInclusionCalculations
		{
			get
			{
				if(!_automaticInclusionCalculations.HasValue)
				{
					// Unlike the other flags, a missing setting here means True.
					_automaticInclusionCalculations = Boolean.Parse(LoadOption("Rib.AutomaticInclusionCalculations") ?? "True");
				}
				return _automaticInclusionCalculations.Value;
			}
			set
			{
				_automaticInclusionCalculations = value;
				SetOption("Rib.AutomaticInclusionCalculations", value.ToString());
			}
		}

		private Boolean? _indicatorsHaveNames;

		/// <summary>
		///     Отображать в обозначении примечаний наименования
		/// </summary>
		public Boolean IndicatorsHaveNames
		{
			get
			{
				if(!_indicatorsHaveNames.HasValue)
				{
					_indicatorsHaveNames = Boolean.Parse(LoadOption("Rib.IndicatorsHaveNames") ?? "False");
				}
				return _indicatorsHaveNames.Value;
			}
			set
			{
				_indicatorsHaveNames = value;
				SetOption("Rib.IndicatorsHaveNames", value.ToString());
			}
		}

		private Boolean? _hideZeroValues;

		/// <summary>
		///     Скрывать нулевые значения при отображении обозначений вершин
		/// </summary>
		public Boolean HideZeroValues
		{
			get
			{
				if(!_hideZeroValues.HasValue)
				{
					_hideZeroValues = Boolean.Parse(LoadOption("Indicators.HideZeroValues") ?? "False");
				}
				return _hideZeroValues.Value;
			}
			set
			{
				_hideZeroValues = value;
				SetOption("Indicators.HideZeroValues", value.ToString());
			}
		}

		/// <summary>
		///     Семейство шрифта
		/// </summary>
		public String DefaultFontFamily
		{
			get
			{
				var fontFamilyName = LoadOption("Indicators.DefaultFontFamily");
				// Both null and empty stored text fall back to the default font family.
				if(!String.IsNullOrEmpty(fontFamilyName))
				{
					return fontFamilyName;
				}

				return "GOST type A";
			}
			set { SetOption("Indicators.DefaultFontFamily", value); }
		}

		/// <summary>
		///     Размер шрифта
		/// </summary>
		public Double DefaultFontSize
		{
			get
			{
				var fontSize = LoadOption("Indicators.DefaultFontSize");
				if(!String.IsNullOrEmpty(fontSize))
				{
					return Double.Parse(fontSize, CultureInfo.InvariantCulture);
				}
				// With no stored size, 2.5 mm is converted to pixels by Conversions.FromMmToPixel;
				// stored sizes are parsed with the invariant culture, so "12.5" reads as twelve
				// and a half under any user locale.
				return Conversions.FromMmToPixel(2.5);
			}
			set { SetOption("Indicators.DefaultFontSize", value.ToString(CultureInfo.InvariantCulture)); }
		}

		/// <summary>
		///     Цвет шрифта
		/// </summary>
		public Color DefaultFontColor
		{
			get
			{
				var fontColorArgb = LoadOption("Indicators.DefaultFontColor");
				if(!String.IsNullOrEmpty(fontColorArgb))
				{
					// Colours are kept as the Int32 ARGB value written by the setter and turned
					// back with ColorExtensions.FromArgb; a missing value gives black.
					return ColorExtensions.FromArgb(Int32.Parse(fontColorArgb));
				}
				return Colors.Black;
			}
			set { SetOption("Indicators.DefaultFontColor", value.ToArgb().ToString()); }
		}

		/// <summary>
		///     Полужирное начертание шрифта
		/// </summary>
		public Boolean DefaultFontIsBold
		{
			get
			{
				var fontIsBold = LoadOption("Indicators.DefaultFontIsBold");
				// Missing or empty text means not bold; any other text must parse as a Boolean,
				// and the italic flag below follows the same rule.
				return !String.IsNullOrEmpty(fontIsBold) && Boolean.Parse(fontIsBold);
			}
			set { SetOption("Indicators.DefaultFontIsBold", value.ToString()); }
		}

		/// <summary>
		///     Курсивное начертание шрифта
		/// </summary>
		public Boolean DefaultFontIsItalic
		{
			get
			{
				var fontIsItalic = LoadOption("Indicators.DefaultFontIsItalic");
				return !String.IsNullOrEmpty(fontIsItalic) && Boolean.Parse(fontIsItalic);
			}
			set { SetOption("Indicators.DefaultFontIsItalic", value.ToString()); }
		}

		/// <summary>
		///     Цвет фона
		/// </summary>
		public Color? DefaultBackgroundColor
		{
			get
			{
				var backgroundColor = LoadOption("Indicators.DefaultBackgroundColor");
				if(!String.IsNullOrEmpty(backgroundColor))
				{
					return ColorExtensions.FromArgb(Int32.Parse(backgroundColor));
				}
				// Null means no background colour; the setter passes null to the store for this
				// case.
				return null;
			}
			set
			{
				if(value.HasValue)
				{
					SetOption("Indicators.DefaultBackgroundColor", value.Value.ToArgb().ToString());
				}
				else
				{
					SetOption("Indicators.DefaultBackgroundColor", null);
				}
			}
		}

		/// <summary>
		///     Расположение
		/// </summary>
		public IndicatorLocations DefaultLocation
		{
			get
			{
				var location = LoadOption("Indicators.DefaultLocation");
				// Any text other than "Top" or "Bottom", including a missing value, yields Top.
				switch (location)
				{
					case "Top":
						return IndicatorLocations.Top;
					case "Bottom":
						return IndicatorLocations.Bottom;
					default:
						return IndicatorLocations.Top;
				}
			}
			set
			{
				// A value matching neither case leaves the empty string, which the getter maps to
				// Top.
				var location = "";
				switch (value)
				{
					case IndicatorLocations.Top:
						location = "Top";
						break;
					case IndicatorLocations.Bottom:
						location = "Bottom";
						break;
				}
				SetOption("Indicators.DefaultLocation", location);
			}
		}

		#endregion

		#endregion
	}
}
