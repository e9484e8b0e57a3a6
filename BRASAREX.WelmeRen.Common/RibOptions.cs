/*
 * Holds default settings for workings: line thickness, border thickness, airflow direction arrow
 * size and the adding mode, each stored as an invariant-culture string in the container's IOptions
 * store. Only the Default instance exists. With no registered store, reads return the defaults and
 * writes are dropped. Thicknesses are read from the store every time, while arrow size and add
 * mode are cached in nullable fields after the first read or set.
 */
using System;
using System.Globalization;
using Ninject;

namespace BRASAREX.WelmeRen.Common
{
	/// <summary>
	///     Параметры выработок
	/// </summary>
	public class RibOptions : IOptions
	{
		#region Поля

		/// <summary>
		///     Параметры выработок со значениями по умолчанию
		/// </summary>
		public static readonly RibOptions Default = new RibOptions();

		#endregion

		#region Конструкторы

		private RibOptions()
		{
		}

		#endregion

		#region Реализация интерфейса IOptions

		/// <inheritdoc />
		public String LoadOption(String optionName)
		{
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

		#region Толщина выработки по умолчанию

		/// <summary>
		///     Толщина выработки по умолчанию
		/// </summary>
		public Double DefaultThickness
		{
			get
			{
				var value = LoadOption("Rib.DefaultThickness");
				// Empty and missing text both fall back to 2 mm converted with
				// Conversions.FromMmToPixel.
				if(!String.IsNullOrEmpty(value))
				{
					return Double.Parse(value, CultureInfo.InvariantCulture);
				}
				return Conversions.FromMmToPixel(2);
			}
			set
			{
				// Zero and negative thickness throw ArgumentOutOfRangeException before anything is
				// stored; the border thickness setter below keeps the same rule.
				if(value <= 0)
				{
					throw new ArgumentOutOfRangeException(nameof(value));
				}

				SetOption("Rib.DefaultThickness", value.ToString(CultureInfo.InvariantCulture));
			}
		}

		#endregion

		#region Толщина окантовки выработки по умолчанию

		/// <summary>
		///     Толщина окантовки выработки по умолчанию
		/// </summary>
		public Double DefaultBorderThickness
		{
			get
			{
				var value = LoadOption("Rib.DefaultBorderThickness");
				if(!String.IsNullOrEmpty(value))
				{
					return Double.Parse(value, CultureInfo.InvariantCulture);
				}
				// Default border thickness is 0.2 mm converted to pixels, one tenth of the default
				// working thickness.
				return Conversions.FromMmToPixel(0.2);
			}
			set
			{
				if(value <= 0)
				{
					throw new ArgumentOutOfRangeException(nameof(value));
				}

				SetOption("Rib.DefaultBorderThickness", value.ToString(CultureInfo.InvariantCulture));
			}
		}

		#endregion

		#region Размер стрелок направления воздуха по выработкам

		private Double? _ribDirectionArrowSize;

		/// <summary>
		///     Размер стрелок направления воздуха по выработкам
		/// </summary>
		public Double RibDirectionArrowSize
		{
			get
			{
				if(_ribDirectionArrowSize.HasValue)
				{
					return _ribDirectionArrowSize.Value;
				}

				_ribDirectionArrowSize = Double.Parse(LoadOption("Rib.RibDirectionArrowSize") ?? "1", CultureInfo.InvariantCulture);

				return _ribDirectionArrowSize.Value;
			}
			set
			{
				// No range check here: zero or negative sizes are cached and stored as given.
				_ribDirectionArrowSize = value;
				SetOption("Rib.RibDirectionArrowSize", value.ToString(CultureInfo.InvariantCulture));
			}
		}

		#endregion

		#region Установка глубины (командой AddRibShellCommand)

		private AddRibModes? _addRibMode;

		/// <summary>
		///     Режим добавления выработок
		/// </summary>
		public AddRibModes AddRibMode
		{
			get
			{
				if(_addRibMode.HasValue)
				{
					return _addRibMode.Value;
				}


				// XYZ is the default when nothing, or empty text, is stored.
				var addRibMode = AddRibModes.XYZ;
				var value = LoadOption("Rib.AddRibMode");
				if(!String.IsNullOrEmpty(value))
				{
					// The stored integer is cast without checking that it names a defined
					// AddRibModes member, so any number comes back as that numeric enum value.
					addRibMode = (AddRibModes) Int32.Parse(value, CultureInfo.InvariantCulture);
				}

				_addRibMode = addRibMode;

				return addRibMode;
			}
			set
			{
				_addRibMode = value;
				// Stored as the enum's underlying integer, not its name, which is the form the
				// getter parses.
				var stringValue = ((Int32) value).ToString(CultureInfo.InvariantCulture);
				SetOption("Rib.AddRibMode", stringValue);
			}
		}

		#endregion

		#endregion
	}
}
