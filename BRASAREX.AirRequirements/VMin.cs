/*
 * Describes minimum air velocity as an air component type with a fixed Guid, a bilingual name, a
 * resource PNG icon, order index 1.0 and the Summation method.
 */
using System;
using System.Windows.Media;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Минимально допустимая скорость воздуха
	/// </summary>
	class VMin : IAirComponentType
	{
		/// <summary>
		/// Гуид для минимально допустимой скорости воздуха
		/// </summary>
		public static readonly Guid IdValue = new Guid("3695260c-acee-4a8c-acdb-00f8b97f876c");

		#region IAirConsumerType Implementation

		public Guid Id => IdValue;

		/// <summary>
		/// The English-language flag is read on every access, so the name follows a language
		/// change.
		/// </summary>
		public string Name => IoC.LanguageIsEnglish ? "Minimum air velocity" : "Минимальная скорость воздуха";

		public ImageSource Icon => UIHelpers.CreateImageSource("pack://application:,,,/BRASAREX;component/Images/vmin_16.png", UriKind.RelativeOrAbsolute);

		public double CalculationOrderIndex => 1.0;

		public AirCalculations CalculationMethod => AirCalculations.Summation;

		#endregion
	} // VMin
} // BRASAREX.AirRequirements
