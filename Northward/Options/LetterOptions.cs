using System;
using System.Globalization;
using System.Windows.Media;

using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;
using Ninject;

namespace Northward.Options
{
	// ReSharper disable once InconsistentNaming.
	internal class LetterOptions : IOptions
	{
		/// <summary>
		/// The constructor is private so that Default is the only instance; all values live in the
		/// shared options store, not in this object.
		/// </summary>
		private LetterOptions()
		{
		}

		#region Implementation of IOptions

		/// <summary>
		///   Загрузка опции
		/// </summary>
		/// <param name="optionName">
		///   Имя опции
		/// </param>
		/// <returns>
		///   Значение или <see langword="null" />
		/// </returns>
		[CanBeNull]
		public string LoadOption([NotNull] string optionName)
		{
			if (optionName == null)
				throw new ArgumentNullException(nameof(optionName));

			// If no IOptions is bound in the container, this returns null, so callers fall back to
			// their built-in defaults.
			IOptions options = IoC.Default.TryGet<IOptions>();
			
			return options?.LoadOption(optionName);
		}

		/// <summary>
		///   Сохранение опции в памяти (для записи в БД = Save())
		/// </summary>
		/// <param name="optionName">
		///   Имя опции
		/// </param>
		/// <param name="optionValue">
		///   Значение опции
		/// </param>
		public void SetOption([NotNull] string optionName, [NotNull] string optionValue)
		{
			if (optionName == null)
				throw new ArgumentNullException(nameof(optionName));
			
			IOptions options = IoC.Default.TryGet<IOptions>();

			// With no IOptions bound, the value is silently dropped. A null optionValue is passed
			// through unchecked.
			options?.SetOption(optionName, optionValue);
		}

		/// <summary>
		///   Сохранение всех измененных опций в БД
		/// </summary>
		public void Save()
		{
			IOptions options = IoC.Default.TryGet<IOptions>();

			options?.Save();
		}

		public string DefaultFontFamily
		{
			get => LoadOption(@"Northward.DefaultFontFamily")
				   ?? "GOST type A";
			set => SetOption(@"Northward.DefaultFontFamily", value);
		}

		public Color DefaultFontColor
		{
			// A missing value becomes "0" and goes through FromArgb. The stored text is the signed
			// ARGB integer written by the setter.
			get => int.Parse(LoadOption(@"Northward.DefaultFontColor")
						  ?? "0").FromArgb();
			set => SetOption(@"Northward.DefaultFontColor",
							 value.ToArgb().ToString(CultureInfo.InvariantCulture));
		}

		public double DefaultFontSize
		{
			get
			{
				string sizeString = LoadOption(@"Northward.DefaultFontSize");

				// An empty string counts as missing, the same as null.
				if (!string.IsNullOrEmpty(sizeString))
					return double.Parse(sizeString, CultureInfo.InvariantCulture);

				// The fallback is 5 mm converted to pixels, so the size is kept in pixels.
				return 5.0.FromMmToPixel();
			}
			set => SetOption(@"Northward.DefaultFontSize",
							 value.ToString(CultureInfo.InvariantCulture));
		}

		#endregion

		[NotNull] public static readonly LetterOptions Default = new LetterOptions();
	}
}
