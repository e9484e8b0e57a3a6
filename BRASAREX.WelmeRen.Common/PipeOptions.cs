/*
 * Holds pipeline-calculation settings: liquid density and the display colours for air ducts and
 * water pipes, stored as invariant-culture strings in the container's IOptions store. Calls with a
 * null option name throw ArgumentNullException. When no store is registered, reads give null and
 * writes are dropped. Density is cached after the first read or set, while the two colours are
 * loaded again on every read.
 */
using System;
using System.Globalization;
using System.Windows.Media;
using Ninject;

namespace BRASAREX.WelmeRen.Common

{
	/// <summary>
	/// Параметры расчета параметров трубопроводов
	/// </summary>
	public class PipeOptions : IOptions
	{
		/// <summary>
		///     Параметры расчета параметров трубопроводов со значениями по умолчанию
		/// </summary>
		public static readonly PipeOptions Default = new PipeOptions();

		/// <inheritdoc />
		public String LoadOption(String optionName)
		{
			if(optionName == null)
			{
				throw new ArgumentNullException(nameof(optionName));
			}

			return IoC.Default.TryGet<IOptions>()?.LoadOption(optionName);
		}

		/// <inheritdoc />
		public void SetOption(String optionName, String optionValue)
		{
			if(optionName == null)
			{
				throw new ArgumentNullException(nameof(optionName));
			}

			IoC.Default.TryGet<IOptions>()?.SetOption(optionName, optionValue);
		}

		/// <inheritdoc />
		public void Save()
		{
			IoC.Default.TryGet<IOptions>()?.Save();
		}

		private Double? _liquidDensity;

		/// <summary>
		///     Плотность воды, кг/м3
		/// </summary>
		public Double LiquidDensity
		{
			get
			{
				if(_liquidDensity.HasValue)
				{
					return _liquidDensity.Value;
				}

				// Missing density defaults to 1000; the text is parsed with the invariant culture,
				// so "998.2" reads the same under any user locale.
				_liquidDensity = Double.Parse(LoadOption("PipeCalculation.LiquidDensity") ?? "1000", CultureInfo.InvariantCulture);

				return _liquidDensity.Value;
			}
			set
			{
				// Negative densities are ignored without error, leaving both cache and store
				// unchanged; zero is accepted.
				if(value < 0)
				{
					return;
				}
				_liquidDensity = value;
				SetOption("PipeCalculation.LiquidDensity", value.ToString(CultureInfo.InvariantCulture));
			}
		}

		private Color _colorAirDuct;

		/// <summary>
		///     Цвет воздуховодов
		/// </summary>
		public Color ColorAirDuct
		{
			get
			{
				// Reloads on every read, so the field only holds the last value returned; with
				// nothing stored, the default is red's ARGB integer, which is parsed back the same
				// way as a stored value.
				_colorAirDuct = ColorExtensions.FromArgb(Int32.Parse(LoadOption("PipeCalculation.ColorDuct") ?? Colors.Red.ToArgb().ToString(CultureInfo.InvariantCulture)));
				return _colorAirDuct;
			}
			set
			{
				SetOption("PipeCalculation.ColorDuct", value.ToArgb().ToString(CultureInfo.InvariantCulture));
			}
		}

		private Color _colorWaterPipes;

		/// <summary>
		///     Цвет водоводов
		/// </summary>
		public Color ColorWaterPipes
		{
			get
			{
				_colorWaterPipes = ColorExtensions.FromArgb(Int32.Parse(LoadOption("PipeCalculation.ColorWaterPipes") ?? Colors.Blue.ToArgb().ToString(CultureInfo.InvariantCulture)));
				return _colorWaterPipes;
			}
			set
			{
				SetOption("PipeCalculation.ColorWaterPipes", value.ToArgb().ToString(CultureInfo.InvariantCulture));
			}
		}
	}
}
