/*
 * Unit conversions as double extension methods, plus packing an int into a Guid and reading it
 * back. Most are a single multiplication or division by a named constant; a few round their result
 * to 8 decimals with banker's rounding.
 */
using System;
using System.Globalization;

namespace BRASAREX.WelmeRen.Common
{
	public static class Conversions
	{
		public const double G = 9.80665; // [m] * [s^-2]
		public const double MetersPerFoot = 0.3047996;
		public const double MetersPerMile = 1609.344;
		public const double MetersPerInch = 0.0254;
		public const double KgsPerPound = 0.45359237;
		public const double MercuryDensity = 13.5340;

		/// <summary>
		/// Copies baseGuid, or Guid.Empty when none is given, and overwrites only its first four
		/// bytes; the other twelve come from the base unchanged.
		/// </summary>
		public static Guid GuidFromInt(this int value, Guid? baseGuid = null)
		{
			var buf = baseGuid?.ToByteArray() ?? Guid.Empty.ToByteArray();

			// Example: 258 writes bytes 2, 1, 0, 0 in little-endian order, which ToInt's
			// BitConverter reads back on little-endian machines.
			buf[0] = (byte) (value % 256);
			buf[1] = (byte) (value >> 8);
			buf[2] = (byte) (value >> 16);
			buf[3] = (byte) (value >> 24);

			return new Guid(buf);
		}

		public static double FromPascalToMmWaterColumn(this double value) => value / G;

		/// <summary>
		/// Rounds to 8 decimals, so 1 mm becomes 9.80665 Pa; the reverse conversion above does not
		/// round.
		/// </summary>
		public static double FromMmWaterColumnToPascal(this double value) => Math.Round(value * G * 1e8, 0, MidpointRounding.ToEven) / 1e8;

		/// <summary>
		/// Конвертирование пикселя в миллиметры
		/// </summary>
		public static double FromPixelToMm(this double value)
		{
			return Math.Round(value * 0.26458333333333334 * 1e8, 0, MidpointRounding.ToEven) / 1e8;
		}

		/// <summary>
		/// Конвертирование миллиметров в пиксели
		/// </summary>
		public static double FromMmToPixel(this double value)
		{
			return value / 0.26458333333333334;
		}

		/// <summary>
		/// Snaps a pixel length to whole millimetres, or to decimalPointInMms places, and returns
		/// it in pixels; Math.Round also throws for more than 15 places.
		/// </summary>
		public static double RoundPixelsToMms(this double pixelsCount, int decimalPointInMms = 0)
		{
			if (decimalPointInMms < 0)
				throw new ArgumentOutOfRangeException(nameof(decimalPointInMms));

			return FromMmToPixel(Math.Round(FromPixelToMm(pixelsCount), decimalPointInMms));
		}

		/// <summary>
		/// Screen scale is 200 times the stored scale, so 0.5 becomes 100 and back.
		/// </summary>
		public static double FromScreenScale(this double scale) => scale / 2 / 100;

		public static double ToScreenScale(this double scale) => scale * 2 * 100;

		/// <summary>
		/// Переводит секунды в минуты
		/// </summary>
		/// <param name="timeInSeconds">Время в секундах</param>
		/// <returns>Время в минутах</returns>
		public static double FromSecondsToMinutes(this double timeInSeconds) => timeInSeconds / 60;

		/// <summary>
		/// Переводит минуты в секунды
		/// </summary>
		/// <param name="timeInMinutes">Время в минутах</param>
		/// <returns>Время в секундах</returns>
		public static double FromMinutesToSeconds(this double timeInMinutes) => timeInMinutes * 60;

		public static double FromDaysToSeconds(this double duration) => duration * 86400;
		public static double FromSecondsToDays(this double duration) => duration / 86400;

		public static double FromMetersToFeet(this double meters) => meters / MetersPerFoot;

		public static double FromFeetToMeters(this double feet) => feet * MetersPerFoot;

		public static double FromCelsiusToKelvin(this double celsius) => celsius + 273.15;

		public static double FromKelvinToCelsius(this double kelvin) => kelvin - 273.15;

		public static double FromCelsiusToFahrenheit(this double celsius) => celsius * 9 / 5 + 32;

		public static double FromFahrenheitToCelsius(this double fahrenheit) => (fahrenheit - 32) * 5 / 9;

		public static double FromM3ToFt3(this double m3) => m3 * Math.Pow(1 / MetersPerFoot, 3);

		public static double FromFt3ToM3(this double ft3) => ft3 / Math.Pow(1 / MetersPerFoot, 3);

		public static double FromM2ToFt2(this double m2) => m2 * Math.Pow(1 / MetersPerFoot, 2);

		public static double FromFt2ToM2(this double ft2) => ft2 / Math.Pow(1 / MetersPerFoot, 2);

		public static double FromM2ToIn2(this double m2) => m2 * Math.Pow(1 / MetersPerInch, 2);

		public static double FromIn2ToM2(this double in2) => in2 / Math.Pow(1 / MetersPerInch, 2);

		public static double FromKgToPounds(this double kgs) => kgs / KgsPerPound;

		public static double FromPoundsToKgs(this double pounds) => pounds * KgsPerPound;

		/// <summary>
		/// MercuryDensity acts as a ratio of column heights: 13.534 mm of water per mm of mercury.
		/// </summary>
		public static double FromMmWaterColumnToMmMercuryColumn(this double mmWaterColumn) => mmWaterColumn / MercuryDensity;

		public static double FromMmMercuryColumnToMmWaterColumn(this double mmMercuryColumn) => mmMercuryColumn * MercuryDensity;
		public static string ToStringWithThousandsSeparated (this double value)
		{
			// Zero is handled first because the "#,#" format prints nothing for 0.
			if (value == 0) return "0";
			// InvariantCulture's format info is read-only, so a clone is changed instead; "#,#"
			// also rounds, turning 1234567.8 into "1 234 568".
			var nf = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone ();
			nf.NumberGroupSeparator = " ";
			return value.ToString("#,#", nf);
		}

		public static double FromRadiansToDegrees(this double radians) => radians * 180 / Math.PI;

		public static double FromDegreesToRadians(this double degrees) => degrees * Math.PI / 180;

		/// <summary>
		/// Reads back the int that GuidFromInt wrote into the first four bytes.
		/// </summary>
		public static int ToInt(this Guid value) => BitConverter.ToInt32(value.ToByteArray(), 0);
	}
}
